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
        private long _end;       // where the current table or struct ends
        private int _pendingTag; // the last tag read while its value is unread, else 0

        public DataReader(Stream stream)
        {
            _reader = new BinaryReader(stream, Encoding.UTF8);
            _end = stream.Length;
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

        /// <summary>Returns -1 at the end of the current table or struct.</summary>
        public int ReadTag()
        {
            if (_pendingTag != 0)
                SkipValue(_pendingTag >> 16);
            if (_reader.BaseStream.Position >= _end)
                return -1;
            _pendingTag = _reader.ReadInt32();
            return _pendingTag;
        }

        public int ReadInt32()
        {
            _pendingTag = 0;
            return _reader.ReadInt32();
        }

        public bool ReadBool()
        {
            _pendingTag = 0;
            return _reader.ReadByte() != 0;
        }

        public string ReadString()
        {
            return Encoding.UTF8.GetString(_reader.ReadBytes(ReadInt32()));
        }

        /// <summary>The handler reads the struct's tags, ReadTag giving -1 at its length; reading goes on after it.</summary>
        public T ReadStruct<T>(DeserializeHandler<T> handler) where T : new()
        {
            long outerEnd = _end;
            int length = ReadInt32();
            _end = _reader.BaseStream.Position + length;
            var ins = new T();
            handler(ins, this);
            _reader.BaseStream.Position = _end;
            _end = outerEnd;
            return ins;
        }

        private void SkipValue(int fieldType)
        {
            int size;
            switch ((FieldType)fieldType)
            {
                case FieldType.Int64: case FieldType.UInt64:
                    size = 8; break;
                case FieldType.Bool:
                    size = 1; break;
                case FieldType.String: case FieldType.Struct: case (FieldType)StructListType:
                    size = ReadInt32(); break; // read before Position, which then includes the prefix
                default: // Int32, UInt32, Float, Enum
                    size = 4; break;
            }
            _pendingTag = 0;
            _reader.BaseStream.Position += size;
        }
    }
}
