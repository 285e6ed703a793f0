// Stand-in for the Firebase database that Tamarin FirebaseX exposes (Firebase): a stand-in, not the real library.
// SetRawAsync(path, value) stores the value as indented JSON at <root>/<path>.json, one folder per part of the path,
// the way Firebase's REST address serves a node.
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Firebase.Firestore
{
    public class FirebaseFirestore
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        private readonly object writeLock = new object();

        public string root { get; private set; }

        public FirebaseFirestore(string _root)
        {
            root = _root;
        }

        /// <summary>The file that holds the node at <paramref name="path"/>.</summary>
        public string GetNodeFile(string path)
        {
            string[] parts = path.Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                throw new ArgumentException("A node path needs at least one part: " + path);
            }
            foreach (string part in parts)
            {
                if (part == "." || part == ".." || part.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    throw new ArgumentException("Not a valid node name: " + part);
                }
            }
            parts[parts.Length - 1] += ".json";
            return Path.Combine(root, Path.Combine(parts));
        }

        public Task SetRawAsync(string path, object value)
        {
            try
            {
                // Serialized now, on the caller's thread, so later changes to the value are not written
                string json = JsonConvert.SerializeObject(value, settings);
                string file = GetNodeFile(path);
                lock (writeLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    string temporary = file + ".tmp";
                    File.WriteAllText(temporary, json);
                    File.Move(temporary, file, true);
                }
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }
    }
}
