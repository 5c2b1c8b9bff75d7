// Stand-in for the Unity engine (UnityEngine.dll): assets and Resources. Art is missing: a sprite,
// clip or material is a blank placeholder named after its file. Text assets are read from
// their file. A prefab is a placeholder prefab: a text file, one line a component type name, or
// "Type.field = value[, value...]" for a field that the prefab sets; a line "child/path: ..." says
// the same of a child object (made if missing); "child/path: inactive" makes the child start
// inactive. Lines starting with '#' are comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// A settable field fixed at 100 by 100 here; in Unity, rect is a read-only property taken
        /// from the sprite's texture.
        /// </summary>
        public Rect rect = new Rect(0f, 0f, 100f, 100f);
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// A settable field of one second here; Unity's length is a read-only property giving the
        /// clip's real duration.
        /// </summary>
        public float length = 1f;
    }

    public class Material : Object
    {
        /// <summary>
        /// Unity's Material has no parameterless constructor; it is built from a shader or another
        /// material.
        /// </summary>
        public Material() { }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        /// <summary>
        /// Only this stub's loader builds text assets, from raw bytes; Unity's public constructors
        /// take no argument or a string.
        /// </summary>
        internal TextAsset(byte[] bytes) { _bytes = bytes; }

        public string text { get { return Encoding.UTF8.GetString(_bytes); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Unlike Unity, which returns null for a path with no asset, a missing file here still
            // gives a blank GameObject when GameObject or Object is asked for, and a blank
            // placeholder for other art types; only a text asset comes back null. The path may
            // also carry the file's extension, which Unity's paths leave off.
            return Placeholders.Load(Path.Combine(Application.dataPath, "Resources"), path, systemTypeInstance);
        }
    }

    /// <summary>Loads assets from files: blank placeholders for art, text from text files, placeholder prefabs.</summary>
    public static class Placeholders
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Assembly Engine = typeof(Object).Assembly;

        /// <summary>Loads the asset at path (with or without its extension) under folder, as type.</summary>
        internal static Object Load(string folder, string path, Type type)
        {
            string file = FindFile(folder, path);
            string key = (file ?? Path.Combine(folder, path)) + "|" + type.FullName;
            Object cached;
            if (cache.TryGetValue(key, out cached) && Object.Alive(cached)) return cached;
            Object asset = Create(file, path, type);
            if (asset != null) cache[key] = asset;
            return asset;
        }

        static string FindFile(string folder, string path)
        {
            string full = Path.Combine(folder, path);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem);
        }

        static Object Create(string file, string path, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(TextAsset) || (type == typeof(Object) && file != null && !file.EndsWith(".prefab")))
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = name };
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
            {
                GameObject prefab = file == null ? Blank(name) : LoadPrefab(file, File.ReadAllLines(file));
                if (type == typeof(GameObject) || type == typeof(Object)) return prefab;
                return prefab.GetComponent(type);
            }
            return Blank(type, name);
        }

        static GameObject Blank(string name)
        {
            Host.assetMode++;
            try { return new GameObject(name); }
            finally { Host.assetMode--; }
        }

        /// <summary>A blank asset (sprite, clip, material...) with the given name.</summary>
        public static Object Blank(Type type, string name)
        {
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            o.isAsset = true;
            return o;
        }

        /// <summary>Builds a prefab asset (not in the scene) from placeholder lines.</summary>
        public static GameObject LoadPrefab(string path, IEnumerable<string> lines)
        {
            Host.assetMode++;
            try
            {
                var go = new GameObject(Path.GetFileNameWithoutExtension(path));
                Apply(go, lines);
                return go;
            }
            finally { Host.assetMode--; }
        }

        static void Apply(GameObject go, IEnumerable<string> lines)
        {
            var made = new List<GameObject> { go };
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                GameObject target = go;
                int colon = line.IndexOf(':'), eq = line.IndexOf('=');
                if (colon > 0 && (eq < 0 || colon < eq))
                {
                    target = Child(go.transform, line.Substring(0, colon).Trim(), null, 1).gameObject;
                    made.Add(target);
                    line = line.Substring(colon + 1).Trim();
                    eq = line.IndexOf('=');
                }
                if (eq < 0 && line == "inactive") { target.SetActive(false); continue; }
                if (eq < 0) { target.AddComponent(FindType(line)); continue; }
                string member = line.Substring(0, eq).Trim();
                int dot = member.LastIndexOf('.');
                Type type = FindType(member.Substring(0, dot));
                Component c = target.GetComponent(type) ?? target.AddComponent(type);
                SetMember(c, member.Substring(dot + 1), line.Substring(eq + 1).Trim());
            }
            foreach (GameObject g in made)
                foreach (Component c in g.components.ToArray()) Wire(c, 0);
        }

        static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            if (t == null) throw new ArgumentException("Placeholder prefab: no component type " + name);
            types[name] = t;
            return t;
        }

        static void SetMember(Component c, string member, string value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = c.GetType().GetField(member, flags);
            if (f != null) { f.SetValue(c, Convert(c, member, f.FieldType, value)); return; }
            PropertyInfo p = c.GetType().GetProperty(member, flags);
            if (p == null) throw new ArgumentException("Placeholder prefab: " + c.GetType().Name + " has no member " + member);
            p.SetValue(c, Convert(c, member, p.PropertyType, value));
        }

        static object Convert(Component owner, string member, Type type, string value)
        {
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                string[] parts = value.Length == 0 ? new string[0] : value.Split(',').Select(s => s.Trim()).ToArray();
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, parts.Length);
                    for (int i = 0; i < parts.Length; i++) array.SetValue(Convert(owner, member + i, element, parts[i]), i);
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                for (int i = 0; i < parts.Length; i++) list.Add(Convert(owner, member + i, element, parts[i]));
                return list;
            }
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(GameObject)) return Child(owner.transform, value, null, 1).gameObject;
            if (typeof(Component).IsAssignableFrom(type)) return Child(owner.transform, value, type, 1);
            if (typeof(Object).IsAssignableFrom(type)) return Blank(type, value);
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                float[] v = value.Split(' ').Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                return type == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f) : new Vector2(v[0], v[1]);
            }
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The child at path below parent (created when missing), carrying a component of the type.</summary>
        static Component Child(Transform parent, string path, Type type, int depth)
        {
            Transform t = parent;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            if (type == null) return t;
            Component c = t.gameObject.GetComponent(type);
            if (c != null) return c;
            if (type.IsAbstract) return null;
            if (typeof(UI.Selectable).IsAssignableFrom(type) && t.gameObject.GetComponent<UI.Image>() == null) t.gameObject.AddComponent<UI.Image>();
            c = t.gameObject.AddComponent(type);
            Wire(c, depth);
            return c;
        }

        /// <summary>A game component's unset public fields of a component type get a blank child of that name carrying one, as a prefab's wiring would.</summary>
        static void Wire(Component c, int depth)
        {
            if (c.GetType().Assembly == Engine || depth > 3) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(HideInInspector)) || Object.Alive(f.GetValue(c) as Object)) continue;
                Type ft = f.FieldType;
                if (ft == typeof(GameObject)) f.SetValue(c, Child(c.transform, f.Name, null, depth + 1).gameObject);
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft != c.GetType())
                    f.SetValue(c, Child(c.transform, f.Name, ft, depth + 1));
            }
        }
    }
}
