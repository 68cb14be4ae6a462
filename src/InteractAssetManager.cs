using System;
using UnityEngine;

/// <summary>
/// Level-object models, from Resources/Item/.
/// </summary>
public class InteractAssetManager
{
    private static InteractAssetManager _Instance = null;
    public static InteractAssetManager Instance
    {
        get
        {
            if (_Instance == null) _Instance = new InteractAssetManager();
            return _Instance;
        }
    }

    /// <summary>
    /// Hands the model asset (not an instance) to onLoaded, or null when there is none.
    /// </summary>
    public void CreateItem(string modelName, Action<GameObject> onLoaded)
    {
        onLoaded(Resources.Load<GameObject>("Item/" + modelName));
    }
}
