/*
 * Declares a generic deserialize callback taking an instance and a DataReader, plus table field
 * kinds and log levels.
 */
namespace tabtoy
{
    public delegate void DeserializeHandler<T>(T ins, DataReader reader);

    internal enum FieldType
    {
        None,
        Int32,
        Int64,
        UInt32,
        UInt64,
        Float,
        String,
        Bool,
        Enum,
        Struct,
    }

    public enum LogLevel
    {
        Debug,
        Info,
        Warnning,
        Error,
    }
}
