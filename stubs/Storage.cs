// Replacement for XNA 4.0's Microsoft.Xna.Framework.Storage, which MonoGame lacks, on plain files.
// The device selector completes at once with one device whose root folder is the setting
// VELVOTIX_STORAGE (default: VelvoTix under the user's local data folder); a container is a
// subfolder of it. Only the members the game calls.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>An operation that has already completed when it is handed out.</summary>
    class CompletedResult : IAsyncResult
    {
        private readonly ManualResetEvent done = new ManualResetEvent(true);

        public CompletedResult(object asyncState, object value)
        {
            AsyncState = asyncState;
            Value = value;
        }

        public object Value { get; private set; }
        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return done; } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }

        public static IAsyncResult Complete(AsyncCallback callback, object state, object value)
        {
            IAsyncResult result = new CompletedResult(state, value);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }
    }

    public sealed class StorageDevice
    {
        private readonly string root;

        private StorageDevice(string root)
        {
            this.root = root;
        }

        public bool IsConnected
        {
            get
            {
                // Reading this property creates the root folder when it is missing, so it is true
                // whenever the folder can be made; XNA's property only reports whether the device
                // is still connected.
                Directory.CreateDirectory(root);
                return Directory.Exists(root);
            }
        }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            string root = Environment.GetEnvironmentVariable("VELVOTIX_STORAGE");
            if (String.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelvoTix");
            }
            return CompletedResult.Complete(callback, state, new StorageDevice(root));
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(root, displayName);
            Directory.CreateDirectory(folder);
            return CompletedResult.Complete(callback, state, new StorageContainer(folder));
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool IsDisposed { get; private set; }

        public string[] GetFileNames(string searchPattern)
        {
            return Directory.GetFiles(folder, searchPattern).Select(Path.GetFileName).ToArray();
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return OpenFile(file, fileMode, FileAccess.ReadWrite);
        }

        public Stream OpenFile(string file, FileMode fileMode, FileAccess fileAccess)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException("StorageContainer");
            }
            return File.Open(Path.Combine(folder, file), fileMode, fileAccess);
        }

        public void Dispose()
        {
            // Only sets the flag, since each file was written through its own stream; in XNA,
            // disposing the container is what commits its changes to the device.
            IsDisposed = true;
        }
    }
}
