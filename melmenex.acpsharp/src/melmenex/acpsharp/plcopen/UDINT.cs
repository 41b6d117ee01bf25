using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Udint" /> 데이터 형식.<br />
/// PLC의 <see cref="UDINT" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class UDINT : PlcOpenBaseType<uint>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Udint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public UDINT()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Udint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public UDINT(uint value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Udint;

    /// <inheritdoc />
    public override int ByteSize => 4;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Four bytes in host order. On a little-endian host, 70000 (0x00011170) becomes { 0x70,
        // 0x11, 0x01, 0x00 }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Needs offset + 4 <= buffer.Length, or BitConverter throws. Length is ignored.
        Value = BitConverter.ToUInt32(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator uint(UDINT d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator UDINT(uint b)
    {
        return new UDINT(b);
    }
}
