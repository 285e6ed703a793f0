/*
 * Converts each network message, and several custom data types, to bytes and back. Each message
 * has a read method and a write method that handle its fields one after another in a fixed order;
 * the read side builds the struct with an object initializer. InitReadWriters stores these methods
 * in the static Writer<T>.write and Reader<T>.read slots, along with the library's primitive and
 * Unity-type serializers and the functions in ExtensionMethods.CustomReadWriteFunctions. Code that
 * reaches a type through those slots needs InitReadWriters to have run first. A reader and its
 * writer must agree on field order, type and count, or everything after the first mismatch is
 * misread.
 */
using System;
using UnityEngine;
using Mirror;
namespace Mirror
{
    /// <summary>
    /// The class holds no fields. The only state it changes is the set of static
    /// Writer&lt;T&gt;.write and Reader&lt;T&gt;.read delegates that InitReadWriters assigns, so
    /// callers elsewhere reach these methods through those slots rather than by name.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public static class GeneratedNetworkCode
    {
        /// <summary>
        /// ReadyMessage carries no fields, so this reader consumes no bytes and leaves the reader's
        /// position where it was. It returns a default-initialized struct; the empty initializer
        /// sets nothing.
        /// </summary>
        public static ReadyMessage _ReadReadyMessage(global::Mirror.NetworkReader reader)
        {
            return new  ReadyMessage
            {
            };
        }
        /// <summary>
        /// This writes nothing, which matches the reader consuming nothing. If a field is ever
        /// added to ReadyMessage, this method and _ReadReadyMessage must both gain it in the same
        /// position, or the receiver will start misreading the bytes that follow.
        /// </summary>
        public static void _WriteReadyMessage(global::Mirror.NetworkWriter writer, ReadyMessage value)
        {
        }
        /// <summary>
        /// Like ReadyMessage, NotReadyMessage has no serialized content. Reading it takes zero
        /// bytes and produces a default struct, so the message is conveyed by its arrival alone.
        /// </summary>
        public static NotReadyMessage _ReadNotReadyMessage(global::Mirror.NetworkReader reader)
        {
            return new  NotReadyMessage
            {
            };
        }
        /// <summary>
        /// This is the empty counterpart of _ReadNotReadyMessage. Nothing is written, which keeps
        /// the zero-byte layout on both sides in step.
        /// </summary>
        public static void _WriteNotReadyMessage(global::Mirror.NetworkWriter writer, NotReadyMessage value)
        {
        }
        /// <summary>
        /// AddPlayerMessage has no fields to read, so this reader returns a default struct and does
        /// not advance the reader.
        /// </summary>
        public static AddPlayerMessage _ReadAddPlayerMessage(global::Mirror.NetworkReader reader)
        {
            return new  AddPlayerMessage
            {
            };
        }
        /// <summary>
        /// Nothing is written for AddPlayerMessage. Any data a receiver needs when handling it has
        /// to come from somewhere other than these bytes, because this method puts no payload on
        /// the wire.
        /// </summary>
        public static void _WriteAddPlayerMessage(global::Mirror.NetworkWriter writer, AddPlayerMessage value)
        {
        }
        /// <summary>
        /// The reader consumes three values in a fixed sequence: a string for sceneName, then one
        /// byte decoded as the SceneOperation, then a bool for customHandling. Object-initializer
        /// expressions run in source order, so the order written here is the order bytes are taken
        /// from the reader.
        /// </summary>
        public static SceneMessage _ReadSceneMessage(global::Mirror.NetworkReader reader)
        {
            return new  SceneMessage
            {
                sceneName = global::Mirror.NetworkReaderExtensions.ReadString(reader),
                sceneOperation = _ReadSceneOperation(reader),
                customHandling = global::Mirror.NetworkReaderExtensions.ReadBool(reader)
            };
        }
        /// <summary>
        /// This decodes the enum from a single byte. Any byte from 0 to 255 converts to the enum
        /// type, including values with no named member, so the result is whatever numeric value the
        /// sender wrote.
        /// </summary>
        public static SceneOperation _ReadSceneOperation(global::Mirror.NetworkReader reader)
        {
            return (SceneOperation)global::Mirror.NetworkReaderExtensions.ReadByte(reader);
        }
        /// <summary>
        /// The fields are written in the same order that _ReadSceneMessage reads them: name,
        /// operation byte, flag. For example, if the operation were written before the name, the
        /// receiver would try to read a string starting at the operation byte.
        /// </summary>
        public static void _WriteSceneMessage(global::Mirror.NetworkWriter writer, SceneMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteString(writer, value.sceneName);
            _WriteSceneOperation(writer, value.sceneOperation);
            global::Mirror.NetworkWriterExtensions.WriteBool(writer, value.customHandling);

        }
        /// <summary>
        /// The enum goes on the wire as one byte through an explicit cast, matching the single
        /// ReadByte in _ReadSceneOperation. This method is also registered on its own, so a
        /// SceneOperation can be serialized outside a SceneMessage.
        /// </summary>
        public static void _WriteSceneOperation(global::Mirror.NetworkWriter writer, SceneOperation value)
        {
            global::Mirror.NetworkWriterExtensions.WriteByte(writer, (byte)value);

        }
        /// <summary>
        /// The layout is a uint netId, a byte componentIndex, an int functionHash, and then payload
        /// as a size-prefixed byte segment. The payload comes last so its length prefix tells the
        /// reader how many bytes it spans. The componentIndex is a byte, so only values 0 to 255
        /// can be sent.
        /// </summary>
        public static CommandMessage _ReadCommandMessage(global::Mirror.NetworkReader reader)
        {
            return new  CommandMessage
            {
                netId = global::Mirror.NetworkReaderExtensions.ReadUInt(reader),
                componentIndex = global::Mirror.NetworkReaderExtensions.ReadByte(reader),
                functionHash = global::Mirror.NetworkReaderExtensions.ReadInt(reader),
                payload = global::Mirror.NetworkReaderExtensions.ReadBytesAndSizeSegment(reader)
            };
        }
        /// <summary>
        /// The field order mirrors _ReadCommandMessage exactly. WriteBytesAndSizeSegment writes the
        /// segment's length ahead of its bytes, and that prefix is what lets the reader take the
        /// right number of bytes back off.
        /// </summary>
        public static void _WriteCommandMessage(global::Mirror.NetworkWriter writer, CommandMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteUInt(writer, value.netId);
            global::Mirror.NetworkWriterExtensions.WriteByte(writer, value.componentIndex);
            global::Mirror.NetworkWriterExtensions.WriteInt(writer, value.functionHash);
            global::Mirror.NetworkWriterExtensions.WriteBytesAndSizeSegment(writer, value.payload);

        }
        /// <summary>
        /// RpcMessage uses the same four-field layout as CommandMessage (netId, componentIndex,
        /// functionHash, payload). Nothing in these read and write methods tells the two apart, so
        /// the bytes alone don't show which struct produced them.
        /// </summary>
        public static RpcMessage _ReadRpcMessage(global::Mirror.NetworkReader reader)
        {
            return new  RpcMessage
            {
                netId = global::Mirror.NetworkReaderExtensions.ReadUInt(reader),
                componentIndex = global::Mirror.NetworkReaderExtensions.ReadByte(reader),
                functionHash = global::Mirror.NetworkReaderExtensions.ReadInt(reader),
                payload = global::Mirror.NetworkReaderExtensions.ReadBytesAndSizeSegment(reader)
            };
        }
        /// <summary>
        /// This writes in the same order as _ReadRpcMessage. Keep it identical to the reader
        /// whenever either one changes, because the two are paired only by convention.
        /// </summary>
        public static void _WriteRpcMessage(global::Mirror.NetworkWriter writer, RpcMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteUInt(writer, value.netId);
            global::Mirror.NetworkWriterExtensions.WriteByte(writer, value.componentIndex);
            global::Mirror.NetworkWriterExtensions.WriteInt(writer, value.functionHash);
            global::Mirror.NetworkWriterExtensions.WriteBytesAndSizeSegment(writer, value.payload);

        }
        /// <summary>
        /// Nine fields are read in order: netId, isLocalPlayer, isOwner, sceneId as a ulong,
        /// assetId as a Guid, position, rotation, scale, and a size-prefixed payload last. In this
        /// message isLocalPlayer comes before isOwner, the reverse of ChangeOwnerMessage. Each pair
        /// must stay consistent within itself, not with each other.
        /// </summary>
        public static SpawnMessage _ReadSpawnMessage(global::Mirror.NetworkReader reader)
        {
            return new  SpawnMessage
            {
                netId = global::Mirror.NetworkReaderExtensions.ReadUInt(reader),
                isLocalPlayer = global::Mirror.NetworkReaderExtensions.ReadBool(reader),
                isOwner = global::Mirror.NetworkReaderExtensions.ReadBool(reader),
                sceneId = global::Mirror.NetworkReaderExtensions.ReadULong(reader),
                assetId = global::Mirror.NetworkReaderExtensions.ReadGuid(reader),
                position = global::Mirror.NetworkReaderExtensions.ReadVector3(reader),
                rotation = global::Mirror.NetworkReaderExtensions.ReadQuaternion(reader),
                scale = global::Mirror.NetworkReaderExtensions.ReadVector3(reader),
                payload = global::Mirror.NetworkReaderExtensions.ReadBytesAndSizeSegment(reader)
            };
        }
        /// <summary>
        /// This mirrors _ReadSpawnMessage field for field. The two bools are adjacent and the same
        /// type, so swapping their order here without changing the reader would raise no error but
        /// would silently swap their meanings on the receiver.
        /// </summary>
        public static void _WriteSpawnMessage(global::Mirror.NetworkWriter writer, SpawnMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteUInt(writer, value.netId);
            global::Mirror.NetworkWriterExtensions.WriteBool(writer, value.isLocalPlayer);
            global::Mirror.NetworkWriterExtensions.WriteBool(writer, value.isOwner);
            global::Mirror.NetworkWriterExtensions.WriteULong(writer, value.sceneId);
            global::Mirror.NetworkWriterExtensions.WriteGuid(writer, value.assetId);
            global::Mirror.NetworkWriterExtensions.WriteVector3(writer, value.position);
            global::Mirror.NetworkWriterExtensions.WriteQuaternion(writer, value.rotation);
            global::Mirror.NetworkWriterExtensions.WriteVector3(writer, value.scale);
            global::Mirror.NetworkWriterExtensions.WriteBytesAndSizeSegment(writer, value.payload);

        }
        /// <summary>
        /// The order here is netId, isOwner, isLocalPlayer, which differs from the bool order in
        /// SpawnMessage. Only this reader and _WriteChangeOwnerMessage need to agree with each
        /// other.
        /// </summary>
        public static ChangeOwnerMessage _ReadChangeOwnerMessage(global::Mirror.NetworkReader reader)
        {
            return new  ChangeOwnerMessage
            {
                netId = global::Mirror.NetworkReaderExtensions.ReadUInt(reader),
                isOwner = global::Mirror.NetworkReaderExtensions.ReadBool(reader),
                isLocalPlayer = global::Mirror.NetworkReaderExtensions.ReadBool(reader)
            };
        }
        /// <summary>
        /// The writes follow the reader's order: netId, then isOwner, then isLocalPlayer. Swapping
        /// the two bool writes would go undetected at runtime but would invert the meaning of both
        /// flags for the receiver.
        /// </summary>
        public static void _WriteChangeOwnerMessage(global::Mirror.NetworkWriter writer, ChangeOwnerMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteUInt(writer, value.netId);
            global::Mirror.NetworkWriterExtensions.WriteBool(writer, value.isOwner);
            global::Mirror.NetworkWriterExtensions.WriteBool(writer, value.isLocalPlayer);

        }
        /// <summary>
        /// ObjectSpawnStartedMessage has no fields, so this consumes nothing and returns a default
        /// struct.
        /// </summary>
        public static ObjectSpawnStartedMessage _ReadObjectSpawnStartedMessage(global::Mirror.NetworkReader reader)
        {
            return new  ObjectSpawnStartedMessage
            {
            };
        }
        /// <summary>
        /// Nothing is written for ObjectSpawnStartedMessage. Only the message's arrival carries
        /// meaning.
        /// </summary>
        public static void _WriteObjectSpawnStartedMessage(global::Mirror.NetworkWriter writer, ObjectSpawnStartedMessage value)
        {
        }
        /// <summary>
        /// ObjectSpawnFinishedMessage is also field-less, so the reader takes zero bytes.
        /// </summary>
        public static ObjectSpawnFinishedMessage _ReadObjectSpawnFinishedMessage(global::Mirror.NetworkReader reader)
        {
            return new  ObjectSpawnFinishedMessage
            {
            };
        }
        /// <summary>
        /// This is the empty writer matching _ReadObjectSpawnFinishedMessage.
        /// </summary>
        public static void _WriteObjectSpawnFinishedMessage(global::Mirror.NetworkWriter writer, ObjectSpawnFinishedMessage value)
        {
        }
        /// <summary>
        /// The only content is the netId, read as a uint.
        /// </summary>
        public static ObjectDestroyMessage _ReadObjectDestroyMessage(global::Mirror.NetworkReader reader)
        {
            return new  ObjectDestroyMessage
            {
                netId = global::Mirror.NetworkReaderExtensions.ReadUInt(reader)
            };
        }
        /// <summary>
        /// This writes only the netId, matching the single ReadUInt on the read side.
        /// </summary>
        public static void _WriteObjectDestroyMessage(global::Mirror.NetworkWriter writer, ObjectDestroyMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteUInt(writer, value.netId);

        }
        /// <summary>
        /// ObjectHideMessage has the same layout as ObjectDestroyMessage, a lone uint netId, so the
        /// two are byte-for-byte indistinguishable without outside context.
        /// </summary>
        public static ObjectHideMessage _ReadObjectHideMessage(global::Mirror.NetworkReader reader)
        {
            return new  ObjectHideMessage
            {
                netId = global::Mirror.NetworkReaderExtensions.ReadUInt(reader)
            };
        }
        /// <summary>
        /// This writes the netId alone, paired with _ReadObjectHideMessage.
        /// </summary>
        public static void _WriteObjectHideMessage(global::Mirror.NetworkWriter writer, ObjectHideMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteUInt(writer, value.netId);

        }
        /// <summary>
        /// The layout is a uint netId followed by a size-prefixed byte segment. The segment's
        /// length prefix tells the reader how far the payload extends, so any bytes after it can
        /// still be read correctly.
        /// </summary>
        public static EntityStateMessage _ReadEntityStateMessage(global::Mirror.NetworkReader reader)
        {
            return new  EntityStateMessage
            {
                netId = global::Mirror.NetworkReaderExtensions.ReadUInt(reader),
                payload = global::Mirror.NetworkReaderExtensions.ReadBytesAndSizeSegment(reader)
            };
        }
        /// <summary>
        /// This writes netId and then the payload with its length prefix, in the same order the
        /// reader expects.
        /// </summary>
        public static void _WriteEntityStateMessage(global::Mirror.NetworkWriter writer, EntityStateMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteUInt(writer, value.netId);
            global::Mirror.NetworkWriterExtensions.WriteBytesAndSizeSegment(writer, value.payload);

        }
        /// <summary>
        /// This reads one double, clientTime, so the ping carries only the sender's timestamp.
        /// </summary>
        public static NetworkPingMessage _ReadNetworkPingMessage(global::Mirror.NetworkReader reader)
        {
            return new  NetworkPingMessage
            {
                clientTime = global::Mirror.NetworkReaderExtensions.ReadDouble(reader)
            };
        }
        /// <summary>
        /// This writes the single clientTime double that _ReadNetworkPingMessage reads back.
        /// </summary>
        public static void _WriteNetworkPingMessage(global::Mirror.NetworkWriter writer, NetworkPingMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteDouble(writer, value.clientTime);

        }
        /// <summary>
        /// Two doubles are read in order: clientTime, then serverTime. Both fields have the same
        /// type, so a mismatch in order between this method and its writer would raise no error and
        /// would only swap the two times.
        /// </summary>
        public static NetworkPongMessage _ReadNetworkPongMessage(global::Mirror.NetworkReader reader)
        {
            return new  NetworkPongMessage
            {
                clientTime = global::Mirror.NetworkReaderExtensions.ReadDouble(reader),
                serverTime = global::Mirror.NetworkReaderExtensions.ReadDouble(reader)
            };
        }
        /// <summary>
        /// This writes clientTime before serverTime to match the reader. Keeping the same order on
        /// both sides is the only thing that keeps the two timestamps from being exchanged.
        /// </summary>
        public static void _WriteNetworkPongMessage(global::Mirror.NetworkWriter writer, NetworkPongMessage value)
        {
            global::Mirror.NetworkWriterExtensions.WriteDouble(writer, value.clientTime);
            global::Mirror.NetworkWriterExtensions.WriteDouble(writer, value.serverTime);

        }
        /// <summary>
        /// The single User field is delegated to
        /// ExtensionMethods.CustomReadWriteFunctions.ReadUser, so how many bytes this message
        /// occupies is decided entirely by that function and its writer.
        /// </summary>
        public static global::Messager.UserLoginMessage _ReadUserLoginMessage(global::Mirror.NetworkReader reader)
        {
            return new Messager.UserLoginMessage
            {
                user = ExtensionMethods.CustomReadWriteFunctions.ReadUser(reader)
            };
        }
        /// <summary>
        /// This delegates to CustomReadWriteFunctions.WriteUser, which must produce exactly what
        /// ReadUser consumes.
        /// </summary>
        public static void _WriteUserLoginMessage(global::Mirror.NetworkWriter writer, global::Messager.UserLoginMessage value)
        {
            ExtensionMethods.CustomReadWriteFunctions.WriteUser(writer, value.user);

        }
        /// <summary>
        /// The qResponse field is read by the custom ReadQuestionResponse, the same function
        /// registered for QuestionResponse in InitReadWriters.
        /// </summary>
        public static global::Messager.RankingMessage _ReadRankingMessage(global::Mirror.NetworkReader reader)
        {
            return new Messager.RankingMessage
            {
                qResponse = ExtensionMethods.CustomReadWriteFunctions.ReadQuestionResponse(reader)
            };
        }
        /// <summary>
        /// This writes qResponse through the custom WriteQuestionResponse, which pairs with the
        /// reader used in _ReadRankingMessage.
        /// </summary>
        public static void _WriteRankingMessage(global::Mirror.NetworkWriter writer, global::Messager.RankingMessage value)
        {
            ExtensionMethods.CustomReadWriteFunctions.WriteQuestionResponse(writer, value.qResponse);

        }
        /// <summary>
        /// Three values are read in order: the float list through _ReadListFloat, then a User
        /// through the custom ReadUser, then an int round. The list is read first, so a mistake in
        /// how the list's length is encoded would shift both the User and the round that follow it.
        /// </summary>
        public static global::Messager.ConfidenceMessage _ReadConfidenceMessage(global::Mirror.NetworkReader reader)
        {
            return new Messager.ConfidenceMessage
            {
                confidence = _ReadListFloat(reader),
                user = ExtensionMethods.CustomReadWriteFunctions.ReadUser(reader),
                round = global::Mirror.NetworkReaderExtensions.ReadInt(reader)
            };
        }
        /// <summary>
        /// This wraps the library's generic ReadList&lt;float&gt; so that List&lt;float&gt; has a
        /// named method that InitReadWriters can place in Reader&lt;List&lt;float&gt;&gt;.read.
        /// </summary>
        public static System.Collections.Generic.List<float> _ReadListFloat(global::Mirror.NetworkReader reader)
        {
            return Mirror.NetworkReaderExtensions.ReadList<float>(reader);
        }
        /// <summary>
        /// The write order is list, User, round, the same sequence _ReadConfidenceMessage reads.
        /// The User is written by the custom WriteUser, so changes there also change this message's
        /// layout.
        /// </summary>
        public static void _WriteConfidenceMessage(global::Mirror.NetworkWriter writer, global::Messager.ConfidenceMessage value)
        {
            _WriteListFloat(writer, value.confidence);
            ExtensionMethods.CustomReadWriteFunctions.WriteUser(writer, value.user);
            global::Mirror.NetworkWriterExtensions.WriteInt(writer, value.round);

        }
        /// <summary>
        /// This wraps the generic WriteList&lt;float&gt; for registration in
        /// Writer&lt;List&lt;float&gt;&gt;.write, and it pairs with _ReadListFloat.
        /// </summary>
        public static void _WriteListFloat(global::Mirror.NetworkWriter writer, System.Collections.Generic.List<float> value)
        {
            Mirror.NetworkWriterExtensions.WriteList<float>(writer, value);
        }
        /// <summary>
        /// This wraps ReadArray&lt;float&gt; so that float[] has its own registered reader. No
        /// message in this class reads a float array directly.
        /// </summary>
        public static float[] _ReadArrayFloat(global::Mirror.NetworkReader reader)
        {
            return Mirror.NetworkReaderExtensions.ReadArray<float>(reader);
        }
        /// <summary>
        /// This is the write-side wrapper for float[], paired with _ReadArrayFloat and registered
        /// in Writer&lt;float[]&gt;.write.
        /// </summary>
        public static void _WriteArrayFloat(global::Mirror.NetworkWriter writer, float[] value)
        {
            Mirror.NetworkWriterExtensions.WriteArray<float>(writer, value);
        }
        /// <summary>
        /// RuntimeInitializeLoadType.BeforeSceneLoad makes Unity call this at startup before the
        /// first scene is loaded. The delegate slots are therefore populated before scene objects'
        /// Awake and Start run and try to send or receive anything.
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void InitReadWriters()
        {
            // Each assignment fills one static slot per type, and a later assignment to the same
            // slot replaces the earlier one. The order of these lines doesn't matter, but every
            // type that gets serialized needs its slot set before first use.
            global::Mirror.Writer<byte>.write = global::Mirror.NetworkWriterExtensions.WriteByte;
            // Nullable types get separate slots from their non-nullable forms, because byte and
            // byte? are distinct generic arguments. Registering one does not cover the other.
            global::Mirror.Writer<byte?>.write = global::Mirror.NetworkWriterExtensions.WriteByteNullable;
            global::Mirror.Writer<sbyte>.write = global::Mirror.NetworkWriterExtensions.WriteSByte;
            global::Mirror.Writer<sbyte?>.write = global::Mirror.NetworkWriterExtensions.WriteSByteNullable;
            global::Mirror.Writer<char>.write = global::Mirror.NetworkWriterExtensions.WriteChar;
            global::Mirror.Writer<char?>.write = global::Mirror.NetworkWriterExtensions.WriteCharNullable;
            global::Mirror.Writer<bool>.write = global::Mirror.NetworkWriterExtensions.WriteBool;
            global::Mirror.Writer<bool?>.write = global::Mirror.NetworkWriterExtensions.WriteBoolNullable;
            global::Mirror.Writer<short>.write = global::Mirror.NetworkWriterExtensions.WriteShort;
            global::Mirror.Writer<short?>.write = global::Mirror.NetworkWriterExtensions.WriteShortNullable;
            global::Mirror.Writer<ushort>.write = global::Mirror.NetworkWriterExtensions.WriteUShort;
            global::Mirror.Writer<ushort?>.write = global::Mirror.NetworkWriterExtensions.WriteUShortNullable;
            global::Mirror.Writer<int>.write = global::Mirror.NetworkWriterExtensions.WriteInt;
            global::Mirror.Writer<int?>.write = global::Mirror.NetworkWriterExtensions.WriteIntNullable;
            global::Mirror.Writer<uint>.write = global::Mirror.NetworkWriterExtensions.WriteUInt;
            global::Mirror.Writer<uint?>.write = global::Mirror.NetworkWriterExtensions.WriteUIntNullable;
            global::Mirror.Writer<long>.write = global::Mirror.NetworkWriterExtensions.WriteLong;
            global::Mirror.Writer<long?>.write = global::Mirror.NetworkWriterExtensions.WriteLongNullable;
            global::Mirror.Writer<ulong>.write = global::Mirror.NetworkWriterExtensions.WriteULong;
            global::Mirror.Writer<ulong?>.write = global::Mirror.NetworkWriterExtensions.WriteULongNullable;
            global::Mirror.Writer<float>.write = global::Mirror.NetworkWriterExtensions.WriteFloat;
            global::Mirror.Writer<float?>.write = global::Mirror.NetworkWriterExtensions.WriteFloatNullable;
            global::Mirror.Writer<double>.write = global::Mirror.NetworkWriterExtensions.WriteDouble;
            global::Mirror.Writer<double?>.write = global::Mirror.NetworkWriterExtensions.WriteDoubleNullable;
            global::Mirror.Writer<decimal>.write = global::Mirror.NetworkWriterExtensions.WriteDecimal;
            global::Mirror.Writer<decimal?>.write = global::Mirror.NetworkWriterExtensions.WriteDecimalNullable;
            // Strings, byte arrays and byte segments are registered next to the numeric types. The
            // segment writer is the one the message writers above call directly for their payload
            // fields.
            global::Mirror.Writer<string>.write = global::Mirror.NetworkWriterExtensions.WriteString;
            global::Mirror.Writer<System.ArraySegment<byte>>.write = global::Mirror.NetworkWriterExtensions.WriteBytesAndSizeSegment;
            global::Mirror.Writer<byte[]>.write = global::Mirror.NetworkWriterExtensions.WriteBytesAndSize;
            // This block registers Unity value types, each paired with its nullable form,
            // continuing the same pattern used for the primitives.
            global::Mirror.Writer<UnityEngine.Vector2>.write = global::Mirror.NetworkWriterExtensions.WriteVector2;
            global::Mirror.Writer<UnityEngine.Vector2?>.write = global::Mirror.NetworkWriterExtensions.WriteVector2Nullable;
            global::Mirror.Writer<UnityEngine.Vector3>.write = global::Mirror.NetworkWriterExtensions.WriteVector3;
            global::Mirror.Writer<UnityEngine.Vector3?>.write = global::Mirror.NetworkWriterExtensions.WriteVector3Nullable;
            global::Mirror.Writer<UnityEngine.Vector4>.write = global::Mirror.NetworkWriterExtensions.WriteVector4;
            global::Mirror.Writer<UnityEngine.Vector4?>.write = global::Mirror.NetworkWriterExtensions.WriteVector4Nullable;
            global::Mirror.Writer<UnityEngine.Vector2Int>.write = global::Mirror.NetworkWriterExtensions.WriteVector2Int;
            global::Mirror.Writer<UnityEngine.Vector2Int?>.write = global::Mirror.NetworkWriterExtensions.WriteVector2IntNullable;
            global::Mirror.Writer<UnityEngine.Vector3Int>.write = global::Mirror.NetworkWriterExtensions.WriteVector3Int;
            global::Mirror.Writer<UnityEngine.Vector3Int?>.write = global::Mirror.NetworkWriterExtensions.WriteVector3IntNullable;
            global::Mirror.Writer<UnityEngine.Color>.write = global::Mirror.NetworkWriterExtensions.WriteColor;
            global::Mirror.Writer<UnityEngine.Color?>.write = global::Mirror.NetworkWriterExtensions.WriteColorNullable;
            global::Mirror.Writer<UnityEngine.Color32>.write = global::Mirror.NetworkWriterExtensions.WriteColor32;
            global::Mirror.Writer<UnityEngine.Color32?>.write = global::Mirror.NetworkWriterExtensions.WriteColor32Nullable;
            global::Mirror.Writer<UnityEngine.Quaternion>.write = global::Mirror.NetworkWriterExtensions.WriteQuaternion;
            global::Mirror.Writer<UnityEngine.Quaternion?>.write = global::Mirror.NetworkWriterExtensions.WriteQuaternionNullable;
            global::Mirror.Writer<UnityEngine.Rect>.write = global::Mirror.NetworkWriterExtensions.WriteRect;
            global::Mirror.Writer<UnityEngine.Rect?>.write = global::Mirror.NetworkWriterExtensions.WriteRectNullable;
            global::Mirror.Writer<UnityEngine.Plane>.write = global::Mirror.NetworkWriterExtensions.WritePlane;
            global::Mirror.Writer<UnityEngine.Plane?>.write = global::Mirror.NetworkWriterExtensions.WritePlaneNullable;
            global::Mirror.Writer<UnityEngine.Ray>.write = global::Mirror.NetworkWriterExtensions.WriteRay;
            global::Mirror.Writer<UnityEngine.Ray?>.write = global::Mirror.NetworkWriterExtensions.WriteRayNullable;
            global::Mirror.Writer<UnityEngine.Matrix4x4>.write = global::Mirror.NetworkWriterExtensions.WriteMatrix4x4;
            global::Mirror.Writer<UnityEngine.Matrix4x4?>.write = global::Mirror.NetworkWriterExtensions.WriteMatrix4x4Nullable;
            global::Mirror.Writer<System.Guid>.write = global::Mirror.NetworkWriterExtensions.WriteGuid;
            global::Mirror.Writer<System.Guid?>.write = global::Mirror.NetworkWriterExtensions.WriteGuidNullable;
            // Object references such as NetworkIdentity, NetworkBehaviour, Transform and
            // GameObject get writers here. The library's extension methods decide how each
            // reference is represented on the wire.
            global::Mirror.Writer<global::Mirror.NetworkIdentity>.write = global::Mirror.NetworkWriterExtensions.WriteNetworkIdentity;
            global::Mirror.Writer<global::Mirror.NetworkBehaviour>.write = global::Mirror.NetworkWriterExtensions.WriteNetworkBehaviour;
            global::Mirror.Writer<UnityEngine.Transform>.write = global::Mirror.NetworkWriterExtensions.WriteTransform;
            global::Mirror.Writer<UnityEngine.GameObject>.write = global::Mirror.NetworkWriterExtensions.WriteGameObject;
            global::Mirror.Writer<System.Uri>.write = global::Mirror.NetworkWriterExtensions.WriteUri;
            global::Mirror.Writer<UnityEngine.Texture2D>.write = global::Mirror.NetworkWriterExtensions.WriteTexture2D;
            global::Mirror.Writer<UnityEngine.Sprite>.write = global::Mirror.NetworkWriterExtensions.WriteSprite;
            // These slots point back to this class's own message writers, so generic code that
            // serializes one of these message types reaches the matching _Write method.
            global::Mirror.Writer<global::Mirror.ReadyMessage>.write = global::Mirror.GeneratedNetworkCode._WriteReadyMessage;
            global::Mirror.Writer<global::Mirror.NotReadyMessage>.write = global::Mirror.GeneratedNetworkCode._WriteNotReadyMessage;
            global::Mirror.Writer<global::Mirror.AddPlayerMessage>.write = global::Mirror.GeneratedNetworkCode._WriteAddPlayerMessage;
            global::Mirror.Writer<global::Mirror.SceneMessage>.write = global::Mirror.GeneratedNetworkCode._WriteSceneMessage;
            // The enum writer is registered separately from SceneMessage, so a SceneOperation
            // value sent by itself also goes out as one byte.
            global::Mirror.Writer<global::Mirror.SceneOperation>.write = global::Mirror.GeneratedNetworkCode._WriteSceneOperation;
            global::Mirror.Writer<global::Mirror.CommandMessage>.write = global::Mirror.GeneratedNetworkCode._WriteCommandMessage;
            global::Mirror.Writer<global::Mirror.RpcMessage>.write = global::Mirror.GeneratedNetworkCode._WriteRpcMessage;
            global::Mirror.Writer<global::Mirror.SpawnMessage>.write = global::Mirror.GeneratedNetworkCode._WriteSpawnMessage;
            global::Mirror.Writer<global::Mirror.ChangeOwnerMessage>.write = global::Mirror.GeneratedNetworkCode._WriteChangeOwnerMessage;
            global::Mirror.Writer<global::Mirror.ObjectSpawnStartedMessage>.write = global::Mirror.GeneratedNetworkCode._WriteObjectSpawnStartedMessage;
            global::Mirror.Writer<global::Mirror.ObjectSpawnFinishedMessage>.write = global::Mirror.GeneratedNetworkCode._WriteObjectSpawnFinishedMessage;
            global::Mirror.Writer<global::Mirror.ObjectDestroyMessage>.write = global::Mirror.GeneratedNetworkCode._WriteObjectDestroyMessage;
            global::Mirror.Writer<global::Mirror.ObjectHideMessage>.write = global::Mirror.GeneratedNetworkCode._WriteObjectHideMessage;
            global::Mirror.Writer<global::Mirror.EntityStateMessage>.write = global::Mirror.GeneratedNetworkCode._WriteEntityStateMessage;
            global::Mirror.Writer<global::Mirror.NetworkPingMessage>.write = global::Mirror.GeneratedNetworkCode._WriteNetworkPingMessage;
            global::Mirror.Writer<global::Mirror.NetworkPongMessage>.write = global::Mirror.GeneratedNetworkCode._WriteNetworkPongMessage;
            // Custom project types are registered straight from
            // ExtensionMethods.CustomReadWriteFunctions. Their byte layouts are defined there and
            // must match the corresponding Read functions registered further down.
            global::Mirror.Writer<System.Collections.Generic.List<System.Collections.Generic.List<string>>>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteNestedListOfStrings;
            global::Mirror.Writer<System.Collections.Generic.List<System.Collections.Generic.List<int>>>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteNestedListOfInts;
            global::Mirror.Writer<System.Collections.Generic.List<string>>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteListOfStrings;
            global::Mirror.Writer<System.Collections.Generic.List<global::QuestionResponse>>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteListOfQuestionResponses;
            global::Mirror.Writer<global::QuestionResponse>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteQuestionResponse;
            global::Mirror.Writer<global::ConfidenceResponse>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteConfidenceResponse;
            global::Mirror.Writer<global::User>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteUser;
            global::Mirror.Writer<System.Collections.Generic.List<global::QuestionSettings>>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteListQuestionSettings;
            global::Mirror.Writer<global::QuestionSettings>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteQuestionSettings;
            global::Mirror.Writer<global::Question>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteQuestion;
            global::Mirror.Writer<global::SessionSettings>.write = global::ExtensionMethods.CustomReadWriteFunctions.WriteSessionSettings;
            // The project's message types are registered to the wrappers in this class, which in
            // turn call the custom User and QuestionResponse functions.
            global::Mirror.Writer<global::Messager.UserLoginMessage>.write = global::Mirror.GeneratedNetworkCode._WriteUserLoginMessage;
            global::Mirror.Writer<global::Messager.RankingMessage>.write = global::Mirror.GeneratedNetworkCode._WriteRankingMessage;
            global::Mirror.Writer<global::Messager.ConfidenceMessage>.write = global::Mirror.GeneratedNetworkCode._WriteConfidenceMessage;
            // The float list and float array wrappers are registered so that generic code asking
            // for List<float> or float[] finds a serializer.
            global::Mirror.Writer<System.Collections.Generic.List<float>>.write = global::Mirror.GeneratedNetworkCode._WriteListFloat;
            global::Mirror.Writer<float[]>.write = global::Mirror.GeneratedNetworkCode._WriteArrayFloat;
            // The reader slots begin here and mirror the writer registrations above. A type with a
            // writer but no reader could be sent but not decoded on arrival.
            global::Mirror.Reader<byte>.read = global::Mirror.NetworkReaderExtensions.ReadByte;
            global::Mirror.Reader<byte?>.read = global::Mirror.NetworkReaderExtensions.ReadByteNullable;
            global::Mirror.Reader<sbyte>.read = global::Mirror.NetworkReaderExtensions.ReadSByte;
            global::Mirror.Reader<sbyte?>.read = global::Mirror.NetworkReaderExtensions.ReadSByteNullable;
            global::Mirror.Reader<char>.read = global::Mirror.NetworkReaderExtensions.ReadChar;
            global::Mirror.Reader<char?>.read = global::Mirror.NetworkReaderExtensions.ReadCharNullable;
            global::Mirror.Reader<bool>.read = global::Mirror.NetworkReaderExtensions.ReadBool;
            global::Mirror.Reader<bool?>.read = global::Mirror.NetworkReaderExtensions.ReadBoolNullable;
            global::Mirror.Reader<short>.read = global::Mirror.NetworkReaderExtensions.ReadShort;
            global::Mirror.Reader<short?>.read = global::Mirror.NetworkReaderExtensions.ReadShortNullable;
            global::Mirror.Reader<ushort>.read = global::Mirror.NetworkReaderExtensions.ReadUShort;
            global::Mirror.Reader<ushort?>.read = global::Mirror.NetworkReaderExtensions.ReadUShortNullable;
            global::Mirror.Reader<int>.read = global::Mirror.NetworkReaderExtensions.ReadInt;
            global::Mirror.Reader<int?>.read = global::Mirror.NetworkReaderExtensions.ReadIntNullable;
            global::Mirror.Reader<uint>.read = global::Mirror.NetworkReaderExtensions.ReadUInt;
            global::Mirror.Reader<uint?>.read = global::Mirror.NetworkReaderExtensions.ReadUIntNullable;
            global::Mirror.Reader<long>.read = global::Mirror.NetworkReaderExtensions.ReadLong;
            global::Mirror.Reader<long?>.read = global::Mirror.NetworkReaderExtensions.ReadLongNullable;
            global::Mirror.Reader<ulong>.read = global::Mirror.NetworkReaderExtensions.ReadULong;
            global::Mirror.Reader<ulong?>.read = global::Mirror.NetworkReaderExtensions.ReadULongNullable;
            global::Mirror.Reader<float>.read = global::Mirror.NetworkReaderExtensions.ReadFloat;
            global::Mirror.Reader<float?>.read = global::Mirror.NetworkReaderExtensions.ReadFloatNullable;
            global::Mirror.Reader<double>.read = global::Mirror.NetworkReaderExtensions.ReadDouble;
            global::Mirror.Reader<double?>.read = global::Mirror.NetworkReaderExtensions.ReadDoubleNullable;
            global::Mirror.Reader<decimal>.read = global::Mirror.NetworkReaderExtensions.ReadDecimal;
            global::Mirror.Reader<decimal?>.read = global::Mirror.NetworkReaderExtensions.ReadDecimalNullable;
            global::Mirror.Reader<string>.read = global::Mirror.NetworkReaderExtensions.ReadString;
            // byte[] and ArraySegment<byte> are registered in the opposite order from the writer
            // block. Order makes no difference, because each type has its own slot.
            global::Mirror.Reader<byte[]>.read = global::Mirror.NetworkReaderExtensions.ReadBytesAndSize;
            global::Mirror.Reader<System.ArraySegment<byte>>.read = global::Mirror.NetworkReaderExtensions.ReadBytesAndSizeSegment;
            // This registers readers for the Unity value types and their nullable forms, paired
            // with the writer registrations above.
            global::Mirror.Reader<UnityEngine.Vector2>.read = global::Mirror.NetworkReaderExtensions.ReadVector2;
            global::Mirror.Reader<UnityEngine.Vector2?>.read = global::Mirror.NetworkReaderExtensions.ReadVector2Nullable;
            global::Mirror.Reader<UnityEngine.Vector3>.read = global::Mirror.NetworkReaderExtensions.ReadVector3;
            global::Mirror.Reader<UnityEngine.Vector3?>.read = global::Mirror.NetworkReaderExtensions.ReadVector3Nullable;
            global::Mirror.Reader<UnityEngine.Vector4>.read = global::Mirror.NetworkReaderExtensions.ReadVector4;
            global::Mirror.Reader<UnityEngine.Vector4?>.read = global::Mirror.NetworkReaderExtensions.ReadVector4Nullable;
            global::Mirror.Reader<UnityEngine.Vector2Int>.read = global::Mirror.NetworkReaderExtensions.ReadVector2Int;
            global::Mirror.Reader<UnityEngine.Vector2Int?>.read = global::Mirror.NetworkReaderExtensions.ReadVector2IntNullable;
            global::Mirror.Reader<UnityEngine.Vector3Int>.read = global::Mirror.NetworkReaderExtensions.ReadVector3Int;
            global::Mirror.Reader<UnityEngine.Vector3Int?>.read = global::Mirror.NetworkReaderExtensions.ReadVector3IntNullable;
            global::Mirror.Reader<UnityEngine.Color>.read = global::Mirror.NetworkReaderExtensions.ReadColor;
            global::Mirror.Reader<UnityEngine.Color?>.read = global::Mirror.NetworkReaderExtensions.ReadColorNullable;
            global::Mirror.Reader<UnityEngine.Color32>.read = global::Mirror.NetworkReaderExtensions.ReadColor32;
            global::Mirror.Reader<UnityEngine.Color32?>.read = global::Mirror.NetworkReaderExtensions.ReadColor32Nullable;
            global::Mirror.Reader<UnityEngine.Quaternion>.read = global::Mirror.NetworkReaderExtensions.ReadQuaternion;
            global::Mirror.Reader<UnityEngine.Quaternion?>.read = global::Mirror.NetworkReaderExtensions.ReadQuaternionNullable;
            global::Mirror.Reader<UnityEngine.Rect>.read = global::Mirror.NetworkReaderExtensions.ReadRect;
            global::Mirror.Reader<UnityEngine.Rect?>.read = global::Mirror.NetworkReaderExtensions.ReadRectNullable;
            global::Mirror.Reader<UnityEngine.Plane>.read = global::Mirror.NetworkReaderExtensions.ReadPlane;
            global::Mirror.Reader<UnityEngine.Plane?>.read = global::Mirror.NetworkReaderExtensions.ReadPlaneNullable;
            global::Mirror.Reader<UnityEngine.Ray>.read = global::Mirror.NetworkReaderExtensions.ReadRay;
            global::Mirror.Reader<UnityEngine.Ray?>.read = global::Mirror.NetworkReaderExtensions.ReadRayNullable;
            global::Mirror.Reader<UnityEngine.Matrix4x4>.read = global::Mirror.NetworkReaderExtensions.ReadMatrix4x4;
            global::Mirror.Reader<UnityEngine.Matrix4x4?>.read = global::Mirror.NetworkReaderExtensions.ReadMatrix4x4Nullable;
            global::Mirror.Reader<System.Guid>.read = global::Mirror.NetworkReaderExtensions.ReadGuid;
            global::Mirror.Reader<System.Guid?>.read = global::Mirror.NetworkReaderExtensions.ReadGuidNullable;
            // This registers readers for object references, matching the NetworkIdentity,
            // NetworkBehaviour, Transform and GameObject writers, plus NetworkBehaviourSyncVar.
            global::Mirror.Reader<global::Mirror.NetworkIdentity>.read = global::Mirror.NetworkReaderExtensions.ReadNetworkIdentity;
            global::Mirror.Reader<global::Mirror.NetworkBehaviour>.read = global::Mirror.NetworkReaderExtensions.ReadNetworkBehaviour;
            global::Mirror.Reader<global::Mirror.NetworkBehaviour.NetworkBehaviourSyncVar>.read = global::Mirror.NetworkReaderExtensions.ReadNetworkBehaviourSyncVar;
            global::Mirror.Reader<UnityEngine.Transform>.read = global::Mirror.NetworkReaderExtensions.ReadTransform;
            global::Mirror.Reader<UnityEngine.GameObject>.read = global::Mirror.NetworkReaderExtensions.ReadGameObject;
            global::Mirror.Reader<System.Uri>.read = global::Mirror.NetworkReaderExtensions.ReadUri;
            global::Mirror.Reader<UnityEngine.Texture2D>.read = global::Mirror.NetworkReaderExtensions.ReadTexture2D;
            global::Mirror.Reader<UnityEngine.Sprite>.read = global::Mirror.NetworkReaderExtensions.ReadSprite;
            // Message readers from this class are placed in the slots here. A received message of
            // one of these types is decoded by the matching _Read method.
            global::Mirror.Reader<global::Mirror.ReadyMessage>.read = global::Mirror.GeneratedNetworkCode._ReadReadyMessage;
            global::Mirror.Reader<global::Mirror.NotReadyMessage>.read = global::Mirror.GeneratedNetworkCode._ReadNotReadyMessage;
            global::Mirror.Reader<global::Mirror.AddPlayerMessage>.read = global::Mirror.GeneratedNetworkCode._ReadAddPlayerMessage;
            global::Mirror.Reader<global::Mirror.SceneMessage>.read = global::Mirror.GeneratedNetworkCode._ReadSceneMessage;
            // The standalone enum reader pairs with the writer registered for SceneOperation, so
            // the value is read back as one byte.
            global::Mirror.Reader<global::Mirror.SceneOperation>.read = global::Mirror.GeneratedNetworkCode._ReadSceneOperation;
            global::Mirror.Reader<global::Mirror.CommandMessage>.read = global::Mirror.GeneratedNetworkCode._ReadCommandMessage;
            global::Mirror.Reader<global::Mirror.RpcMessage>.read = global::Mirror.GeneratedNetworkCode._ReadRpcMessage;
            global::Mirror.Reader<global::Mirror.SpawnMessage>.read = global::Mirror.GeneratedNetworkCode._ReadSpawnMessage;
            global::Mirror.Reader<global::Mirror.ChangeOwnerMessage>.read = global::Mirror.GeneratedNetworkCode._ReadChangeOwnerMessage;
            global::Mirror.Reader<global::Mirror.ObjectSpawnStartedMessage>.read = global::Mirror.GeneratedNetworkCode._ReadObjectSpawnStartedMessage;
            global::Mirror.Reader<global::Mirror.ObjectSpawnFinishedMessage>.read = global::Mirror.GeneratedNetworkCode._ReadObjectSpawnFinishedMessage;
            global::Mirror.Reader<global::Mirror.ObjectDestroyMessage>.read = global::Mirror.GeneratedNetworkCode._ReadObjectDestroyMessage;
            global::Mirror.Reader<global::Mirror.ObjectHideMessage>.read = global::Mirror.GeneratedNetworkCode._ReadObjectHideMessage;
            global::Mirror.Reader<global::Mirror.EntityStateMessage>.read = global::Mirror.GeneratedNetworkCode._ReadEntityStateMessage;
            global::Mirror.Reader<global::Mirror.NetworkPingMessage>.read = global::Mirror.GeneratedNetworkCode._ReadNetworkPingMessage;
            global::Mirror.Reader<global::Mirror.NetworkPongMessage>.read = global::Mirror.GeneratedNetworkCode._ReadNetworkPongMessage;
            // The custom readers must consume exactly what their writer counterparts produce,
            // because later fields of a message continue from wherever each reader stops.
            global::Mirror.Reader<System.Collections.Generic.List<System.Collections.Generic.List<string>>>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadNestedListOfStrings;
            global::Mirror.Reader<System.Collections.Generic.List<System.Collections.Generic.List<int>>>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadNestedListOfInts;
            global::Mirror.Reader<System.Collections.Generic.List<string>>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadListOfStrings;
            global::Mirror.Reader<System.Collections.Generic.List<global::QuestionResponse>>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadListOfQuestionResponses;
            global::Mirror.Reader<global::QuestionResponse>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadQuestionResponse;
            global::Mirror.Reader<global::ConfidenceResponse>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadConfidenceResponse;
            global::Mirror.Reader<global::User>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadUser;
            global::Mirror.Reader<System.Collections.Generic.List<global::QuestionSettings>>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadListQuestionSettings;
            global::Mirror.Reader<global::QuestionSettings>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadQuestionSettings;
            global::Mirror.Reader<global::Question>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadQuestion;
            global::Mirror.Reader<global::SessionSettings>.read = global::ExtensionMethods.CustomReadWriteFunctions.ReadSessionSettings;
            // The project message readers are registered to this class's wrappers.
            // ConfidenceMessage, for example, decodes a float list, a User and an int in that
            // order.
            global::Mirror.Reader<global::Messager.UserLoginMessage>.read = global::Mirror.GeneratedNetworkCode._ReadUserLoginMessage;
            global::Mirror.Reader<global::Messager.RankingMessage>.read = global::Mirror.GeneratedNetworkCode._ReadRankingMessage;
            global::Mirror.Reader<global::Messager.ConfidenceMessage>.read = global::Mirror.GeneratedNetworkCode._ReadConfidenceMessage;
            // This completes the float list and float array pairs, so both directions are
            // registered for List<float> and float[].
            global::Mirror.Reader<System.Collections.Generic.List<float>>.read = global::Mirror.GeneratedNetworkCode._ReadListFloat;
            global::Mirror.Reader<float[]>.read = global::Mirror.GeneratedNetworkCode._ReadArrayFloat;
        }
    }
}
