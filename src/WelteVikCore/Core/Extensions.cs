using Newtonsoft.Json;
using WelteVikGodot.Core;

namespace WelteVikCore.Core;

public static class Extensions
{
    public static bool IsValidIndex<T>(this IList<T> list, int index)
    {
        return index >= 0 && index < list.Count;
    }

    /// <summary>
    /// Adds what it creates, so the next call finds it.
    /// </summary>
    public static TValue GetOrCreateValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
    {
        if (!dictionary.TryGetValue(key, out var value))
        {
            value = create();
            dictionary[key] = value;
        }

        return value;
    }

    /// <summary>
    /// Removes the last extension only and keeps the folders: "sub/b.json" gives "sub/b".
    /// </summary>
    public static string RemoveFileExtension(this string path)
    {
        return Path.ChangeExtension(path, null);
    }

    /// <summary>
    /// Logs and gives default when the JSON is malformed.
    /// </summary>
    public static T DeserializeSafe<T>(this string json)
    {
        try
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
        catch (JsonException e)
        {
            LocalClient.Error($"Failed to deserialize {typeof(T).Name}: {e.Message}");
            return default;
        }
    }
}
