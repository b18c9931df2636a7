// Stand-in for the MongoDB server the data library was written for: named collections of
// documents, each kept as a JSON file in one folder, read when the file changes and written on
// each change. New documents get an id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace MongoDB.Stub
{
    public class DocumentStore
    {
        private readonly string _folder;
        private readonly Dictionary<string, object> _collections = new Dictionary<string, object>();

        public DocumentStore(string folder)
        {
            _folder = Path.GetFullPath(folder);
        }

        public DocumentCollection<T> GetCollection<T>(string name) where T : class
        {
            lock (_collections)
            {
                if (!_collections.TryGetValue(name, out var collection))
                    _collections[name] = collection = new DocumentCollection<T>(Path.Combine(_folder, name + ".json"));
                return (DocumentCollection<T>)collection;
            }
        }
    }

    public class DocumentCollection<T> where T : class
    {
        /// <summary>
        /// Enums are written as their names and null members are left out, whereas the MongoDB C#
        /// driver by default stores enums as numbers and writes null members.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() }
        };

        private readonly string _path;
        private readonly System.Reflection.PropertyInfo _id = typeof(T).GetProperty("Id");
        private List<string> _documents = new List<string>();
        private DateTime _readTime;

        public DocumentCollection(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Copies of the stored documents: a change is stored only through a write.
        /// </summary>
        public List<T> Find(Func<T, bool> filter = null)
        {
            lock (this)
            {
                Load();
                return _documents.Select(a => JsonConvert.DeserializeObject<T>(a, Settings)).Where(a => filter == null || filter(a)).ToList();
            }
        }

        public void Insert(IEnumerable<T> documents)
        {
            Write(list =>
            {
                foreach (var document in documents)
                {
                    GiveId(document);
                    list.Add(document);
                }
            });
        }

        /// <summary>
        /// Replaces the stored document that has the same id, or inserts the document when none has.
        /// </summary>
        public void Replace(IEnumerable<T> documents)
        {
            Write(list =>
            {
                foreach (var document in documents)
                {
                    var index = string.IsNullOrEmpty(GetId(document)) ? -1 : list.FindIndex(a => GetId(a) == GetId(document));
                    if (index < 0)
                    {
                        GiveId(document);
                        list.Add(document);
                    }
                    else
                        list[index] = document;
                }
            });
        }

        public int Delete(Func<T, bool> filter)
        {
            var count = 0;
            Write(list => count = list.RemoveAll(a => filter(a)));
            return count;
        }

        private string GetId(T document)
        {
            return _id?.GetValue(document) as string;
        }

        private void GiveId(T document)
        {
            if (string.IsNullOrEmpty(GetId(document)))
                _id?.SetValue(document, Guid.NewGuid().ToString("N").Substring(0, 24));
        }

        private void Write(Action<List<T>> change)
        {
            lock (this)
            {
                var list = Find();
                change(list);
                _documents = list.Select(a => JsonConvert.SerializeObject(a, Settings)).ToList();
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, "[\n" + string.Join(",\n", _documents) + "\n]\n");
                _readTime = File.GetLastWriteTimeUtc(_path);
            }
        }

        private void Load()
        {
            if (!File.Exists(_path))
            {
                _documents = new List<string>();
                _readTime = DateTime.MinValue;
                return;
            }

            if (File.GetLastWriteTimeUtc(_path) == _readTime)
                return;

            _readTime = File.GetLastWriteTimeUtc(_path);
            var items = JsonConvert.DeserializeObject<List<Newtonsoft.Json.Linq.JObject>>(File.ReadAllText(_path)) ?? new List<Newtonsoft.Json.Linq.JObject>();
            _documents = items.Select(a => a.ToString(Formatting.None)).ToList();
        }
    }
}
