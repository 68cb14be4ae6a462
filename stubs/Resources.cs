// Stands in for the Unity engine's Resources and prefabs. A prefab is Resources/<path>.json beside the program:
// {"name", "active", "tag", "layer", "position" (local), "rotation" (euler), "components": [{"type": ...}],
// "children": [...]}. A component's other keys set its public or [SerializeField] fields (or public properties):
// GameObject/Component fields take a path from the prefab root ("" = the root, "A/B" = a descendant), arrays and
// Lists of them a list of paths; anything else is read with System.Text.Json (fields included, enums by name,
// Vector3 as [x,y,z]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

        static string File(string path) { return Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json"); }

        /// <summary>The prefab asset (not in the scene, no messages), or null when there is no such file.</summary>
        public static Object Load(string path)
        {
            GameObject asset;
            if (cache.TryGetValue(path, out asset)) return asset;
            // Every path is looked up only as a JSON prefab file; Unity's Load finds any kind of
            // asset at the path, such as textures or audio.
            string file = File(path);
            if (!System.IO.File.Exists(file)) return null;
            using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(file)))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) return null;
                asset = Prefabs.Build(doc.RootElement.Clone());
            }
            cache[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(TextAsset)) return Load(path) as T;
            // Only a .json file is read as text here; Unity also loads .txt, .bytes and other text
            // files as a TextAsset.
            string file = File(path);
            if (!System.IO.File.Exists(file)) return null;
            return new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(file) } as T;
        }

        /// <summary>
        /// Does nothing here; Unity unloads assets that are no longer referenced and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    internal static class Prefabs
    {
        internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter(), new Vector3Converter() }
        };
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static bool loadedReferences;

        internal static GameObject Build(JsonElement node)
        {
            var binds = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = Node(node, null, binds);
            foreach (var b in binds) Bind(b.Key, b.Value, root);
            return root;
        }

        static GameObject Node(JsonElement n, Transform parent, List<KeyValuePair<Component, JsonElement>> binds)
        {
            JsonElement v;
            var go = new GameObject(n.TryGetProperty("name", out v) ? v.GetString() : "", false);
            go.node = n;
            if (parent != null) { go.transform.m_parent = parent; parent.children.Add(go.transform); }
            if (n.TryGetProperty("active", out v)) go.m_active = v.GetBoolean();
            if (n.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (n.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
            if (n.TryGetProperty("position", out v)) go.transform.localPosition = v.Deserialize<Vector3>(Json);
            if (n.TryGetProperty("rotation", out v)) go.transform.localRotation = Quaternion.Euler(v.Deserialize<Vector3>(Json));
            if (n.TryGetProperty("components", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    string name = c.GetProperty("type").GetString();
                    Type t = FindType(name);
                    if (t == null) { Debug.LogWarning("prefab " + go.name + ": no component type " + name); continue; }
                    // reuse one that RequireComponent added already
                    Component comp = go.comps.Find(x => x.GetType() == t && binds.FindIndex(b => b.Key == (object)x) < 0);
                    binds.Add(new KeyValuePair<Component, JsonElement>(comp ?? go.AddComponent(t), c));
                }
            }
            if (n.TryGetProperty("children", out v))
                foreach (JsonElement c in v.EnumerateArray()) Node(c, go.transform, binds);
            return go;
        }

        static void Bind(Component comp, JsonElement e, GameObject root)
        {
            Type type = comp.GetType();
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type") continue;
                FieldInfo f = null;
                for (Type k = type; f == null && k != null; k = k.BaseType)
                {
                    f = k.GetField(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f != null && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) f = null;
                }
                PropertyInfo pr = f == null ? type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public) : null;
                if (f == null && (pr == null || !pr.CanWrite))
                {
                    Debug.LogWarning("prefab " + root.name + ": " + type.Name + " has no field " + p.Name);
                    continue;
                }
                try
                {
                    object val = Value(f != null ? f.FieldType : pr.PropertyType, p.Value, root);
                    if (f != null) f.SetValue(comp, val); else pr.SetValue(comp, val);
                }
                catch (Exception x) { Debug.LogWarning("prefab " + root.name + ": " + type.Name + "." + p.Name + ": " + x.Message); }
            }
        }

        static object Value(Type ft, JsonElement v, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (typeof(Object).IsAssignableFrom(ft)) return Ref(ft, v.GetString(), root);
            Type et = ft.IsArray ? ft.GetElementType()
                : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (et == null || !typeof(Object).IsAssignableFrom(et)) return v.Deserialize(ft, Json);
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
            foreach (JsonElement x in v.EnumerateArray()) list.Add(Ref(et, x.GetString(), root));
            if (!ft.IsArray) return list;
            Array arr = Array.CreateInstance(et, list.Count);
            list.CopyTo(arr, 0);
            return arr;
        }

        static Object Ref(Type t, string path, GameObject root)
        {
            Transform found = path == "" ? root.transform : root.transform.Find(path);
            if (found == null) { Debug.LogWarning("prefab " + root.name + ": no object at path " + path); return null; }
            return t == typeof(GameObject) ? (Object)found.gameObject : found.GetComponent(t);
        }

        static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return types[name] = t;
            }
            if (loadedReferences) return null;
            // the game's assembly may not be loaded yet: load the program's own references once
            loadedReferences = true;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    if (System.IO.File.Exists(Path.Combine(AppContext.BaseDirectory, r.Name + ".dll")))
                        try { Assembly.Load(r); } catch (Exception) { }
            return FindType(name);
        }

        /// <summary>A fresh scene copy of a prefab (rebuilt from its JSON), named "(Clone)"; Awake runs on active objects.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            Component comp = original as Component;
            GameObject src = comp != null ? comp.gameObject : original as GameObject;
            if (src == null || src.node == null)
            {
                Debug.LogError("Instantiate: " + ((object)original == null ? "the object is null" : original + " is not a prefab loaded by Resources.Load"));
                return null;
            }
            GameObject go = Build(src.node.Value);
            go.name = src.name + "(Clone)";
            if (position.HasValue)
            {
                go.transform.localPosition = position.Value;
                go.transform.localRotation = rotation;
            }
            Live(go);
            if (go.activeInHierarchy) go.Activate(true);
            return comp != null ? go.comps[src.comps.IndexOf(comp)] : go;
        }

        static void Live(GameObject go)
        {
            go.live = true;
            Loop.objects.Add(go);
            foreach (Component c in go.comps) if (c is MonoBehaviour) Loop.behaviours.Add((MonoBehaviour)c);
            foreach (Transform t in go.transform.children) Live(t.gameObject);
        }
    }

    internal class Vector3Converter : JsonConverter<Vector3>
    {
        public override Vector3 Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o)
        {
            var f = new float[3];
            int i = 0;
            while (r.Read() && r.TokenType != JsonTokenType.EndArray) if (i < 3) f[i++] = r.GetSingle();
            return new Vector3(f[0], f[1], f[2]);
        }
        public override void Write(Utf8JsonWriter w, Vector3 v, JsonSerializerOptions o)
        {
            w.WriteStartArray(); w.WriteNumberValue(v.x); w.WriteNumberValue(v.y); w.WriteNumberValue(v.z); w.WriteEndArray();
        }
    }
}
