// Stand-in for the Mirror networking library's NetworkConnection, NetworkServer and NetworkClient.
// Not the real library: there is no transport. Server and client live in one process (Mirror's host mode);
// a message the client sends is written to bytes with Writer<T> and the server reads it back with Reader<T>
// at the start of the next frame (EngineLoop.EarlyUpdate), then calls the handler registered for its type.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    public abstract class NetworkConnection
    {
        public readonly int connectionId;
        public readonly string address = "localhost";
        public bool isReady;
        public NetworkIdentity identity { get; internal set; }
        public readonly HashSet<NetworkIdentity> clientOwnedObjects = new HashSet<NetworkIdentity>();

        protected NetworkConnection(int networkConnectionId)
        {
            connectionId = networkConnectionId;
        }

        public override string ToString() { return $"connection({connectionId})"; }
    }

    /// <summary>The server's end of a client's connection.</summary>
    public class NetworkConnectionToClient : NetworkConnection
    {
        public NetworkConnectionToClient(int networkConnectionId) : base(networkConnectionId) { }
    }

    /// <summary>The client's end of its connection to the server.</summary>
    public class NetworkConnectionToServer : NetworkConnection
    {
        public NetworkConnectionToServer() : base(0) { }
    }

    /// <summary>Message ids: a stable hash of the message type's full name, as Mirror makes them.</summary>
    internal static class NetworkMessages
    {
        internal static ushort GetId<T>()
        {
            int hash = 23;
            foreach (char c in typeof(T).FullName)
            {
                hash = unchecked(hash * 31 + c);
            }
            return unchecked((ushort)hash);
        }

        internal static byte[] Pack<T>(T message) where T : struct, NetworkMessage
        {
            NetworkWriter writer = new NetworkWriter();
            writer.WriteUShort(GetId<T>());
            writer.Write(message);
            return writer.ToArray();
        }
    }

    /// <summary>Hooks the network into the engine's frame loop, as Mirror's NetworkLoop hooks Unity's player loop.</summary>
    internal static class NetworkLoop
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void Hook()
        {
            EngineLoop.EarlyUpdate += NetworkEarlyUpdate;
            EngineLoop.Resetting += ResetStatics;
        }

        static void NetworkEarlyUpdate()
        {
            NetworkServer.NetworkEarlyUpdate();
            NetworkClient.NetworkEarlyUpdate();
        }

        // EngineLoop.Reset destroys the scene: the network goes with it, without callbacks.
        static void ResetStatics()
        {
            NetworkClient.ResetStatics();
            NetworkServer.ResetStatics();
            NetworkManager.singleton = null;
        }
    }

    public static class NetworkServer
    {
        static readonly Dictionary<ushort, Action<NetworkConnectionToClient, NetworkReader>> handlers =
            new Dictionary<ushort, Action<NetworkConnectionToClient, NetworkReader>>();
        // What clients sent, for the next frame; a null packet is a disconnect.
        static readonly Queue<(NetworkConnectionToClient conn, byte[] packet)> incoming = new Queue<(NetworkConnectionToClient, byte[])>();
        static uint nextNetworkId = 1;

        public static bool active { get; private set; }
        public static readonly Dictionary<int, NetworkConnectionToClient> connections = new Dictionary<int, NetworkConnectionToClient>();
        public static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();

        public static void Listen()
        {
            active = true;
            RegisterHandler<ReadyMessage>(OnReadyMessage);
            RegisterHandler<AddPlayerMessage>(OnAddPlayerMessage);
        }

        public static void RegisterHandler<T>(Action<NetworkConnection, T> handler, bool requireAuthentication = true)
            where T : struct, NetworkMessage
        {
            handlers[NetworkMessages.GetId<T>()] = (conn, reader) => handler(conn, reader.Read<T>());
        }

        public static void Spawn(GameObject obj, NetworkConnection ownerConnection = null)
        {
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            identity.netId = nextNetworkId++;
            identity.isServer = true;
            spawned[identity.netId] = identity;
            if (ownerConnection != null)
            {
                identity.connectionToClient = ownerConnection as NetworkConnectionToClient;
                ownerConnection.clientOwnedObjects.Add(identity);
            }
            if (NetworkClient.peer != null && NetworkClient.peer.isReady)
            {
                SpawnForLocalClient(identity);
            }
        }

        /// <summary>Spawns the player object of a connection; its owner is the client of this process, whose local player it is.</summary>
        public static void AddPlayerForConnection(NetworkConnection conn, GameObject player)
        {
            conn.identity = player.GetComponent<NetworkIdentity>();
            SetClientReady(conn);
            Spawn(player, conn);
        }

        /// <summary>Marks the connection ready; the client of this process then sees every spawned object.</summary>
        public static void SetClientReady(NetworkConnection conn)
        {
            conn.isReady = true;
            if (conn == NetworkClient.peer)
            {
                foreach (NetworkIdentity identity in new List<NetworkIdentity>(spawned.Values))
                {
                    SpawnForLocalClient(identity);
                }
            }
        }

        public static void Destroy(GameObject obj)
        {
            NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
            if (identity != null)
            {
                spawned.Remove(identity.netId);
                NetworkClient.spawned.Remove(identity.netId);
            }
            UnityEngine.Object.Destroy(obj);
        }

        public static void DestroyPlayerForConnection(NetworkConnection conn)
        {
            foreach (NetworkIdentity owned in new List<NetworkIdentity>(conn.clientOwnedObjects))
            {
                if (owned != null)
                {
                    Destroy(owned.gameObject);
                }
            }
            conn.clientOwnedObjects.Clear();
            conn.identity = null;
        }

        /// <summary>Stops the server: its client is disconnected, its objects destroyed, its handlers dropped.</summary>
        public static void Shutdown()
        {
            if (NetworkClient.isConnected || NetworkClient.isConnecting)
            {
                NetworkClient.Disconnect();
            }
            foreach (NetworkIdentity identity in spawned.Values)
            {
                if (identity != null)
                {
                    UnityEngine.Object.Destroy(identity.gameObject);
                }
            }
            ResetStatics();
        }

        internal static void ResetStatics()
        {
            active = false;
            connections.Clear();
            spawned.Clear();
            handlers.Clear();
            incoming.Clear();
        }

        internal static void Send(NetworkConnectionToClient from, byte[] packet)
        {
            incoming.Enqueue((from, packet));
        }

        /// <summary>A client of this process connects; false when no server runs.</summary>
        internal static bool Connect(NetworkConnectionToClient conn)
        {
            if (!active || connections.ContainsKey(conn.connectionId))
            {
                return false;
            }
            connections[conn.connectionId] = conn;
            NetworkManager.singleton.OnServerConnect(conn);
            return true;
        }

        // Delivers what was sent before this frame; what the handlers send goes out next frame.
        internal static void NetworkEarlyUpdate()
        {
            for (int n = incoming.Count; n > 0 && incoming.Count > 0; n--)
            {
                (NetworkConnectionToClient conn, byte[] packet) = incoming.Dequeue();
                if (!connections.TryGetValue(conn.connectionId, out NetworkConnectionToClient known) || known != conn)
                {
                    continue;
                }
                if (packet == null)
                {
                    OnDisconnected(conn);
                    continue;
                }
                NetworkReader reader = new NetworkReader(packet);
                ushort id = reader.ReadUShort();
                if (!handlers.TryGetValue(id, out Action<NetworkConnectionToClient, NetworkReader> handler))
                {
                    Debug.LogWarning($"Unknown message id: {id} for connection: {conn}. This can happen if no handler was registered for this message.");
                    continue;
                }
                try
                {
                    handler(conn, reader);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void OnDisconnected(NetworkConnectionToClient conn)
        {
            connections.Remove(conn.connectionId);
            conn.isReady = false;
            NetworkManager.singleton.OnServerDisconnect(conn);
        }

        static void OnReadyMessage(NetworkConnection conn, ReadyMessage message)
        {
            NetworkManager.singleton.OnServerReady(conn);
        }

        static void OnAddPlayerMessage(NetworkConnection conn, AddPlayerMessage message)
        {
            NetworkManager.singleton.OnServerAddPlayer(conn);
        }

        // The client of this process sees a spawned object; for its own player, OnStartLocalPlayer runs.
        static void SpawnForLocalClient(NetworkIdentity identity)
        {
            if (identity == null || identity.isClient)
            {
                return;
            }
            identity.isClient = true;
            NetworkClient.spawned[identity.netId] = identity;
            if (identity.connectionToClient == null || identity.connectionToClient != NetworkClient.peer)
            {
                return;
            }
            identity.isLocalPlayer = true;
            NetworkClient.connection.identity = identity;
            // As in Mirror, an exception in one component's callback is logged and the others still run.
            foreach (NetworkBehaviour behaviour in identity.NetworkBehaviours)
            {
                try
                {
                    behaviour.OnStartLocalPlayer();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public static class NetworkClient
    {
        // The server's end of this client's connection.
        internal static NetworkConnectionToClient peer;

        public static bool isConnected { get; private set; }
        public static bool isConnecting { get; private set; }
        public static bool active { get { return isConnecting || isConnected; } }
        public static bool ready { get; private set; }
        public static NetworkConnection connection { get; private set; }
        public static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();

        /// <summary>Connects to the server of this process at the next frame (the address is not used).</summary>
        public static void Connect(string address)
        {
            isConnecting = true;
        }

        public static void Send<T>(T message) where T : struct, NetworkMessage
        {
            if (!isConnected)
            {
                Debug.LogError("NetworkClient Send when not connected to a server");
                return;
            }
            NetworkServer.Send(peer, NetworkMessages.Pack(message));
        }

        public static void Ready()
        {
            ready = true;
            connection.isReady = true;
            Send(new ReadyMessage());
        }

        public static void AddPlayer()
        {
            Send(new AddPlayerMessage());
        }

        /// <summary>Disconnects now; the server notices at the next frame.</summary>
        public static void Disconnect()
        {
            if (isConnected)
            {
                NetworkServer.Send(peer, null);
            }
            foreach (NetworkIdentity identity in spawned.Values)
            {
                if (identity != null)
                {
                    identity.isClient = false;
                    identity.isLocalPlayer = false;
                }
            }
            ResetStatics();
            NetworkManager.singleton.OnClientDisconnect();
        }

        internal static void ResetStatics()
        {
            isConnected = false;
            isConnecting = false;
            ready = false;
            connection = null;
            peer = null;
            spawned.Clear();
        }

        // A pending connect succeeds when this process runs a server, else fails.
        internal static void NetworkEarlyUpdate()
        {
            if (!isConnecting)
            {
                return;
            }
            isConnecting = false;
            NetworkConnectionToClient conn = new NetworkConnectionToClient(0);
            if (!NetworkServer.Connect(conn))
            {
                Debug.Log("NetworkClient: no server to connect to in this process.");
                NetworkManager.singleton.OnClientDisconnect();
                return;
            }
            peer = conn;
            connection = new NetworkConnectionToServer();
            isConnected = true;
            NetworkManager.singleton.OnClientConnect();
        }
    }
}
