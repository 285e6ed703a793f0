// Stand-in for the Mirror networking library's NetworkReader, Reader<T> and NetworkReaderExtensions.
// Not the real library: reads back, in the same order, what the NetworkWriter stand-in wrote.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

namespace Mirror
{
    /// <summary>The reader of each type, filled by GeneratedNetworkCode.InitReadWriters.</summary>
    public static class Reader<T>
    {
        public static Func<NetworkReader, T> read;
    }

    public class NetworkReader
    {
        readonly ArraySegment<byte> buffer;
        int position;

        public NetworkReader(byte[] bytes) : this(new ArraySegment<byte>(bytes)) { }

        public NetworkReader(ArraySegment<byte> segment)
        {
            buffer = segment;
        }

        /// <summary>Reads a value with the reader registered for its type.</summary>
        public T Read<T>()
        {
            // A type with no registered reader throws a NullReferenceException in this stub;
            // Mirror's Read<T> logs an error and returns the type's default instead.
            return Reader<T>.read(this);
        }

        internal T ReadBlittable<T>() where T : unmanaged
        {
            return MemoryMarshal.Read<T>(Take(Unsafe.SizeOf<T>()));
        }

        internal ReadOnlySpan<byte> Take(int count)
        {
            // Reading past the end throws ArgumentOutOfRangeException from AsSpan here, where
            // Mirror throws EndOfStreamException; the position has not moved when it throws.
            ReadOnlySpan<byte> span = buffer.AsSpan(position, count);
            position += count;
            return span;
        }
    }

    public static class NetworkReaderExtensions
    {
        static T? ReadNullable<T>(NetworkReader reader, Func<NetworkReader, T> read) where T : struct
        {
            return reader.ReadBool() ? read(reader) : (T?)null;
        }

        public static byte ReadByte(this NetworkReader reader) { return reader.ReadBlittable<byte>(); }
        public static byte? ReadByteNullable(this NetworkReader reader) { return ReadNullable(reader, ReadByte); }
        public static sbyte ReadSByte(this NetworkReader reader) { return reader.ReadBlittable<sbyte>(); }
        public static sbyte? ReadSByteNullable(this NetworkReader reader) { return ReadNullable(reader, ReadSByte); }
        public static char ReadChar(this NetworkReader reader) { return (char)reader.ReadBlittable<ushort>(); }
        public static char? ReadCharNullable(this NetworkReader reader) { return ReadNullable(reader, ReadChar); }
        public static bool ReadBool(this NetworkReader reader) { return reader.ReadBlittable<byte>() != 0; }
        public static bool? ReadBoolNullable(this NetworkReader reader) { return ReadNullable(reader, ReadBool); }
        public static short ReadShort(this NetworkReader reader) { return reader.ReadBlittable<short>(); }
        public static short? ReadShortNullable(this NetworkReader reader) { return ReadNullable(reader, ReadShort); }
        public static ushort ReadUShort(this NetworkReader reader) { return reader.ReadBlittable<ushort>(); }
        public static ushort? ReadUShortNullable(this NetworkReader reader) { return ReadNullable(reader, ReadUShort); }
        public static int ReadInt(this NetworkReader reader) { return reader.ReadBlittable<int>(); }
        public static int? ReadIntNullable(this NetworkReader reader) { return ReadNullable(reader, ReadInt); }
        public static uint ReadUInt(this NetworkReader reader) { return reader.ReadBlittable<uint>(); }
        public static uint? ReadUIntNullable(this NetworkReader reader) { return ReadNullable(reader, ReadUInt); }
        public static long ReadLong(this NetworkReader reader) { return reader.ReadBlittable<long>(); }
        public static long? ReadLongNullable(this NetworkReader reader) { return ReadNullable(reader, ReadLong); }
        public static ulong ReadULong(this NetworkReader reader) { return reader.ReadBlittable<ulong>(); }
        public static ulong? ReadULongNullable(this NetworkReader reader) { return ReadNullable(reader, ReadULong); }
        public static float ReadFloat(this NetworkReader reader) { return reader.ReadBlittable<float>(); }
        public static float? ReadFloatNullable(this NetworkReader reader) { return ReadNullable(reader, ReadFloat); }
        public static double ReadDouble(this NetworkReader reader) { return reader.ReadBlittable<double>(); }
        public static double? ReadDoubleNullable(this NetworkReader reader) { return ReadNullable(reader, ReadDouble); }
        public static decimal ReadDecimal(this NetworkReader reader) { return reader.ReadBlittable<decimal>(); }
        public static decimal? ReadDecimalNullable(this NetworkReader reader) { return ReadNullable(reader, ReadDecimal); }
        public static Guid ReadGuid(this NetworkReader reader) { return reader.ReadBlittable<Guid>(); }
        public static Guid? ReadGuidNullable(this NetworkReader reader) { return ReadNullable(reader, ReadGuid); }

        public static string ReadString(this NetworkReader reader)
        {
            uint size = reader.ReadUInt();
            // As in Mirror, the stored size is the byte count plus one, with 0 meaning null;
            // unlike Mirror, this stub has no maximum string length check.
            return size == 0 ? null : Encoding.UTF8.GetString(reader.Take(checked((int)(size - 1))));
        }

        public static byte[] ReadBytesAndSize(this NetworkReader reader)
        {
            uint size = reader.ReadUInt();
            return size == 0 ? null : reader.Take(checked((int)(size - 1))).ToArray();
        }

        public static ArraySegment<byte> ReadBytesAndSizeSegment(this NetworkReader reader)
        {
            byte[] bytes = reader.ReadBytesAndSize();
            // The bytes are copied into a new array here; Mirror's version returns a segment over
            // the reader's own buffer.
            return bytes == null ? default : new ArraySegment<byte>(bytes);
        }

        public static Vector2 ReadVector2(this NetworkReader reader) { return new Vector2(reader.ReadFloat(), reader.ReadFloat()); }
        public static Vector2? ReadVector2Nullable(this NetworkReader reader) { return ReadNullable(reader, ReadVector2); }
        public static Vector3 ReadVector3(this NetworkReader reader) { return new Vector3(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat()); }
        public static Vector3? ReadVector3Nullable(this NetworkReader reader) { return ReadNullable(reader, ReadVector3); }
        public static Vector4 ReadVector4(this NetworkReader reader) { return new Vector4(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat()); }
        public static Vector4? ReadVector4Nullable(this NetworkReader reader) { return ReadNullable(reader, ReadVector4); }
        public static Vector2Int ReadVector2Int(this NetworkReader reader) { return new Vector2Int(reader.ReadInt(), reader.ReadInt()); }
        public static Vector2Int? ReadVector2IntNullable(this NetworkReader reader) { return ReadNullable(reader, ReadVector2Int); }
        public static Vector3Int ReadVector3Int(this NetworkReader reader) { return new Vector3Int(reader.ReadInt(), reader.ReadInt(), reader.ReadInt()); }
        public static Vector3Int? ReadVector3IntNullable(this NetworkReader reader) { return ReadNullable(reader, ReadVector3Int); }
        public static Color ReadColor(this NetworkReader reader) { return new Color(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat()); }
        public static Color? ReadColorNullable(this NetworkReader reader) { return ReadNullable(reader, ReadColor); }
        public static Color32 ReadColor32(this NetworkReader reader) { return new Color32(reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadByte()); }
        public static Color32? ReadColor32Nullable(this NetworkReader reader) { return ReadNullable(reader, ReadColor32); }
        public static Quaternion ReadQuaternion(this NetworkReader reader) { return new Quaternion(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat()); }
        public static Quaternion? ReadQuaternionNullable(this NetworkReader reader) { return ReadNullable(reader, ReadQuaternion); }
        public static Rect ReadRect(this NetworkReader reader) { return new Rect(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat()); }
        public static Rect? ReadRectNullable(this NetworkReader reader) { return ReadNullable(reader, ReadRect); }
        public static Plane ReadPlane(this NetworkReader reader) { return new Plane(reader.ReadVector3(), reader.ReadFloat()); }
        public static Plane? ReadPlaneNullable(this NetworkReader reader) { return ReadNullable(reader, ReadPlane); }
        public static Ray ReadRay(this NetworkReader reader) { return new Ray(reader.ReadVector3(), reader.ReadVector3()); }
        public static Ray? ReadRayNullable(this NetworkReader reader) { return ReadNullable(reader, ReadRay); }

        public static Matrix4x4 ReadMatrix4x4(this NetworkReader reader)
        {
            return new Matrix4x4
            {
                m00 = reader.ReadFloat(), m01 = reader.ReadFloat(), m02 = reader.ReadFloat(), m03 = reader.ReadFloat(),
                m10 = reader.ReadFloat(), m11 = reader.ReadFloat(), m12 = reader.ReadFloat(), m13 = reader.ReadFloat(),
                m20 = reader.ReadFloat(), m21 = reader.ReadFloat(), m22 = reader.ReadFloat(), m23 = reader.ReadFloat(),
                m30 = reader.ReadFloat(), m31 = reader.ReadFloat(), m32 = reader.ReadFloat(), m33 = reader.ReadFloat()
            };
        }

        public static Matrix4x4? ReadMatrix4x4Nullable(this NetworkReader reader) { return ReadNullable(reader, ReadMatrix4x4); }

        /// <summary>The spawned object of that netId, on the server if one runs here, else on the client.</summary>
        public static NetworkIdentity ReadNetworkIdentity(this NetworkReader reader)
        {
            return Spawned(reader.ReadUInt());
        }

        public static NetworkBehaviour ReadNetworkBehaviour(this NetworkReader reader)
        {
            uint netId = reader.ReadUInt();
            if (netId == 0)
            {
                return null;
            }
            byte componentIndex = reader.ReadByte();
            NetworkIdentity identity = Spawned(netId);
            return identity != null ? identity.NetworkBehaviours[componentIndex] : null;
        }

        public static NetworkBehaviour.NetworkBehaviourSyncVar ReadNetworkBehaviourSyncVar(this NetworkReader reader)
        {
            uint netId = reader.ReadUInt();
            byte componentIndex = netId != 0 ? reader.ReadByte() : (byte)0;
            return new NetworkBehaviour.NetworkBehaviourSyncVar(netId, componentIndex);
        }

        public static Transform ReadTransform(this NetworkReader reader)
        {
            NetworkIdentity identity = reader.ReadNetworkIdentity();
            return identity != null ? identity.transform : null;
        }

        public static GameObject ReadGameObject(this NetworkReader reader)
        {
            NetworkIdentity identity = reader.ReadNetworkIdentity();
            return identity != null ? identity.gameObject : null;
        }

        public static Uri ReadUri(this NetworkReader reader)
        {
            string uri = reader.ReadString();
            return string.IsNullOrWhiteSpace(uri) ? null : new Uri(uri);
        }

        public static Texture2D ReadTexture2D(this NetworkReader reader)
        {
            int width = reader.ReadInt();
            // Only width and height are read: Mirror's texture reader also reads the pixel data,
            // while this stub returns a blank texture of that size.
            return width < 0 ? null : new Texture2D(width, reader.ReadInt());
        }

        public static Sprite ReadSprite(this NetworkReader reader)
        {
            Texture2D texture = reader.ReadTexture2D();
            // Mirror reads a rect and pivot after the texture and builds the sprite with
            // Sprite.Create; this stub reads nothing more and only sets the texture.
            return texture == null ? null : new Sprite { texture = texture };
        }

        public static List<T> ReadList<T>(this NetworkReader reader)
        {
            int length = reader.ReadInt();
            if (length < 0)
            {
                return null;
            }
            List<T> list = new List<T>();
            for (int i = 0; i < length; i++)
            {
                list.Add(reader.Read<T>());
            }
            return list;
        }

        public static T[] ReadArray<T>(this NetworkReader reader)
        {
            List<T> list = reader.ReadList<T>();
            return list == null ? null : list.ToArray();
        }

        static NetworkIdentity Spawned(uint netId)
        {
            NetworkIdentity identity = null;
            if (netId != 0 && NetworkServer.active)
            {
                NetworkServer.spawned.TryGetValue(netId, out identity);
            }
            else if (netId != 0 && NetworkClient.active)
            {
                NetworkClient.spawned.TryGetValue(netId, out identity);
            }
            return identity;
        }
    }
}
