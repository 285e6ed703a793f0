// Stand-in for the Mirror networking library's NetworkManager. Not the real library: it starts the server and
// the client of this one process (see NetworkServer/NetworkClient) and calls the virtual callbacks a project's
// manager overrides. There are no scenes to load and no start positions.
using System;
using UnityEngine;

namespace Mirror
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton { get; internal set; }

        public string networkAddress = "localhost";
        public GameObject playerPrefab;

        #region Unity messages
        public virtual void OnValidate() { }

        public virtual void Awake()
        {
            // This stub always takes over the singleton, whereas Mirror's manager, when one with
            // dontDestroyOnLoad already exists, destroys the new object instead.
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public virtual void Start() { }

        public virtual void LateUpdate() { }

        public virtual void OnDestroy() { }

        public virtual void OnApplicationQuit()
        {
            StopHost();
        }
        #endregion

        #region Start and stop
        public void StartServer()
        {
            if (NetworkServer.active)
            {
                Debug.LogWarning("Server already started.");
                return;
            }
            // Mirror's StartServer also spawns the scene's network objects or changes to the
            // online scene; this stub only listens and calls OnStartServer.
            NetworkServer.Listen();
            OnStartServer();
        }

        public void StartClient()
        {
            if (NetworkClient.active)
            {
                Debug.LogWarning("Client already started.");
                return;
            }
            NetworkClient.Connect(networkAddress);
            OnStartClient();
        }

        public void StopServer()
        {
            if (!NetworkServer.active)
            {
                return;
            }
            OnStopServer();
            NetworkServer.Shutdown();
        }

        public void StopClient()
        {
            if (!NetworkClient.active)
            {
                return;
            }
            OnStopClient();
            NetworkClient.Disconnect();
        }

        public void StopHost()
        {
            OnStopHost();
            StopClient();
            StopServer();
        }

        public virtual void ConfigureHeadlessFrameRate() { }

        /// <summary>Where to place a new player: null, there are no start positions.</summary>
        public Transform GetStartPosition()
        {
            return null;
        }
        #endregion

        #region Scenes (none are loaded: the callbacks run in order)
        public virtual void ServerChangeScene(string newSceneName)
        {
            OnServerChangeScene(newSceneName);
            OnServerSceneChanged(newSceneName);
        }

        public virtual void OnServerChangeScene(string newSceneName) { }

        public virtual void OnServerSceneChanged(string sceneName) { }

        public virtual void OnClientChangeScene(string newSceneName, SceneOperation sceneOperation, bool customHandling) { }

        public virtual void OnClientSceneChanged()
        {
            if (NetworkClient.connection == null)
            {
                return;
            }
            if (!NetworkClient.ready)
            {
                NetworkClient.Ready();
            }
            if (NetworkClient.connection.identity == null)
            {
                NetworkClient.AddPlayer();
            }
        }
        #endregion

        #region Server callbacks
        public virtual void OnServerConnect(NetworkConnection conn) { }

        public virtual void OnServerReady(NetworkConnection conn)
        {
            NetworkServer.SetClientReady(conn);
        }

        public virtual void OnServerAddPlayer(NetworkConnection conn)
        {
            // Mirror places the player at GetStartPosition and renames it with the connection id;
            // here it keeps Unity's clone name at the default position.
            NetworkServer.AddPlayerForConnection(conn, Instantiate(playerPrefab));
        }

        public virtual void OnServerDisconnect(NetworkConnection conn)
        {
            NetworkServer.DestroyPlayerForConnection(conn);
        }

        public virtual void OnServerError(NetworkConnection conn, Exception exception) { }
        #endregion

        #region Client callbacks
        public virtual void OnClientConnect()
        {
            NetworkClient.Ready();
            NetworkClient.AddPlayer();
        }

        public virtual void OnClientDisconnect() { }

        public virtual void OnClientNotReady() { }

        public virtual void OnClientError(Exception exception) { }
        #endregion

        #region Start and stop callbacks
        public virtual void OnStartHost() { }

        public virtual void OnStartServer() { }

        public virtual void OnStartClient() { }

        public virtual void OnStopHost() { }

        public virtual void OnStopServer() { }

        public virtual void OnStopClient() { }
        #endregion
    }
}
