// Stand-in for the Mirror networking library's NetworkWriter, Writer<T> and NetworkWriterExtensions.
// Not the real library: a growing byte buffer with the Write* functions that GeneratedNetworkCode and the
// project's CustomReadWriteFunctions call. Null strings, byte arrays, lists and arrays round-trip as null.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

namespace Mirror
{
    /// <summary>The writer of each type, filled by GeneratedNetworkCode.InitReadWriters.</summary>
    public static class Writer<T>
    {
        public static Action<NetworkWriter, T> write;
    }

    public class NetworkWriter
    {
        byte[] buffer = new byte[256];
        int position;

        public byte[] ToArray()
        {
            return buffer.AsSpan(0, position).ToArray();
        }

        public void WriteBytes(byte[] array, int offset, int count)
        {
            array.AsSpan(offset, count).CopyTo(Reserve(count));
        }

        /// <summary>Writes a value with the writer registered for its type.</summary>
        public void Write<T>(T value)
        {
            // When no writer is registered for T, Mirror's Write<T> logs an error and writes
            // nothing, while this stub calls the null delegate and throws a
            // NullReferenceException.
            Writer<T>.write(this, value);
        }

        internal void WriteBlittable<T>(T value) where T : unmanaged
        {
            MemoryMarshal.Write(Reserve(Unsafe.SizeOf<T>()), in value);
        }

        Span<byte> Reserve(int count)
        {
            if (position + count > buffer.Length)
            {
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, position + count));
            }
            Span<byte> span = buffer.AsSpan(position, count);
            position += count;
            return span;
        }
    }

    public static class NetworkWriterExtensions
    {
        static void WriteNullable<T>(NetworkWriter writer, T? value, Action<NetworkWriter, T> write) where T : struct
        {
            writer.WriteBool(value.HasValue);
            if (value.HasValue)
            {
                write(writer, value.Value);
            }
        }

        public static void WriteByte(this NetworkWriter writer, byte value) { writer.WriteBlittable(value); }
        public static void WriteByteNullable(this NetworkWriter writer, byte? value) { WriteNullable(writer, value, WriteByte); }
        public static void WriteSByte(this NetworkWriter writer, sbyte value) { writer.WriteBlittable(value); }
        public static void WriteSByteNullable(this NetworkWriter writer, sbyte? value) { WriteNullable(writer, value, WriteSByte); }
        public static void WriteChar(this NetworkWriter writer, char value) { writer.WriteBlittable((ushort)value); }
        public static void WriteCharNullable(this NetworkWriter writer, char? value) { WriteNullable(writer, value, WriteChar); }
        public static void WriteBool(this NetworkWriter writer, bool value) { writer.WriteBlittable((byte)(value ? 1 : 0)); }
        public static void WriteBoolNullable(this NetworkWriter writer, bool? value) { WriteNullable(writer, value, WriteBool); }
        public static void WriteShort(this NetworkWriter writer, short value) { writer.WriteBlittable(value); }
        public static void WriteShortNullable(this NetworkWriter writer, short? value) { WriteNullable(writer, value, WriteShort); }
        public static void WriteUShort(this NetworkWriter writer, ushort value) { writer.WriteBlittable(value); }
        public static void WriteUShortNullable(this NetworkWriter writer, ushort? value) { WriteNullable(writer, value, WriteUShort); }
        public static void WriteInt(this NetworkWriter writer, int value) { writer.WriteBlittable(value); }
        public static void WriteIntNullable(this NetworkWriter writer, int? value) { WriteNullable(writer, value, WriteInt); }
        public static void WriteUInt(this NetworkWriter writer, uint value) { writer.WriteBlittable(value); }
        public static void WriteUIntNullable(this NetworkWriter writer, uint? value) { WriteNullable(writer, value, WriteUInt); }
        public static void WriteLong(this NetworkWriter writer, long value) { writer.WriteBlittable(value); }
        public static void WriteLongNullable(this NetworkWriter writer, long? value) { WriteNullable(writer, value, WriteLong); }
        public static void WriteULong(this NetworkWriter writer, ulong value) { writer.WriteBlittable(value); }
        public static void WriteULongNullable(this NetworkWriter writer, ulong? value) { WriteNullable(writer, value, WriteULong); }
        public static void WriteFloat(this NetworkWriter writer, float value) { writer.WriteBlittable(value); }
        public static void WriteFloatNullable(this NetworkWriter writer, float? value) { WriteNullable(writer, value, WriteFloat); }
        public static void WriteDouble(this NetworkWriter writer, double value) { writer.WriteBlittable(value); }
        public static void WriteDoubleNullable(this NetworkWriter writer, double? value) { WriteNullable(writer, value, WriteDouble); }
        public static void WriteDecimal(this NetworkWriter writer, decimal value) { writer.WriteBlittable(value); }
        public static void WriteDecimalNullable(this NetworkWriter writer, decimal? value) { WriteNullable(writer, value, WriteDecimal); }
        public static void WriteGuid(this NetworkWriter writer, Guid value) { writer.WriteBlittable(value); }
        public static void WriteGuidNullable(this NetworkWriter writer, Guid? value) { WriteNullable(writer, value, WriteGuid); }

        /// <summary>UTF-8 bytes after their count + 1; 0 stands for null.</summary>
        public static void WriteString(this NetworkWriter writer, string value)
        {
            // Mirror writes a string with a ushort count + 1 prefix and throws when the UTF-8
            // bytes exceed its maximum string length. This stub sends the string through
            // WriteBytesAndSize, so the prefix is a uint and there is no length limit.
            writer.WriteBytesAndSize(value == null ? null : Encoding.UTF8.GetBytes(value));
        }

        /// <summary>The bytes after their count + 1; 0 stands for null.</summary>
        public static void WriteBytesAndSize(this NetworkWriter writer, byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                writer.WriteUInt(0u);
                return;
            }
            writer.WriteUInt(checked((uint)count) + 1u);
            writer.WriteBytes(buffer, offset, count);
        }

        public static void WriteBytesAndSize(this NetworkWriter writer, byte[] buffer)
        {
            writer.WriteBytesAndSize(buffer, 0, buffer == null ? 0 : buffer.Length);
        }

        public static void WriteBytesAndSizeSegment(this NetworkWriter writer, ArraySegment<byte> buffer)
        {
            writer.WriteBytesAndSize(buffer.Array, buffer.Offset, buffer.Count);
        }

        public static void WriteVector2(this NetworkWriter writer, Vector2 value) { writer.WriteFloat(value.x); writer.WriteFloat(value.y); }
        public static void WriteVector2Nullable(this NetworkWriter writer, Vector2? value) { WriteNullable(writer, value, WriteVector2); }
        public static void WriteVector3(this NetworkWriter writer, Vector3 value) { writer.WriteFloat(value.x); writer.WriteFloat(value.y); writer.WriteFloat(value.z); }
        public static void WriteVector3Nullable(this NetworkWriter writer, Vector3? value) { WriteNullable(writer, value, WriteVector3); }
        public static void WriteVector4(this NetworkWriter writer, Vector4 value) { writer.WriteFloat(value.x); writer.WriteFloat(value.y); writer.WriteFloat(value.z); writer.WriteFloat(value.w); }
        public static void WriteVector4Nullable(this NetworkWriter writer, Vector4? value) { WriteNullable(writer, value, WriteVector4); }
        public static void WriteVector2Int(this NetworkWriter writer, Vector2Int value) { writer.WriteInt(value.x); writer.WriteInt(value.y); }
        public static void WriteVector2IntNullable(this NetworkWriter writer, Vector2Int? value) { WriteNullable(writer, value, WriteVector2Int); }
        public static void WriteVector3Int(this NetworkWriter writer, Vector3Int value) { writer.WriteInt(value.x); writer.WriteInt(value.y); writer.WriteInt(value.z); }
        public static void WriteVector3IntNullable(this NetworkWriter writer, Vector3Int? value) { WriteNullable(writer, value, WriteVector3Int); }
        public static void WriteColor(this NetworkWriter writer, Color value) { writer.WriteFloat(value.r); writer.WriteFloat(value.g); writer.WriteFloat(value.b); writer.WriteFloat(value.a); }
        public static void WriteColorNullable(this NetworkWriter writer, Color? value) { WriteNullable(writer, value, WriteColor); }
        public static void WriteColor32(this NetworkWriter writer, Color32 value) { writer.WriteByte(value.r); writer.WriteByte(value.g); writer.WriteByte(value.b); writer.WriteByte(value.a); }
        public static void WriteColor32Nullable(this NetworkWriter writer, Color32? value) { WriteNullable(writer, value, WriteColor32); }
        public static void WriteQuaternion(this NetworkWriter writer, Quaternion value) { writer.WriteFloat(value.x); writer.WriteFloat(value.y); writer.WriteFloat(value.z); writer.WriteFloat(value.w); }
        public static void WriteQuaternionNullable(this NetworkWriter writer, Quaternion? value) { WriteNullable(writer, value, WriteQuaternion); }
        public static void WriteRect(this NetworkWriter writer, Rect value) { writer.WriteFloat(value.x); writer.WriteFloat(value.y); writer.WriteFloat(value.width); writer.WriteFloat(value.height); }
        public static void WriteRectNullable(this NetworkWriter writer, Rect? value) { WriteNullable(writer, value, WriteRect); }
        public static void WritePlane(this NetworkWriter writer, Plane value) { writer.WriteVector3(value.normal); writer.WriteFloat(value.distance); }
        public static void WritePlaneNullable(this NetworkWriter writer, Plane? value) { WriteNullable(writer, value, WritePlane); }
        public static void WriteRay(this NetworkWriter writer, Ray value) { writer.WriteVector3(value.origin); writer.WriteVector3(value.direction); }
        public static void WriteRayNullable(this NetworkWriter writer, Ray? value) { WriteNullable(writer, value, WriteRay); }

        public static void WriteMatrix4x4(this NetworkWriter writer, Matrix4x4 value)
        {
            foreach (float f in new[] { value.m00, value.m01, value.m02, value.m03, value.m10, value.m11, value.m12, value.m13,
                                        value.m20, value.m21, value.m22, value.m23, value.m30, value.m31, value.m32, value.m33 })
            {
                writer.WriteFloat(f);
            }
        }

        public static void WriteMatrix4x4Nullable(this NetworkWriter writer, Matrix4x4? value) { WriteNullable(writer, value, WriteMatrix4x4); }

        /// <summary>A spawned object travels as its netId (0 for none), as in Mirror.</summary>
        public static void WriteNetworkIdentity(this NetworkWriter writer, NetworkIdentity value)
        {
            writer.WriteUInt(value == null ? 0u : value.netId);
        }

        public static void WriteNetworkBehaviour(this NetworkWriter writer, NetworkBehaviour value)
        {
            if (value == null || value.netId == 0)
            {
                writer.WriteUInt(0u);
                return;
            }
            writer.WriteUInt(value.netId);
            writer.WriteByte((byte)value.ComponentIndex);
        }

        public static void WriteTransform(this NetworkWriter writer, Transform value)
        {
            writer.WriteNetworkIdentity(value == null ? null : value.GetComponent<NetworkIdentity>());
        }

        public static void WriteGameObject(this NetworkWriter writer, GameObject value)
        {
            writer.WriteNetworkIdentity(value == null ? null : value.GetComponent<NetworkIdentity>());
        }

        public static void WriteUri(this NetworkWriter writer, Uri uri)
        {
            writer.WriteString(uri?.ToString());
        }

        /// <summary>A texture travels as its size (-1 for none); this stand-in's textures hold no pixels.</summary>
        public static void WriteTexture2D(this NetworkWriter writer, Texture2D texture)
        {
            if (texture == null)
            {
                writer.WriteInt(-1);
                return;
            }
            // After the size, Mirror also writes the texture's pixels as an array; here only the
            // width and height go out.
            writer.WriteInt(texture.width);
            writer.WriteInt(texture.height);
        }

        public static void WriteSprite(this NetworkWriter writer, Sprite sprite)
        {
            writer.WriteTexture2D(sprite == null ? null : sprite.texture);
        }

        /// <summary>The count (-1 for null), then each item with Writer&lt;T&gt;.</summary>
        public static void WriteList<T>(this NetworkWriter writer, List<T> list)
        {
            if (list == null)
            {
                writer.WriteInt(-1);
                return;
            }
            writer.WriteInt(list.Count);
            foreach (T item in list)
            {
                writer.Write(item);
            }
        }

        public static void WriteArray<T>(this NetworkWriter writer, T[] array)
        {
            if (array == null)
            {
                writer.WriteInt(-1);
                return;
            }
            writer.WriteInt(array.Length);
            foreach (T item in array)
            {
                writer.Write(item);
            }
        }
    }
}
