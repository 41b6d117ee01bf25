using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Word" /> 데이터 형식.<br />
/// PLC의 <see cref="WORD" /> 와 상호 호환이 가능한 모델.
/// </summary>
public sealed class WORD : PlcOpenBaseType<ushort>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Word" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public WORD()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Word" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public WORD(ushort value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Word;

    /// <inheritdoc />
    public override int ByteSize => 2;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Two bytes in host byte order. On a little-endian host, 0x1234 becomes { 0x34, 0x12 }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Needs offset + 2 <= buffer.Length, or BitConverter throws. Length is ignored, and bytes
        // are read in host order.
        Value = BitConverter.ToUInt16(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator ushort(WORD d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator WORD(ushort b)
    {
        return new WORD(b);
    }
}
