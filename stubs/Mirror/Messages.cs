// Stand-in for the Mirror networking library's messages and attributes: NetworkMessage, the built-in message
// structs that GeneratedNetworkCode reads and writes, and the SyncVar/Command/TargetRpc/ClientRpc markers.
// Not the real library. With no weaver, a [Command] or [TargetRpc] call runs on the one shared object, as in
// Mirror's host mode, and a [SyncVar] is a plain field that server and client share.
using System;
using UnityEngine;

namespace Mirror
{
    public interface NetworkMessage { }

    public struct ReadyMessage : NetworkMessage { }

    public struct NotReadyMessage : NetworkMessage { }

    public struct AddPlayerMessage : NetworkMessage { }

    public enum SceneOperation : byte
    {
        Normal
    }

    public struct SceneMessage : NetworkMessage
    {
        public string sceneName;
        public SceneOperation sceneOperation;
        public bool customHandling;
    }

    public struct CommandMessage : NetworkMessage
    {
        public uint netId;
        public byte componentIndex;
        public int functionHash;
        public ArraySegment<byte> payload;
    }

    public struct RpcMessage : NetworkMessage
    {
        public uint netId;
        public byte componentIndex;
        public int functionHash;
        public ArraySegment<byte> payload;
    }

    public struct SpawnMessage : NetworkMessage
    {
        public uint netId;
        public bool isLocalPlayer;
        public bool isOwner;
        public ulong sceneId;
        public Guid assetId;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public ArraySegment<byte> payload;
    }

    public struct ChangeOwnerMessage : NetworkMessage
    {
        public uint netId;
        public bool isOwner;
        public bool isLocalPlayer;
    }

    public struct ObjectSpawnStartedMessage : NetworkMessage { }

    public struct ObjectSpawnFinishedMessage : NetworkMessage { }

    public struct ObjectDestroyMessage : NetworkMessage
    {
        public uint netId;
    }

    public struct ObjectHideMessage : NetworkMessage
    {
        public uint netId;
    }

    public struct EntityStateMessage : NetworkMessage
    {
        public uint netId;
        public ArraySegment<byte> payload;
    }

    public struct NetworkPingMessage : NetworkMessage
    {
        public double clientTime;
    }

    public struct NetworkPongMessage : NetworkMessage
    {
        public double clientTime;
        public double serverTime;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class TargetRpcAttribute : Attribute { }
}
