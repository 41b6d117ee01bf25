using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Sint" /> 데이터 형식.<br />
/// PLC의 <see cref="SINT" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class SINT : PlcOpenBaseType<sbyte>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Sint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public SINT()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Sint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public SINT(sbyte value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Sint;

    /// <inheritdoc />
    public override int ByteSize => 1;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // In the default unchecked context the cast keeps the bit pattern, so -1 becomes 0xFF and
        // -128 becomes 0x80.
        return new[] { (byte)Value };
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // The reverse cast restores the sign, so 0xFF reads as -1 and 0x80 as -128. An offset
        // outside the buffer throws.
        Value = (sbyte)buffer[offset];
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator sbyte(SINT d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator SINT(sbyte b)
    {
        return new SINT(b);
    }
}
