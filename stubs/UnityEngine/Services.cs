// Stand-in for the Unity engine (not Unity itself): time, screen, input, saved preferences, levels,
// and the web calls. One setting, the environment variable GAME_SERVER (such as
// http://127.0.0.1:5080), sends every WWW request and every Ping to that server, keeping the path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Set by the host: the device's tilt, and the finger as the mouse.</summary>
    public static class Input
    {
        public static Vector3 acceleration, mousePosition;
        static bool button, released;

        public static bool GetMouseButton(int button) { return Input.button; }
        public static bool GetMouseButtonUp(int button) { return released; }

        /// <summary>A release counts as the button going up during the next frame.</summary>
        public static void SetMouseButton(bool down)
        {
            released = button && !down;
            button = down;
        }

        internal static void EndFrame() { released = false; }
    }

    /// <summary>Kept in a file (PLAYERPREFS, else playerprefs.txt in the user's data folder), so that progress lasts.</summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "playerprefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var value) ? value : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(GetString(key), out var value) ? value : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value)
        {
            Values[key] = value.Replace('\t', ' ').Replace('\n', ' ');
            File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }

        internal static void Reload() { values = null; }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { Engine.level = index; }
        public static void LoadLevelAdditive(string name) { Engine.additive.Add(name); }
        public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

        public static void Quit()
        {
            Engine.Log("Quit");
            Engine.quitted = true;
        }
    }

    public enum NetworkConnectionError { NoError = 0 }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }

        /// <summary>The fields as application/x-www-form-urlencoded.</summary>
        public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
    }

    /// <summary>Real HTTP: a GET, or a form POST when there is data; the request is done when the constructor returns.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text = "", error;
        public bool isDone = true;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            try
            {
                var target = Route(url);
                HttpResponseMessage response;
                if (postData == null)
                    response = http.GetAsync(target).Result;
                else
                {
                    var content = new ByteArrayContent(postData);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    response = http.PostAsync(target, content).Result;
                }
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        internal static string Server { get { return Environment.GetEnvironmentVariable("GAME_SERVER"); } }

        static string Route(string url)
        {
            return string.IsNullOrEmpty(Server) ? url : Server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }
    }

    /// <summary>An ICMP echo, to the setting's host where it is given; done when the reply came back.</summary>
    public class Ping
    {
        public bool isDone;

        public Ping(string address)
        {
            var host = string.IsNullOrEmpty(WWW.Server) ? address : new Uri(WWW.Server).Host;
            try
            {
                isDone = new System.Net.NetworkInformation.Ping().Send(host, 1000).Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch (Exception e)
            {
                Engine.Log("Ping " + e.GetBaseException().Message);
            }
        }
    }
}
