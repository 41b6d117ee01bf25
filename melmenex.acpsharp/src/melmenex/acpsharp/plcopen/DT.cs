namespace melmenex.acpsharp.plcopen
{
   using System;

   using Subplc;

   /// <summary>
   ///  PLC 开放 DT 类型
   /// </summary>
   public sealed class DT : PlcOpenBaseType<DateTime>
    {
        private static readonly DateTime customEpoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// general default DT
        /// </summary>
        public DT()
        {
        }

        /// <summary>
        /// general DT with value
        /// </summary>
        public DT(DateTime value) : base(value)
        {
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// * 0x1003	32bit quantity representing Date+Time */
        /// Gtype3Dateandtime = 0x1025,
        /// </summary>
        public override GTypeClass3 DataType => GTypeClass3.Gtype3Dateandtime;

        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public override int ByteSize => 4;

        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public override byte[] Marshal()
        {
            // Whole seconds since 1970-01-01 in 4 bytes; milliseconds are dropped.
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
}
