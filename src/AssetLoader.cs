using UnityEngine;

/// <summary>
/// 资源加载：界面预设在 Resources/UI 下，以窗体名为路径。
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
    /// 实例化模型并挂到 parent 下；keepModelTransform 为 false 时本地位置、旋转归零，缩放为 1。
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
