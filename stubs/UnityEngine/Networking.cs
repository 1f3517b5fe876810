// Stand-in for Unity's networking serialization, not Unity's code: a writer and reader over
// little-endian bytes, with unsigned ints packed seven bits a byte, and the struct sync list.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Networking
{
    /// <summary>
    /// The writer and reader keep only a byte stream through BinaryWriter and BinaryReader. Packed
    /// unsigned ints use seven bits a byte with a continuation bit, so 300 becomes 0xAC 0x02. UNet
    /// packs by value ranges instead, one byte up to 240, so these bytes differ from real UNet's.
    /// </summary>
    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter w;
        public NetworkWriter() => w = new BinaryWriter(stream);

        public void Write(ushort value) => w.Write(value);
        public void Write(int value) => w.Write(value);
        public void Write(float value) => w.Write(value);
        public void Write(bool value) => w.Write(value);
        public void Write(Vector3 value) { w.Write(value.x); w.Write(value.y); w.Write(value.z); }
        public void Write(Quaternion value) { w.Write(value.x); w.Write(value.y); w.Write(value.z); w.Write(value.w); }
        public void WritePackedUInt32(uint value)
        {
            for (; value >= 0x80; value >>= 7) w.Write((byte)(value | 0x80));
            w.Write((byte)value);
        }
        public byte[] ToArray() => stream.ToArray();
    }

    public class NetworkReader
    {
        readonly BinaryReader r;
        public NetworkReader(byte[] buffer) => r = new BinaryReader(new MemoryStream(buffer));

        public ushort ReadUInt16() => r.ReadUInt16();
        public int ReadInt32() => r.ReadInt32();
        public float ReadSingle() => r.ReadSingle();
        public bool ReadBoolean() => r.ReadBoolean();
        public Vector3 ReadVector3() => new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
        public Quaternion ReadQuaternion() => new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = r.ReadByte();
                value |= (uint)(b & 0x7F) << shift;
                if (b < 0x80) return value;
            }
        }
    }

    public abstract class SyncListStruct<T> where T : struct
    {
        readonly List<T> items = new List<T>();
        public int Count => items.Count;
        public void Clear() => items.Clear();
        public void AddInternal(T item) => items.Add(item);
        public T GetItem(int i) => items[i];
        public abstract void SerializeItem(NetworkWriter writer, T item);
        public abstract T DeserializeItem(NetworkReader reader);
    }
}

namespace UnityEngine.Networking.NetworkSystem
{
    // The scripts only name this namespace.
    class Placeholder { }
}
