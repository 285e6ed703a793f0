// Stand-in for the Mirror networking library's NetworkIdentity, NetworkBehaviour and SyncList<T>.
// Not the real library: server and client live in one process (Mirror's host mode), so a spawned object is
// one shared object; NetworkServer sets its flags and calls its OnStart* callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    public sealed class NetworkIdentity : MonoBehaviour
    {
        public uint netId { get; internal set; }
        public bool isServer { get; internal set; }
        public bool isClient { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
        public NetworkConnectionToClient connectionToClient { get; internal set; }

        public NetworkBehaviour[] NetworkBehaviours { get { return GetComponents<NetworkBehaviour>(); } }

        // A destroyed object is no longer spawned, on either side.
        void OnDestroy()
        {
            if (netId == 0)
            {
                return;
            }
            if (NetworkServer.spawned.TryGetValue(netId, out NetworkIdentity s) && ReferenceEquals(s, this))
            {
                NetworkServer.spawned.Remove(netId);
            }
            if (NetworkClient.spawned.TryGetValue(netId, out NetworkIdentity c) && ReferenceEquals(c, this))
            {
                NetworkClient.spawned.Remove(netId);
            }
            if (connectionToClient != null)
            {
                connectionToClient.clientOwnedObjects.Remove(this);
            }
        }
    }

    [RequireComponent(typeof(NetworkIdentity))]
    public abstract class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>A SyncVar that references a NetworkBehaviour, as it travels: the object's netId and the component's index.</summary>
        public struct NetworkBehaviourSyncVar
        {
            public uint netId;
            public int componentIndex;

            public NetworkBehaviourSyncVar(uint netId, int componentIndex)
            {
                this.netId = netId;
                this.componentIndex = componentIndex;
            }
        }

        NetworkIdentity identity;

        public NetworkIdentity netIdentity
        {
            get
            {
                if (identity == null)
                {
                    identity = GetComponent<NetworkIdentity>();
                }
                return identity;
            }
        }

        public bool isServer { get { return netIdentity != null && netIdentity.isServer; } }
        public bool isLocalPlayer { get { return netIdentity != null && netIdentity.isLocalPlayer; } }
        public uint netId { get { return netIdentity != null ? netIdentity.netId : 0u; } }

        /// <summary>This component's place among its object's NetworkBehaviours.</summary>
        public int ComponentIndex { get { return Array.IndexOf(netIdentity.NetworkBehaviours, this); } }

        public virtual void OnStartLocalPlayer() { }
    }

    /// <summary>A list that Mirror would keep equal on server and clients; here both share it.</summary>
    public class SyncList<T> : IEnumerable<T>
    {
        readonly List<T> objects = new List<T>();

        public int Count { get { return objects.Count; } }

        public T this[int index]
        {
            get { return objects[index]; }
            set { objects[index] = value; }
        }

        public void Add(T item) { objects.Add(item); }
        public void Clear() { objects.Clear(); }
        public IEnumerator<T> GetEnumerator() { return objects.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
