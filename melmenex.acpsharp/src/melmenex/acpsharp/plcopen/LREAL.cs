/*
 * Wraps a double as an LREAL value that converts to and from raw bytes with BitConverter, so byte
 * order follows the host machine; implicit conversions let it stand in for double.
 */
using Subplc;
using System;

namespace melmenex.acpsharp.plcopen
{
    public sealed class LREAL : PlcOpenBaseType<double>
    {
        public LREAL()
        { }

        public LREAL(double value) : base(value)
        { }

        public override GTypeClass3 DataType => GTypeClass3.Gtype3Lreal;

        public override int ByteSize => sizeof(double);

        public override byte[] Marshal()
        {
            return BitConverter.GetBytes(Value);
        }

        public override void Unmarshal(byte[] buffer, int offset, int length)
        {
            // Reads exactly eight bytes starting at offset; the length argument is not used.
            Value = BitConverter.ToDouble(buffer, offset);
        }

        public static implicit operator double(LREAL d) => d.Value;
        public static implicit operator LREAL(double b) => new LREAL(b);
    }
}
