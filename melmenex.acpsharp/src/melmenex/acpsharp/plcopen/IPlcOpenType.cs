using Subplc;

namespace melmenex.acpsharp.plcopen
{
    public interface IPlcOpenType
    {
        GTypeClass3 DataType { get; }

        object GetValue();

        /// <summary>
        /// Get the size of data in bytes.
        /// </summary>
        int ByteSize { get; }

        /// <summary>
        /// Get the data in bytes transformed by endianness.
        /// </summary>
        byte[] Marshal();

        /// <summary>
        /// Set the value from those bytes. The source bytes had been transformed by endianness.
        /// </summary>
        /// <param name="buffer"></param>
        void Unmarshal(byte[] buffer);

        /// <summary>
        /// Set the value from those bytes. The source bytes had been transformed by endianness.
        /// </summary>
        /// <param name="buffer"></param>
        void Unmarshal(byte[] buffer, int offset, int length);
        /// <summary>
        /// value must convert to the type named by DataType.
        /// </summary>
        void WriteValue(object value);
    }

    public interface IPlcOpenBaseType<T>: IPlcOpenType
    { 
        /// <summary>
        /// Typed view of the value that GetValue returns as object.
        /// </summary>
        T Value { get; set; }
    }
}
