/*
 * Every public load call turns table rows into a list and passes it to StartLoad, which records
 * the last row per type, then runs LoadAsync as a coroutine; LoadAsync waits LoadTime before each
 * row and calls Load, which positions the segment and adds it to its type's cache. Clear works
 * through a per-type version number: a coroutine notes the version before each wait and stops if
 * Clear has raised it in the meantime. LoadSceneAuto depends on the last-row record and
 * currentType that StartLoad writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

/// <summary>
/// Loads track segments from the Scene table. Loading is asynchronous: each segment takes LoadTime
/// seconds, then it is placed, OnSceneReady runs and its level objects are announced. Each type keeps
/// its own cache; a new segment starts where the last cached one of its type ends, or at the origin
/// when that cache is empty.
/// </summary>
public class SceneAssetManager
{
    private static SceneAssetManager _Instance = null;
    public static SceneAssetManager Instance
    {
        get
        {
            if (_Instance == null) _Instance = new SceneAssetManager();
            return _Instance;
        }
    }

    // 每段场景的加载用时
    public const float LoadTime = 0.25f;

    /// <summary>
    /// Load invokes this after the segment is placed and cached, and before the
    /// Load_Interact_Objects event.
    /// </summary>
    public Action<SceneRoot> OnSceneReady;
    public SceneRoot SceneRootNow;
    /// <summary>
    /// StartLoad sets this to the type of the last row in each request; LoadSceneAuto reads it.
    /// </summary>
    public SceneData.SceneType currentType = SceneData.SceneType.Endless;

    private List<SceneData> _SceneDatas;
    private Dictionary<SceneData.SceneType, List<SceneRoot>> _Caches = new Dictionary<SceneData.SceneType, List<SceneRoot>>();
    // 每种类型最后请求的场景, LoadSceneAuto 从它的下一个接着加载
    private Dictionary<SceneData.SceneType, SceneData> _LastLoaded = new Dictionary<SceneData.SceneType, SceneData>();
    // Clear 时加一, 之前还没加载完的场景就不再加载
    private Dictionary<SceneData.SceneType, int> _Versions = new Dictionary<SceneData.SceneType, int>();

    private List<SceneData> SceneDatas
    {
        get
        {
            // The Scene table is read from DataFileManager on first use and then kept.
            if (_SceneDatas == null) _SceneDatas = DataFileManager.Instance.GetData<SceneData>("Scene");
            return _SceneDatas;
        }
    }

    private List<SceneRoot> GetCache(SceneData.SceneType type)
    {
        if (!_Caches.ContainsKey(type)) _Caches[type] = new List<SceneRoot>();
        // Segments destroyed elsewhere (a cleared scene) leave the cache.
        _Caches[type].RemoveAll(r => r == null);
        return _Caches[type];
    }

    private int GetVersion(SceneData.SceneType type)
    {
        // A type that has never been cleared counts as version 0.
        return _Versions.ContainsKey(type) ? _Versions[type] : 0;
    }

    public void LoadScenes(int[] ids, Action onDone)
    {
        List<SceneData> datas = new List<SceneData>();
        // Rows load in the order the ids are given, LoadTime apart.
        foreach (int id in ids)
            datas.Add(SceneDatas.Find(d => d.id == id));
        StartLoad(datas, onDone);
    }

    public void LoadSceneNext(int id)
    {
        LoadScenes(new int[] { id }, null);
    }

    public void LoadSceneGroup(SceneData.SceneType type, Action onDone)
    {
        StartLoad(SceneDatas.FindAll(d => d.type == type), onDone);
    }

    /// <summary>
    /// Loads the segment after the last one of the current type, in table order, wrapping.
    /// </summary>
    public void LoadSceneAuto()
    {
        List<SceneData> list = SceneDatas.FindAll(d => d.type == currentType);
        // Example: rows A, B, C with B last loaded gives index 2, so C loads; with C last, 3 % 3 =
        // 0 wraps to A. If the type has no rows, list.Count is 0 and the modulo throws.
        int index = _LastLoaded.ContainsKey(currentType) ? list.IndexOf(_LastLoaded[currentType]) + 1 : 0;
        StartLoad(new List<SceneData> { list[index % list.Count] }, null);
    }

    public IEnumerable<int> GetSceneGroup(SceneData.SceneType type, int baseId, bool random)
    {
        // Returns, in table order, the ids of rows of the type whose group equals baseId.
        return SceneDatas.FindAll(d => d.type == type && d.group == baseId).ConvertAll(d => d.id);
    }

    public int GetCacheCount(SceneData.SceneType type)
    {
        return GetCache(type).Count;
    }

    public void RemoveCache(SceneData.SceneType type, int index)
    {
        List<SceneRoot> cache = GetCache(type);
        // The index refers to the cache after destroyed segments have been pruned. Load places new
        // segments after the last entry, so removing an earlier one leaves placement unchanged.
        UnityEngine.Object.Destroy(cache[index].gameObject);
        cache.RemoveAt(index);
    }

    public void Clear(SceneData.SceneType type)
    {
        foreach (SceneRoot root in GetCache(type))
            UnityEngine.Object.Destroy(root.gameObject);
        _Caches.Remove(type);
        // Dropping the record makes LoadSceneAuto start again at the type's first row.
        _LastLoaded.Remove(type);
        // A coroutine still waiting for this type finds a changed version and stops.
        _Versions[type] = GetVersion(type) + 1;
    }

    public void Clear()
    {
        foreach (SceneData.SceneType type in Enum.GetValues(typeof(SceneData.SceneType)))
            Clear(type);
        SceneRootNow = null;
    }

    private void StartLoad(List<SceneData> datas, Action onDone)
    {
        foreach (SceneData d in datas)
        {
            // Recorded at request time, not load time, so a second LoadSceneAuto call before the
            // first load finishes moves on past the pending row.
            _LastLoaded[d.type] = d;
            currentType = d.type;
        }
        // The coroutine runs on CustomerUpdateMono because this plain class cannot start
        // coroutines itself.
        CustomerUpdateMono.Instance.StartCoroutine(LoadAsync(datas, onDone));
    }

    private IEnumerator LoadAsync(List<SceneData> datas, Action onDone)
    {
        foreach (SceneData d in datas)
        {
            int version = GetVersion(d.type);
            yield return new WaitForSeconds(LoadTime);
            // If Clear ran during the wait, the remaining rows are abandoned and onDone is never
            // called.
            if (version != GetVersion(d.type)) yield break;
            Load(d);
        }
        if (onDone != null) onDone();
    }

    private void Load(SceneData data)
    {
        List<SceneRoot> cache = GetCache(data.type);
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scene/" + data.resName)) as GameObject;
        SceneRoot root = go.GetComponent<SceneRoot>();
        // The table's length replaces the prefab's Length, and the next segment is placed using
        // it.
        root.Length = data.length;
        // 首尾相接: 接在同类型最后一段的末端
        if (cache.Count > 0)
        {
            SceneRoot last = cache[cache.Count - 1];
            // Example: the last segment at z = 60 with Length 60 puts the new one at z = 120.
            go.transform.position = last.transform.position + Vector3.forward * last.Length;
        }
        else
            go.transform.position = Vector3.zero;
        cache.Add(root);

        if (OnSceneReady != null) OnSceneReady(root);
        GlobalEvent.Instance.Notify("Load_Interact_Objects", root);
    }
}
