// Stand-in for the Unity engine (UnityEngine): time, application, screen, logging, player prefs,
// math types, enums, attributes and JsonUtility (handed on to Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
        public static int frameCount;
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "ShopOL");
        internal static LogCallback s_LogHandler;

        public static int targetFrameRate = -1;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
        public static bool runInBackground;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = FromCulture(CultureInfo.CurrentUICulture);

        // The engine makes sure the folder exists.
        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
            set
            {
                s_PersistentDataPath = value;
                Directory.CreateDirectory(value);
            }
        }

        public static void RegisterLogCallback(LogCallback handler) { s_LogHandler = handler; }

        // Stands in for the browser.
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        private static SystemLanguage FromCulture(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "zh": return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                case "en": return SystemLanguage.English;
                case "ja": return SystemLanguage.Japanese;
                case "de": return SystemLanguage.German;
                case "fr": return SystemLanguage.French;
                default: return SystemLanguage.Unknown;
            }
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }

        public static void LogWarning(object message) { Write(LogType.Warning, message); }

        public static void LogError(object message) { Write(LogType.Error, message); }

        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine("[" + (type == LogType.Exception ? LogType.Error : type) + "] " + text);
            if (Application.s_LogHandler != null) Application.s_LogHandler(text, new System.Diagnostics.StackTrace(2, true).ToString(), type);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) { s_Ints[key] = value; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(value, max)); }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public enum SystemLanguage { Chinese, English, French, German, Japanese, ChineseSimplified, ChineseTraditional, Unknown }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class UnityException : Exception { }

    public static class JsonUtility
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new FieldsResolver() };
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, Settings); }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        // As Unity: public fields and [SerializeField] private fields, no properties; a class without a
        // parameterless constructor is created uninitialised.
        private class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute))) members.Add(field);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (objectType.GetConstructor(Type.EmptyTypes) == null && !objectType.IsValueType)
                {
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                }
                return contract;
            }
        }
    }
}
