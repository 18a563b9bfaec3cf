// Stand-in for the IVS platform server: a thread-safe in-memory store of what the platform holds
// (devices, cameras, device templates, alarm areas, sequences, TV walls, presets, cruise tracks and plans).
// It keeps a copy of what it is given under its key and hands back copies; a key never set reads as a new, empty object.
using System.Collections.Concurrent;
using Newtonsoft.Json;

namespace IVS.Platform
{
    public static class IvsPlatform
    {
        private static readonly ConcurrentDictionary<string, string> Store = new ConcurrentDictionary<string, string>();

        public static T Get<T>(string key) where T : new()
        {
            string json;
            return Store.TryGetValue(key, out json) ? JsonConvert.DeserializeObject<T>(json) : new T();
        }

        public static void Set<T>(string key, T value)
        {
            Store[key] = JsonConvert.SerializeObject(value);
        }

        public static void Delete(string key)
        {
            string json;
            Store.TryRemove(key, out json);
        }
    }
}
