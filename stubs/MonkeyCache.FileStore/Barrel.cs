// Stand-in for MonkeyCache.FileStore (not served here): a file store under
// LocalApplicationData/ApplicationId, one JSON file a key holding the data and its expiry.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace MonkeyCache.FileStore
{
    public class Barrel
    {
        public static string ApplicationId { get; set; } = string.Empty;

        public static Barrel Current { get; } = new Barrel();

        class Entry
        {
            public string Data { get; set; }
            public DateTime ExpiresUtc { get; set; }
        }

        static string PathOf(string key)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), ApplicationId);
            using (var sha = SHA256.Create())
            {
                var hash = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(key))).Replace("-", "");
                return Path.Combine(folder, hash + ".json");
            }
        }

        static Entry Read(string key)
        {
            var path = PathOf(key);
            return File.Exists(path) ? JsonConvert.DeserializeObject<Entry>(File.ReadAllText(path)) : null;
        }

        public T Get<T>(string key)
        {
            var entry = Read(key);
            return entry == null ? default(T) : JsonConvert.DeserializeObject<T>(entry.Data);
        }

        /// <summary>
        /// A blank key or null data is stored here, whereas MonkeyCache throws on either.
        /// </summary>
        public void Add<T>(string key, T data, TimeSpan expireIn)
        {
            var path = PathOf(key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var entry = new Entry { Data = JsonConvert.SerializeObject(data), ExpiresUtc = DateTime.UtcNow.Add(expireIn) };
            File.WriteAllText(path, JsonConvert.SerializeObject(entry));
        }

        /// <summary>A key that was never stored counts as expired.</summary>
        public bool IsExpired(string key)
        {
            var entry = Read(key);
            return entry == null || entry.ExpiresUtc < DateTime.UtcNow;
        }
    }
}
