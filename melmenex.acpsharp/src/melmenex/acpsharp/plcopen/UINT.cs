using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Uint" /> 데이터 형식.<br />
/// PLC의 <see cref="UINT" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class UINT : PlcOpenBaseType<ushort>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Uint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public UINT()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Uint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public UINT(ushort value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Uint;

    /// <inheritdoc />
    public override int ByteSize => 2;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Same two-byte host-order layout as WORD. On a little-endian host, 500 (0x01F4) becomes {
        // 0xF4, 0x01 }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Needs offset + 2 <= buffer.Length, or BitConverter throws. Length is ignored.
        Value = BitConverter.ToUInt16(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator ushort(UINT d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator UINT(ushort b)
    {
        return new UINT(b);
    }
}
