using System.Collections.Generic;
using System.IO;
using System.Text;

namespace tabtoy
{
    /// <summary>
    /// Reads tabtoy binary tables (little-endian). A tag whose value the caller never reads is
    /// skipped by the next ReadTag, using the field type kept in the tag's upper 16 bits.
    /// </summary>
    public class DataReader
    {
        // Field type of the row list tag (655360): an int32 byte length followed by the struct.
        private const int StructListType = 10;

        private readonly BinaryReader _reader;
        private readonly Stack<long> _structEnds = new Stack<long>();
        private int _pendingTag;
        private bool _hasPendingValue;

        public DataReader(Stream stream)
        {
            _reader = new BinaryReader(stream, Encoding.UTF8);
        }

        /// <summary>False when the data is too short or does not start with "TABTOY".</summary>
        public bool ReadHeader()
        {
            try
            {
                if (ReadString() != "TABTOY")
                    return false;
                ReadInt32(); // version
                return true;
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        /// <summary>Returns -1 at the end of the current struct, or of the stream outside any struct.</summary>
        public int ReadTag()
        {
            if (_hasPendingValue)
                SkipValue(_pendingTag >> 16);
            long end = _structEnds.Count > 0 ? _structEnds.Peek() : _reader.BaseStream.Length;
            if (_reader.BaseStream.Position >= end)
                return -1;
            _pendingTag = _reader.ReadInt32();
            _hasPendingValue = true;
            return _pendingTag;
        }

        public int ReadInt32()
        {
            _hasPendingValue = false;
            return _reader.ReadInt32();
        }

        public bool ReadBool()
        {
            _hasPendingValue = false;
            return _reader.ReadByte() != 0;
        }

        public string ReadString()
        {
            _hasPendingValue = false;
            return Encoding.UTF8.GetString(_reader.ReadBytes(ReadLength()));
        }

        /// <summary>Inside the handler ReadTag returns -1 at the struct's end, where the position is left.</summary>
        public T ReadStruct<T>(DeserializeHandler<T> handler) where T : new()
        {
            _hasPendingValue = false;
            long end = ReadLength() + _reader.BaseStream.Position;
            var ins = new T();
            _structEnds.Push(end);
            handler(ins, this);
            _structEnds.Pop();
            _hasPendingValue = false;
            if (_reader.BaseStream.Position > end)
                throw new InvalidDataException("tabtoy: struct read past its end");
            _reader.BaseStream.Position = end;
            return ins;
        }

        private void SkipValue(int fieldType)
        {
            _hasPendingValue = false;
            int size;
            switch ((FieldType)fieldType)
            {
                case FieldType.Int32: case FieldType.UInt32: case FieldType.Float: case FieldType.Enum:
                    size = 4; break;
                case FieldType.Int64: case FieldType.UInt64:
                    size = 8; break;
                case FieldType.Bool:
                    size = 1; break;
                case FieldType.String: case FieldType.Struct: case (FieldType)StructListType:
                    size = ReadLength(); break; // read before Position, which then includes the prefix
                default:
                    throw new InvalidDataException("tabtoy: cannot skip field type " + fieldType);
            }
            _reader.BaseStream.Position += size;
        }

        // An int32 byte count that must fit in the data left.
        private int ReadLength()
        {
            int length = _reader.ReadInt32();
            if (length < 0 || length > _reader.BaseStream.Length - _reader.BaseStream.Position)
                throw new EndOfStreamException("tabtoy: length " + length + " runs past the end of the data");
            return length;
        }
    }
}
