namespace melmenex.acpsharp.plcopen
{
    using System;

    using Subplc;

    /// <summary>
    ///  PLC 开放 LDT 类型
    /// </summary>
    public sealed class LDT : PlcOpenBaseType<DateTime>
    {
        private static readonly DateTime customEpoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// general default LDT
        /// </summary>
        public LDT()
        {
        }

        /// <summary>
        /// general LDT with value
        /// </summary>
        public LDT(DateTime value) : base(value)
        {
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// Gtype3Ldateandtime = 0x104B,
        /// </summary>
        public override GTypeClass3 DataType => GTypeClass3.Gtype3Ldateandtime;

        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public override int ByteSize => 8;

        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public override byte[] Marshal()
        {
            // Nanoseconds since 1970-01-01; each tick stands for 100 ns.
            return BitConverter.GetBytes((ulong) ((Value - customEpoch).Ticks * 100));
        }

        /// <summary>
        /// 将字节数组解压到自身对象中
        /// </summary>
        public override void Unmarshal(byte[] buffer, int offset, int length)
        {
            // Precision below 100 ns from the wire is lost in the division by 100.
            Value = customEpoch.AddTicks((long) (BitConverter.ToUInt64(buffer, offset) / 100));
        }
    }
}
