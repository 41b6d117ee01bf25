namespace melmenex.acpsharp.plcopen
{
    using System;

    using Subplc;

    /// <summary>
    /// PLC 开放 TIME 类型
    /// </summary>
    public sealed class TIME : PlcOpenBaseType<TimeSpan>
    {
        /// <summary>
        /// general defalut TIME
        /// </summary>
        public TIME()
        {
        }

        /// <summary>
        /// general TIME with value
        /// </summary>
        public TIME(TimeSpan value) : base(value)
        {
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// Gtype3Time = 0x0006,    /* 32 bit duration (sign.unspecif) */
        /// </summary>
        public override GTypeClass3 DataType => GTypeClass3.Gtype3Time;

        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public override int ByteSize => 4;

        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public override byte[] Marshal()
        {
            // Whole milliseconds in an unsigned 32-bit value; the fraction is dropped, and a
            // negative duration does not keep its sign.
            return BitConverter.GetBytes((uint) Value.TotalMilliseconds);
        }

        /// <summary>
        /// 将字节数组解压到自身对象中
        /// </summary>
        public override void Unmarshal(byte[] buffer, int offset, int length)
        {
            // Reads 4 bytes at offset in host byte order; length is not used.
            Value = TimeSpan.FromMilliseconds(BitConverter.ToUInt32(buffer, offset));
        }
    }
}
