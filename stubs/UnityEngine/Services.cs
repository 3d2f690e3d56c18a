// Stand-in for the Unity engine: time, logging, saved prefs, resources, JSON, ray tests, input and levels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Advanced by Engine.Frame: scaled time stops at timeScale 0, real time does not.</summary>
    public static class Time
    {
        public static float time, deltaTime, realtimeSinceStartup, timeSinceLevelLoad, timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>There is no editor view to draw in.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    /// <summary>Kept in PlayerPrefs.json in the working folder: read on first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, object> prefs;

        private static Dictionary<string, object> Prefs
        {
            get
            {
                return prefs ??= !File.Exists(FileName) ? new Dictionary<string, object>()
                    : JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName)).ToDictionary(
                        p => p.Key, p => p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString());
            }
        }

        public static int GetInt(string key)
        {
            return Prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static string GetString(string key)
        {
            return Prefs.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
        }

        public static void Save()
        {
            // Only this call writes the file, while Unity also saves the prefs when the
            // application quits.
            File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }

    /// <summary>A prefab the start registered under the path, else a file under Resources/ beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out Object prefab))
            {
                return prefab;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            string name = Path.GetFileName(path);
            // Every file except a .wav comes back as a TextAsset read as text, while Unity gives
            // other asset types, such as a Texture2D for an image.
            return Path.GetExtension(file) == ".wav" ? new AudioClip { name = name } : new TextAsset { name = name, text = File.ReadAllText(file) };
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Load(path);
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    /// <summary>Public fields, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are also written and read here, which Unity's JsonUtility ignores, and
        /// private fields marked SerializeField are left out, which Unity includes.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider on a masked layer that the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (BoxCollider box in Engine.scene.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<BoxCollider>()))
            {
                Vector3 low = box.transform.position - box.size * 0.5f, high = low + box.size;
                float[] lo = { low.x, low.y, low.z }, hi = { high.x, high.y, high.z };
                // Starting at 0 lets a ray that begins inside a box hit it at distance 0, while
                // Unity's Physics.Raycast does not report colliders the ray starts inside.
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        far = o[i] < lo[i] || o[i] > hi[i] ? -1 : far;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * near, distance = near };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            // Only these two names are known here, while Unity reads layer names from the
            // project's settings.
            return layerName == "Zombie" ? 8 : layerName == "World Collision" ? 9 : -1;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>Keys are pressed by Engine.Key.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }
    }

    public static class Screen
    {
        public static bool lockCursor;
    }

    /// <summary>A level loads at the end of the frame: the scene is cleared and Engine.buildScene builds the new one.</summary>
    public static class Application
    {
        public static string loadedLevelName = "";

        public static bool isLoadingLevel
        {
            get { return Engine.pendingLevel != null; }
        }

        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void LoadLevelAsync(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}
