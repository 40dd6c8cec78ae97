// Stand-in for Android's shared preferences behind MAUI Essentials' Preferences: every value is kept
// in one JSON file in the app data folder, under its shared name ("" when none), read on each call.
using System.Text.Json;
using Microsoft.Maui.Storage;

namespace bravivan.stubs.Platform;

/// <summary>
/// Keeps the values of each shared name as JSON in one file, read and written on each call; it
/// takes any type JSON can serialize, unlike MAUI's Preferences, which throws NotSupportedException
/// for unsupported types.
/// </summary>
internal sealed class JsonPreferences(string path) : IPreferences
{
    private readonly object gate = new();

    public bool ContainsKey(string key, string? sharedName = null)
    {
        lock (gate)
        {
            return Shared(Load(), sharedName).ContainsKey(key);
        }
    }

    public void Remove(string key, string? sharedName = null)
    {
        lock (gate)
        {
            var all = Load();
            Shared(all, sharedName).Remove(key);
            Save(all);
        }
    }

    public void Clear(string? sharedName = null)
    {
        lock (gate)
        {
            var all = Load();
            all.Remove(sharedName ?? "");
            Save(all);
        }
    }

    public void Set<T>(string key, T value, string? sharedName = null)
    {
        lock (gate)
        {
            var all = Load();
            Shared(all, sharedName)[key] = JsonSerializer.SerializeToElement(value);
            Save(all);
        }
    }

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        lock (gate)
        {
            return Shared(Load(), sharedName).TryGetValue(key, out var value) ? value.Deserialize<T>()! : defaultValue;
        }
    }

    private Dictionary<string, Dictionary<string, JsonElement>> Load()
    {
        return File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(path))!
            : [];
    }

    private void Save(Dictionary<string, Dictionary<string, JsonElement>> all)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, JsonSerializer.Serialize(all));
    }

    private static Dictionary<string, JsonElement> Shared(Dictionary<string, Dictionary<string, JsonElement>> all, string? sharedName)
    {
        var name = sharedName ?? "";
        if (!all.TryGetValue(name, out var shared))
        {
            all[name] = shared = [];
        }
        return shared;
    }
}
