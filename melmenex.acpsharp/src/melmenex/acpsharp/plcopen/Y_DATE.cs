namespace melmenex.acpsharp.plcopen
{
    using System;

    using Subplc;

    /// <summary>
    /// PLC 开放 DATE 类型
    /// </summary>
    public sealed class DATE : PlcOpenBaseType<DateTime>
    {
        /// <summary>
        /// Dates are sent as seconds since 1970-01-01, with the DateTime Kind ignored.
        /// </summary>
        private static readonly DateTime customEpoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// general default DATE
        /// </summary>
        public DATE()
        {
        }

        /// <summary>
        /// general DATE with value
        /// </summary>
        public DATE(DateTime value) : base(value)
        {
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// /* 0x1000	32bit quantity representing date of day */
        /// Gtype3Date = 0x1024,
        /// </summary>
        public override GTypeClass3 DataType => GTypeClass3.Gtype3Date;

        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public override int ByteSize => 4;

        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public override byte[] Marshal()
        {
            // Whole seconds from the epoch as uint; 1970-01-02 gives 86400, and a time of day, if
            // present, is sent as well.
            return BitConverter.GetBytes((uint) (Value - customEpoch).TotalSeconds);
        }

        /// <summary>
        /// 将字节数组解压到自身对象中
        /// </summary>
        public override void Unmarshal(byte[] buffer, int offset, int length)
        {
            Value = customEpoch.AddSeconds(BitConverter.ToUInt32(buffer, offset));
        }
    }

    /// <summary>
    /// PLC 开放 LDATE 类型
    /// </summary>
    public sealed class LDATE : PlcOpenBaseType<DateTime>
    {
        /// <summary>
        /// Same 1970-01-01 epoch as DATE, but measured in nanoseconds.
        /// </summary>
        private static readonly DateTime customEpoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// general defalut LDATE
        /// </summary>
        public LDATE()
        {
        }

        /// <summary>
        /// general LDATE with value
        /// </summary>
        public LDATE(DateTime value) : base(value)
        {
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// Gtype3Ldate = 0x104A
        /// </summary>
        public override GTypeClass3 DataType => GTypeClass3.Gtype3Ldate;

        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public override int ByteSize => 8;

        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public override byte[] Marshal()
        {
            // Ticks * 100 gives nanoseconds since the epoch; 1970-01-01 00:00:01 gives
            // 1,000,000,000.
            return BitConverter.GetBytes(( ulong) ((Value - customEpoch).Ticks * 100));
        }

        /// <summary>
        /// 将字节数组解压到自身对象中
        /// </summary>
        public override void Unmarshal(byte[] buffer, int offset, int length)
        {
            Value = customEpoch.AddTicks((long) (BitConverter.ToUInt64(buffer, offset) / 100));
        }
    }
}
