using UnityEngine;

/// <summary>
/// Asset loading: window prefabs lie under Resources/UI, with the window name as the path.
/// </summary>
public class AssetLoader
{
    private static AssetLoader _instance;
    public static AssetLoader Instance
    {
        get
        {
            if (_instance == null)
                _instance = new AssetLoader();
            return _instance;
        }
    }

    public GameObject LoadUI(string name)
    {
        return (GameObject)Resources.Load("UI/" + name);
    }

    /// <summary>
    /// Instantiates the model under parent; without keepModelTransform its local position and rotation are
    /// zeroed and its scale set to 1.
    /// </summary>
    public static GameObject AttachObject(GameObject model, GameObject parent, bool keepModelTransform)
    {
        GameObject obj = (GameObject)Object.Instantiate(model);
        obj.transform.parent = parent.transform;
        if (!keepModelTransform)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }
        return obj;
    }
}
