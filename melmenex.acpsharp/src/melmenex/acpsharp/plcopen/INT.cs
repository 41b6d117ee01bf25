using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Int" /> 데이터 형식.<br />
/// PLC의 <see cref="INT" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class INT : PlcOpenBaseType<short>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Int" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public INT()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Int" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public INT(short value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Int;

    /// <inheritdoc />
    public override int ByteSize => 2;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Two bytes, two's complement, in host order. On a little-endian host, -2 becomes { 0xFE,
        // 0xFF }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Needs offset + 2 <= buffer.Length, or BitConverter throws. Length is ignored.
        Value = BitConverter.ToInt16(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator short(INT d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator INT(short b)
    {
        return new INT(b);
    }
}
