using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's save store, with the PlayerPrefs calls: int, float and string values by key, kept
/// in PlayerData.json in the folder named by the environment variable GAME_SAVE_DIR (default
/// LocalApplicationData/Game/Save). The file is read on first use, and again when the folder
/// setting changes; every change is written to it at once.
/// </summary>
public static class TactilePlayerData {
    private const string SaveDirVariable = "GAME_SAVE_DIR";
    private const string FileName = "PlayerData.json";

    private class SaveFile {
        public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
        public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
    }

    private static SaveFile _data;
    private static string _loadedDir;

    private static string SaveDir {
        get {
            string dir = Environment.GetEnvironmentVariable(SaveDirVariable);
            if (string.IsNullOrEmpty(dir)) {
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "Save");
            }
            return dir;
        }
    }

    private static SaveFile Data {
        get {
            string dir = SaveDir;
            if (_data == null || _loadedDir != dir) {
                string path = Path.Combine(dir, FileName);
                _data = File.Exists(path)
                    ? System.Text.Json.JsonSerializer.Deserialize<SaveFile>(File.ReadAllText(path))
                    : new SaveFile();
                _loadedDir = dir;
            }
            return _data;
        }
    }

    public static int GetInt(string key, int defaultValue = 0) {
        int value;
        return Data.Ints.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static float GetFloat(string key, float defaultValue = 0f) {
        float value;
        return Data.Floats.TryGetValue(key, out value) ? value : defaultValue;
    }

    /// <summary>
    /// A key never set gives null unless a default is passed.
    /// </summary>
    public static string GetString(string key, string defaultValue = null) {
        string value;
        return Data.Strings.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value) {
        Remove(key);
        Data.Ints[key] = value;
        Save();
    }

    public static void SetFloat(string key, float value) {
        Remove(key);
        Data.Floats[key] = value;
        Save();
    }

    /// <summary>
    /// Setting null is the same as deleting the key.
    /// </summary>
    public static void SetString(string key, string value) {
        Remove(key);
        if (value != null) {
            Data.Strings[key] = value;
        }
        Save();
    }

    public static bool HasKey(string key) {
        SaveFile data = Data;
        return data.Ints.ContainsKey(key) || data.Floats.ContainsKey(key) || data.Strings.ContainsKey(key);
    }

    public static void DeleteKey(string key) {
        Remove(key);
        Save();
    }

    /// <summary>
    /// Closes the store before a restart: with close true the keys are written once more and let
    /// go, so the next read loads them from the file again.
    /// </summary>
    public static void CloseAutoSave(bool close) {
        if (close && _data != null) {
            Save();
            _data = null;
        }
    }

    private static void Save() {
        string dir = SaveDir;
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, FileName);
        string temp = path + ".tmp";
        File.WriteAllText(temp, System.Text.Json.JsonSerializer.Serialize(Data));
        File.Move(temp, path, true);
    }

    private static void Remove(string key) {
        SaveFile data = Data;
        data.Ints.Remove(key);
        data.Floats.Remove(key);
        data.Strings.Remove(key);
    }
}
