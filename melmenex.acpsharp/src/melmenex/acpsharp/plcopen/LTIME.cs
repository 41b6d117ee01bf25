namespace melmenex.acpsharp.plcopen
{
    using System;

    using Subplc;

    /// <summary>
    ///  PLC 开放 LTIME 类型
    /// </summary>
    public sealed class LTIME : PlcOpenBaseType<TimeSpan>
    {
        /// <summary>
        /// general default LTIME
        /// </summary>
        public LTIME()
        {
        }

        /// <summary>
        /// general LTIME with value
        /// </summary>
        public LTIME(TimeSpan value) : base(value)
        {
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// Gtype3Ltime,    /* 64 bit duration */
        /// </summary>
        public override GTypeClass3 DataType => GTypeClass3.Gtype3Ltime;

        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public override int ByteSize => 8;

        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public override byte[] Marshal()
        {
            // One tick is 100 ns, so Ticks * 100 gives nanoseconds; 1 ms = 10,000 ticks becomes
            // 1,000,000.
            return BitConverter.GetBytes(Value.Ticks * 100);
        }

        /// <summary>
        /// 将字节数组解压到自身对象中
        /// </summary>
        public override void Unmarshal(byte[] buffer, int offset, int length)
        {
            // Dividing by 100 turns nanoseconds back into ticks, so precision below 100 ns is
            // lost.
            Value = TimeSpan.FromTicks(BitConverter.ToInt64(buffer, offset) / 100);
        }
    }
}
