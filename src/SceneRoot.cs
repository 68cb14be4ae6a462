using UnityEngine;

/// <summary>
/// Root of one track segment: its length along z, its resource name and its skybox.
/// </summary>
public class SceneRoot : MonoBehaviour
{
    public float Length = 60;
    public string ResName;
    public Material SkyMaterial;
}
