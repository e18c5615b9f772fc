// Stand-in for Unity's assets and their loading: Sprite, AudioClip, Material, Shader, TextAsset,
// AudioSource, AudioListener, Animator, AssetBundle (a folder of files under StreamingAssets/AssetBundles),
// Resources (Assets/Resources/<path>.json), SceneManager, WWW (a real HTTP GET) and the Rendering enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Sprite() { }
    }

    public sealed class AudioClip : Object
    {
        AudioClip() { }
    }

    public class TextAsset : Object
    {
        string m_Text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text; }

        public string text { get { return m_Text; } }
        public override string ToString() { return m_Text; }
    }

    public sealed class Shader : Object
    {
        Shader() { }
        /// <summary>
        /// This always gives a new shader with that name, where Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    /// <summary>A material keeps its shader and takes the shader's name; nothing is drawn, so values set on it are dropped.</summary>
    public class Material : Object
    {
        Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Shader shader { get; set; }

        public void SetInt(string name, int value) { }
    }

    /// <summary>Keeps clip, loop and playing state; a one-shot sound is not heard here.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }

        void OnEnable()
        {
            if (playOnAwake && clip)
            {
                Play();
            }
        }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
        public float length { get { return 0f; } }
    }

    /// <summary>No clips exist: Play shows nothing, and every state has length 0.</summary>
    public sealed class Animator : Behaviour
    {
        public void Play(string stateName) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
    }

    public sealed class AssetBundleManifest : Object
    {
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        /// <summary>
        /// Before isDone this gives null, whereas in Unity reading assetBundle early stalls until
        /// the bundle has loaded and then returns it.
        /// </summary>
        public AssetBundle assetBundle { get { return isDone ? m_Bundle : null; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_Asset;
        /// <summary>
        /// Before isDone this gives null, whereas in Unity reading asset early stalls until the
        /// load finishes and then returns it.
        /// </summary>
        public Object asset { get { return isDone ? m_Asset : null; } }
    }

    /// <summary>A bundle is a folder of asset files; the manifest bundle is the one named like its parent folder and holds the manifest (its main asset, and the asset AssetBundleManifest).</summary>
    public sealed class AssetBundle : Object
    {
        string m_Path;
        Object m_MainAsset;
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        AssetBundle() { }

        public Object mainAsset { get { return m_MainAsset; } }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!Directory.Exists(path) && !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle b = new AssetBundle { m_Path = path, name = Path.GetFileName(path) };
            string parent = Path.GetFileName(Path.GetDirectoryName(path));
            if (string.Equals(b.name, parent, StringComparison.OrdinalIgnoreCase))
            {
                b.m_MainAsset = new AssetBundleManifest { name = "AssetBundleManifest" };
                b.m_Loaded[typeof(AssetBundleManifest).FullName + "/AssetBundleManifest"] = b.m_MainAsset;
            }
            return b;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { m_Bundle = LoadFromFile(path) };
        }

        string FindFile(string name)
        {
            if (!Directory.Exists(m_Path))
            {
                return null;
            }
            foreach (string f in Directory.GetFiles(m_Path))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                {
                    return f;
                }
            }
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            string key = type.FullName + "/" + name;
            if (m_Loaded.TryGetValue(key, out Object found) && found)
            {
                return found;
            }
            string file = FindFile(name);
            Object asset = file == null ? null : AssetFiles.Load(file, type);
            if (asset != null)
            {
                m_Loaded[key] = asset;
            }
            return asset;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest { m_Asset = LoadAsset<T>(name) };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_Loaded.Values)
                {
                    Engine.DestroyNow(o);
                }
            }
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }

    /// <summary>Turns an asset file into an asset of the asked type.</summary>
    internal static class AssetFiles
    {
        public static Object Load(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            bool isJson = ext == ".json";
            if (type == typeof(Object))
            {
                type = isJson && Path.GetFileName(Path.GetDirectoryName(file)) == "prefabs" ? typeof(GameObject)
                    : isJson || ext == ".txt" ? typeof(TextAsset) : typeof(Sprite);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!isJson)
                {
                    return null;
                }
                GameObject go = ViewLoader.Load(file);
                // A prefab file is built into a new GameObject on each uncached load. For a
                // component type, the component is taken from that new object and null comes back
                // if it has none.
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (type == typeof(TextAsset))
            {
                return isJson || ext == ".txt" || ext == ".bytes" ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                so.name = name;
                return so;
            }
            // Any other type gets a blank asset of that type, even if the file could not hold it.
            // Unity's LoadAsset gives null for an asset of another type.
            return Placeholder(type, name);
        }

        /// <summary>A blank asset of that name (the art is missing).</summary>
        public static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Material))
            {
                return new Material(Shader.Find(name));
            }
            if (type.IsAbstract || type == typeof(Object))
            {
                type = typeof(Sprite);
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + "/" + path;
            if (s_Loaded.TryGetValue(key, out Object found) && found)
            {
                return found;
            }
            // Only .json, then .txt, under Assets/Resources are looked for, whereas Unity finds an
            // asset of any kind in any Resources folder.
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file))
            {
                file = Path.Combine(Root, path + ".txt");
                if (!File.Exists(file))
                {
                    return null;
                }
            }
            // With type Object a file always comes back as a TextAsset, whereas Unity returns
            // whatever asset is stored at that path.
            Object asset = AssetFiles.Load(file, type == typeof(Object) ? typeof(TextAsset) : type);
            if (asset != null)
            {
                s_Loaded[key] = asset;
            }
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
            {
                // Only .json files are listed here, so a .txt asset that Load finds is left out of
                // LoadAll. The ordinal sort keeps the result order the same from run to run.
                List<string> files = new List<string>(Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories));
                files.Sort(StringComparer.Ordinal);
                foreach (string f in files)
                {
                    string rel = Path.GetRelativePath(Root, f);
                    if (Load(rel.Substring(0, rel.Length - 5).Replace('\\', '/'), typeof(T)) is T t)
                    {
                        list.Add(t);
                    }
                }
            }
            return list.ToArray();
        }
    }

    /// <summary>A real HTTP GET (HttpClient honours http_proxy), run on a pool thread from the constructor.</summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        readonly Task m_Task;
        readonly int m_Frame = Engine.FrameCount;
        volatile bool m_Done;
        byte[] m_Bytes = Array.Empty<byte>();
        string m_Error;

        public WWW(string url)
        {
            m_Task = Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage resp = await s_Client.GetAsync(url))
                    {
                        m_Bytes = await resp.Content.ReadAsByteArrayAsync();
                        if (!resp.IsSuccessStatusCode)
                        {
                            m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
                m_Done = true;
            });
        }

        /// <summary>
        /// Not done in the frame of its request, as on a device; the first check in a later frame waits for the
        /// reply (the request timeout bounds it), so that a run's frames do not depend on how fast the machine
        /// answers.
        /// </summary>
        public bool isDone
        {
            get
            {
                if (!m_Done && Engine.FrameCount != m_Frame)
                {
                    m_Task.Wait(TimeSpan.FromSeconds(25));
                }
                return m_Done;
            }
        }
        public string error { get { return isDone ? m_Error : null; } }
        public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(m_Bytes) : ""; } }
        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>Nothing to release here: the request holds no native resources.</summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>There are no scene files: loading a scene in Single mode only clears the current scene.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Engine.UnloadScene();
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return new AsyncOperation { m_Complete = () => LoadScene(sceneName, mode) };
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Unity's newer web request; the game imports the namespace and uses WWW.</summary>
    public class UnityWebRequest
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        SrcAlpha = 5,
        OneMinusSrcAlpha = 10
    }

    public enum CullMode
    {
        Off = 0
    }
}
