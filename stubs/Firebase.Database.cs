// Stand-in for the Firebase Realtime Database (Firebase.Database), whose server can't be had here:
// one JSON tree in the file FIREBASE_DATABASE_FILE (default in the temp folder), shared by every
// process on this machine. A write reads, changes and replaces the file whole under a lock file;
// ValueChanged fires once with the current value, then on every change of its subtree, local or
// from another process (a short poll), each event posted to the subscriber's SynchronizationContext.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public DatabaseReference RootReference
        {
            get { return new DatabaseReference(new string[0]); }
        }

        public DatabaseReference GetReference(string path)
        {
            return RootReference.Child(path);
        }
    }

    public class DatabaseReference
    {
        readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        public string Key
        {
            get { return path.LastOrDefault(); }
        }

        public DatabaseReference Child(string pathString)
        {
            // Path segments are taken unchecked in this stub, while Firebase throws for a key that
            // contains ., #, $, [ or ].
            return new DatabaseReference(path.Concat(DatabaseFile.Split(pathString)).ToArray());
        }

        /// <summary>A child under a new, time-ordered key; nothing is written.</summary>
        public DatabaseReference Push()
        {
            // Keys here are a dash, the hex tick count and four random hex digits, not the
            // 20-character ids that Firebase makes.
            return Child("-" + DateTime.UtcNow.Ticks.ToString("x") + System.Random.Shared.Next(0x10000).ToString("x4"));
        }

        public Task SetValueAsync(object value)
        {
            // The file is written before the task is returned, already complete, whereas
            // Firebase's task completes only once the server has taken the write.
            DatabaseFile.Write(path, JsonSerializer.SerializeToNode(value));
            return Task.CompletedTask;
        }

        public Task RemoveValueAsync()
        {
            return SetValueAsync(null);
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { DatabaseFile.Listen(this, path, value); }
            remove { DatabaseFile.Unlisten(path, value); }
        }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(DataSnapshot snapshot)
        {
            Snapshot = snapshot;
        }

        /// <summary>
        /// Never set in this stub, so it is always null; Firebase sets it when a listener is
        /// cancelled.
        /// </summary>
        public DatabaseError DatabaseError { get; }
        public DataSnapshot Snapshot { get; }
    }

    public class DatabaseError
    {
        public string Message { get; }
    }

    public class DataSnapshot
    {
        readonly JsonNode node;

        internal DataSnapshot(JsonNode node)
        {
            this.node = node;
        }

        public DataSnapshot Child(string path)
        {
            return new DataSnapshot(DatabaseFile.Find(node, DatabaseFile.Split(path)));
        }

        public bool HasChild(string path)
        {
            return Child(path).node != null;
        }

        /// <summary>A leaf's string, long, double or bool; a dictionary for a node with children; null when missing.</summary>
        public object Value
        {
            get { return ValueOf(node); }
        }

        static object ValueOf(JsonNode value)
        {
            switch (value)
            {
                case null:
                    return null;
                case JsonObject children:
                    // Children always come back as a dictionary here, even for keys 0, 1, 2 and
                    // on, which Firebase gives as a list.
                    return children.ToDictionary(pair => pair.Key, pair => ValueOf(pair.Value));
            }
            switch (value.GetValueKind())
            {
                case JsonValueKind.String:
                    return value.GetValue<string>();
                case JsonValueKind.Number:
                    string number = value.ToJsonString();
                    return long.TryParse(number, out long whole) ? whole : (object)double.Parse(number, System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return value.GetValue<bool>();
            }
        }
    }

    static class DatabaseFile
    {
        class Listener
        {
            public string[] path;
            public EventHandler<ValueChangedEventArgs> handler;
            public object sender;
            public SynchronizationContext context;
            public string sent;
            public volatile bool active = true;
        }

        static readonly object gate = new object();
        static readonly List<Listener> listeners = new List<Listener>();
        static Timer poll;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("FIREBASE_DATABASE_FILE") ?? Path.Combine(Path.GetTempPath(), "firebase-database.json"); }
        }

        internal static string[] Split(string path)
        {
            return path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        }

        internal static JsonNode Find(JsonNode node, IEnumerable<string> path)
        {
            foreach (string key in path)
            {
                node = (node as JsonObject)?[key];
            }
            return node;
        }

        static JsonNode ReadRoot()
        {
            return File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)) : null;
        }

        internal static void Write(string[] path, JsonNode value)
        {
            lock (gate)
            {
                using (LockFile())
                {
                    JsonNode root = With(ReadRoot(), path, 0, value);
                    string temporary = FilePath + "." + Environment.ProcessId + ".tmp";
                    File.WriteAllText(temporary, root?.ToJsonString() ?? "{}");
                    File.Move(temporary, FilePath, true);
                }
                Notify();
            }
        }

        /// <summary>The tree with value at path; a node left with no children is removed.</summary>
        static JsonNode With(JsonNode node, string[] path, int index, JsonNode value)
        {
            if (index == path.Length)
            {
                return value;
            }
            JsonObject children = node as JsonObject ?? new JsonObject();
            JsonNode child = children[path[index]];
            children.Remove(path[index]);
            JsonNode changed = With(child, path, index + 1, value);
            if (changed != null)
            {
                children[path[index]] = changed;
            }
            return children.Count == 0 ? null : children;
        }

        static FileStream LockFile()
        {
            while (true)
            {
                try
                {
                    return new FileStream(FilePath + ".lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    Thread.Sleep(2);
                }
            }
        }

        internal static void Listen(object sender, string[] path, EventHandler<ValueChangedEventArgs> handler)
        {
            lock (gate)
            {
                listeners.Add(new Listener { path = path, handler = handler, sender = sender, context = SynchronizationContext.Current ?? new SynchronizationContext() });
                poll ??= new Timer(_ => Notify(), null, 50, 50);
                Notify();
            }
        }

        internal static void Unlisten(string[] path, EventHandler<ValueChangedEventArgs> handler)
        {
            lock (gate)
            {
                Listener listener = listeners.FirstOrDefault(l => l.path.SequenceEqual(path) && l.handler == handler);
                if (listener != null)
                {
                    listener.active = false;
                    listeners.Remove(listener);
                }
            }
        }

        /// <summary>Posts an event to each listener whose subtree differs from what it was last sent.</summary>
        static void Notify()
        {
            lock (gate)
            {
                JsonNode root;
                try
                {
                    root = ReadRoot();
                }
                catch (Exception e) when (e is IOException || e is JsonException)
                {
                    return;
                }
                foreach (Listener listener in listeners)
                {
                    JsonNode node = Find(root, listener.path);
                    string json = node?.ToJsonString() ?? "null";
                    if (json == listener.sent)
                    {
                        continue;
                    }
                    listener.sent = json;
                    ValueChangedEventArgs args = new ValueChangedEventArgs(new DataSnapshot(node?.DeepClone()));
                    listener.context.Post(_ =>
                    {
                        if (listener.active)
                        {
                            listener.handler(listener.sender, args);
                        }
                    }, null);
                }
            }
        }
    }
}
