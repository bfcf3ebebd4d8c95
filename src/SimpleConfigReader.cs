/*
 * Loads a JSON settings file into a string-keyed table and serves typed reads with fallbacks. The
 * constructor starts the download at once and data stays null until it ends, so callers yield on
 * WaitForData before calling Read. A failed download or a bad file still produces an empty Data,
 * so the wait finishes and every read returns its default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Utility to aid in game configuration.
/// It can be used in *any* external project,
/// just uses a free JSON parser. Even point better at some tutorial if needed.
/// </summary>
public class SimpleConfigReader {
    // configuration folder, root of WWW loading.
    public static string directory = "external/settings/";

    /// <summary>
    /// Data retrieved from file.
    /// Might be null while downloading.
    /// </summary>
    public Data data { get; private set; }

    /// <summary>
    /// Completely authomatic download and convert of the file.
    /// </summary>
    /// <param name="fileName"></param>
    public SimpleConfigReader(string fileName) {
        string address = GetAddress(fileName);
        Coroutines.Run(Download(address));
    }

    /// <summary>
    /// Gets a valid WWW formatted address.
    /// </summary>
    private static string GetAddress(string filename) {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsEditor) {
            sb.Append("file://");
            sb.Append(Application.dataPath);
            sb.Append("/");
        }
        sb.Append(directory);
        sb.Append(filename);

        return sb.ToString();
    }

    private IEnumerator Download(string address) {
        WWW www = new WWW(address);

        while (!www.isDone) { yield return null; }
        if (string.IsNullOrEmpty(www.error)) {
            data = new Data(www.text);
        } else {
            data = new Data();
        }
    }

    public Coroutine WaitForData() {
        return Coroutines.Run(WaitForDataImpl());
    }

    private IEnumerator WaitForDataImpl() {
        while (data == null) { yield return null; }
    }

    public class Data {
        // Note: "Serializable" dictionaries can't read JSON objects, I've found out
        // (dunno why, doesn't seem to work at all, even when parsed in SpaghettiMachine)
        // Plus, I need a "safe" read - because I can't trust .inspector
        private Dictionary<string, object> dict = new Dictionary<string, object>();

        public Data() { }

        public Data(string json) {
            try {
                // The cast throws if the top-level JSON value is not an object, and the key cast
                // throws on a non-string key; either way the warning is logged and the Data keeps
                // whatever entries were already added.
                Hashtable hashtable = (Hashtable)JSON.JsonDecode(json);
                foreach (DictionaryEntry entry in hashtable) {
                    dict.Add((string)entry.Key, entry.Value);
                }
            } catch {
                Debug.LogWarning("error in configuration file:\n" + json);
            }
        }

        public T Read<T>(string key, T defaultValue) {
            try {
                // Numbers are converted to T; a missing key and a value that does not convert
                // return the default.
                return (T)System.Convert.ChangeType(dict[key], typeof(T));
            } catch {
                return defaultValue;
            }
        }
    }
}
