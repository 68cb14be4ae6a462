using UnityEngine;

/// <summary>
/// Marks an object that lives for the whole game.
/// </summary>
public class DontDestroy : MonoBehaviour
{
}
