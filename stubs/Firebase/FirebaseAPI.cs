// Stand-in for Tamarin.FirebaseX.FirebaseAPI (Tamarin FirebaseX, a Firebase wrapper): a stand-in, not the real library.
// The database is a folder on disk: its root is the environment variable FIREBASE_DB_ROOT, or "firebase-db" under the
// working directory. The API is ready once that root exists (it is created on first use).
using System;
using System.IO;
using Firebase.Firestore;

namespace Tamarin.FirebaseX
{
    public class FirebaseAPI
    {
        public const string RootVariable = "FIREBASE_DB_ROOT";
        public const string DefaultRoot = "firebase-db";

        public FirebaseFirestore database { get; private set; }

        private bool isReady;
        private bool reportedError;

        public FirebaseAPI()
        {
            string root = Environment.GetEnvironmentVariable(RootVariable);
            if (string.IsNullOrEmpty(root))
            {
                root = DefaultRoot;
            }
            database = new FirebaseFirestore(Path.GetFullPath(root));
        }

        public bool ready
        {
            get
            {
                if (!isReady)
                {
                    isReady = TryOpenRoot();
                }
                return isReady;
            }
        }

        private bool TryOpenRoot()
        {
            try
            {
                Directory.CreateDirectory(database.root);
                return true;
            }
            catch (Exception e)
            {
                if (!reportedError)
                {
                    reportedError = true;
                    UnityEngine.Debug.LogError($"FirebaseAPI: database root {database.root} is not usable: {e.Message}");
                }
                return false;
            }
        }
    }
}
