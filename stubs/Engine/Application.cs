// Stand-in for Unity's Application, Debug, Time, Input.location and JsonUtility (Unity is not available here): console and environment instead of a device.
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// STUB_DATA_PATH, else a folder in the user's local application data; created when asked.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("STUB_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "UnityStandIn", identifier ?? "game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "data");
        /// Set by the host, as a build's settings.
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; }
        public static void OpenURL(string url) => Console.Out.WriteLine("[Application] OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + (message ?? "Null"));
        public static void LogException(Exception exception) => LogError(exception);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static LocationService location { get; } = new LocationService();
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude;
    }

    /// From STUB_LOCATION, read when asked: "lat,lon" enabled and running; "failed" (or unreadable) enabled but failing; unset disabled.
    public class LocationService
    {
        internal bool m_Started;
        static string Env => Environment.GetEnvironmentVariable("STUB_LOCATION");
        public bool isEnabledByUser => !string.IsNullOrEmpty(Env);
        /// <summary>
        /// This never reports Initializing: right after Start the status is already Running or
        /// Failed, while Unity's service passes through Initializing first.
        /// </summary>
        public LocationServiceStatus status => !m_Started ? LocationServiceStatus.Stopped : Read(out _) ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
        public LocationInfo lastData => status == LocationServiceStatus.Running && Read(out LocationInfo info) ? info : default;
        public void Start() { Console.Out.WriteLine("[Location] Start"); m_Started = true; }
        public void Stop() { Console.Out.WriteLine("[Location] Stop"); m_Started = false; }

        static bool Read(out LocationInfo info)
        {
            info = default;
            string[] p = (Env ?? "").Split(',');
            return p.Length == 2 && float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out info.latitude)
                && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out info.longitude);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
        /// <summary>
        /// Newtonsoft fills public fields and properties, so private [SerializeField] fields stay
        /// unset here, unlike Unity's JsonUtility, which fills them and ignores properties.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, s_Settings);
    }
}
