namespace melmenex.acpsharp.plcopen
{
    using Marshaller;

    using Properties;

    using Subplc;

    /// <summary>
    /// PLC 开放的 Unicode 字符串格式，在 PLCS 中表示为 WSTRING，PLCS 宽字符串默认长度为 80,也可以在定义时设置为其它长度。
    /// 在 C# 中使用 WSTRING 需要指定字符串长度，如不指定则长度默认为 80。设置了长度的宽字符串如果赋值超长将会抛出异常。
    /// </summary>
    public sealed class WSTRING : PlcOpenBaseType<string>
    {
        /// <summary>
        /// Length used when no length is given, and also by ARRAY for WSTRING elements whose
        /// requested length is zero or less.
        /// </summary>
        internal const int DefaultLength = 80;

        private readonly int _len;

        private char[] _chars;
        private string _value;

        /// <summary>
        /// general defalut WSTRING
        /// </summary>
        public WSTRING() : this(DefaultLength)
        {
        }

        /// <summary>
        /// general defalut WSTRING with value
        /// </summary>
        public WSTRING(string value) : this(DefaultLength, value)
        {
        }

        /// <summary>
        /// general WSTRING with specifying a length
        /// </summary>
        public WSTRING(int len) : this(len, null)
        {
        }

        ///  <summary>
        ///  general WSTRING with specifying a length and assign value
        /// </summary>
        public WSTRING(int len, string value)
        {
            _len = len;
            Value = value;
        }

        /// <summary>
        /// 具体的 WSTRING 对象值
        /// </summary>
        public override string Value
        {
            get => _value;
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                // A value longer than the fixed length throws rather than being truncated; exactly
                // _len characters is accepted.
                if (value.Length > _len)
                {
                    throw new System.Exception(string.Format(Resources.OutOfStringLength, value.Length, _len));
                }

                // The stored value is always padded to exactly _len characters with '\0', so "AB"
                // with length 4 becomes "AB\0\0" and Value reads back with the padding.
                _chars = new char[_len];
                for (int i = 0; i < _len; i++)
                {
                    _chars[i] = i < value.Length ? value[i] : '\0';
                }

                _value = new string(_chars);
            }
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// Gtype3Wstring,  /* 0x00F8	Wstring (format="utf-16") */
        /// </summary>
        public override GTypeClass3 DataType => GTypeClass3.Gtype3Wstring;

        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public override int ByteSize => StringMarshaller.Unicode.MarshalSize(Value);

        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public override byte[] Marshal()
        {
            return StringMarshaller.Unicode.Marshal(Value);
        }

        /// <summary>
        /// 将字节数组解压到自身对象中
        /// </summary>
        public override void Unmarshal(byte[] buffer, int offset, int length)
        {
            // The decoded text goes through the setter, so text longer than _len throws and
            // shorter text is padded again.
            Value = StringMarshaller.Unicode.Unmarshal(buffer, offset, length);
        }

        /// <summary>
        /// 显/隐 类型转换自动将对象转换为 string
        /// </summary>
        public static implicit operator string(WSTRING d)
        {
            return d.Value;
        }

        /// <summary>
        /// 显/隐 类型转换自动将 string 转换为 WSTRING
        /// </summary>
        public static implicit operator WSTRING(string b)
        {
            return new WSTRING(b);
        }
    }
}
