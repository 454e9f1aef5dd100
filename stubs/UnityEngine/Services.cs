// Stand-in for the Unity engine (not Unity itself): the engine services the scripts call: logging,
// application, screen, time, input and location, saved preferences, resources, textures and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        /// The player's log goes to standard error, apart from what the app shows.
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void Quit() { Player.quit = true; }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static ScreenOrientation orientation { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; }
    }

    public static class Time
    {
        public static float deltaTime { get { return Player.FrameTime; } }
    }

    public enum KeyCode { Escape }

    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running }

    /// Initializing after Start until the device has given a position, then Running.
    public class LocationService
    {
        bool hasFix;
        public LocationInfo lastData { get; private set; }
        public LocationServiceStatus status { get; private set; }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            status = hasFix ? LocationServiceStatus.Running : LocationServiceStatus.Initializing;
        }
        public void Stop() { status = LocationServiceStatus.Stopped; }
        /// The device's position sample; the host sets it.
        public void Sample(float latitude, float longitude)
        {
            lastData = new LocationInfo { latitude = latitude, longitude = longitude };
            hasFix = true;
            if (status == LocationServiceStatus.Initializing) status = LocationServiceStatus.Running;
        }
    }

    public static class Input
    {
        /// A new one at each start of the player: no position until the device gives one.
        public static LocationService location { get; internal set; } = new LocationService();
        public static bool GetKeyUp(KeyCode key) { return Player.IsKeyUp(key); }
    }

    /// Kept in a file (UNITY_PLAYERPREFS, else under the user's local data folder), so that it
    /// survives a restart.
    public static class PlayerPrefs
    {
        static string File
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "PlayerPrefs.json");
            }
        }

        static Dictionary<string, string> Load()
        {
            return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }

        static void Save(Dictionary<string, string> prefs)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) { return Load().ContainsKey(key); }

        public static string GetString(string key) { return Load().TryGetValue(key, out var value) ? value : ""; }

        public static void SetString(string key, string value)
        {
            var prefs = Load();
            prefs[key] = value;
            Save(prefs);
        }

        public static void DeleteKey(string key)
        {
            var prefs = Load();
            if (prefs.Remove(key)) Save(prefs);
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// The size from a PNG's header; null for anything else.
        internal static Texture2D FromPng(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return null;
            return new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
        }

        static int BigEndian(byte[] d, int at) { return d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3]; }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public static class Resources
    {
        /// Loads path (without its extension) from the Resources folder beside the program.
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return System.IO.File.Exists(file) ? Texture2D.FromPng(System.IO.File.ReadAllBytes(file)) as T : null;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }

    /// A real HTTP GET (or a url-encoded POST with a form). A failed request gives error and empty
    /// text. UNITY_WWW_HOSTS ("host=http://127.0.0.1:port,...") sends a host's requests elsewhere.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; private set; } = "";
        public string error { get; private set; }
        byte[] bytes = new byte[0];
        public Texture2D texture { get { return Texture2D.FromPng(bytes); } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Redirect(url));
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                using (var response = client.Send(request))
                {
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    else text = System.Text.Encoding.UTF8.GetString(bytes);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                text = "";
            }
        }

        static string Redirect(string url)
        {
            var uri = new Uri(url);
            var hosts = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS") ?? "";
            foreach (var entry in hosts.Split(',').Select(e => e.Split(new[] { '=' }, 2)).Where(e => e.Length == 2))
                if (entry[0].Trim() == uri.Host) return entry[1].Trim().TrimEnd('/') + uri.PathAndQuery;
            return url;
        }
    }
}
