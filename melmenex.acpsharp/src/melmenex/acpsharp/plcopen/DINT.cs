using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Dint" /> 데이터 형식.<br />
/// PLC의 <see cref="DINT" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class DINT : PlcOpenBaseType<int>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Dint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public DINT()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Dint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public DINT(int value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Dint;

    /// <inheritdoc />
    public override int ByteSize => 4;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Four bytes, two's complement, in host order. On a little-endian host, 258 becomes {
        // 0x02, 0x01, 0x00, 0x00 }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Needs offset + 4 <= buffer.Length, or BitConverter throws. Length is ignored.
        Value = BitConverter.ToInt32(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator int(DINT d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator DINT(int b)
    {
        return new DINT(b);
    }
}
