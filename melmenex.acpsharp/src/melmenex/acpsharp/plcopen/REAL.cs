using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Real" /> 데이터 형식.<br />
/// PLC의 <see cref="REAL" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class REAL : PlcOpenBaseType<float>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Real" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public REAL()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Real" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public REAL(float value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Real;

    /// <inheritdoc />
    public override int ByteSize => 4;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // IEEE 754 single precision in host order. On a little-endian host, 1.0f becomes { 0x00,
        // 0x00, 0x80, 0x3F }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Reads the four bytes back bit for bit, so NaN and infinity pass through. Offset + 4 must
        // fit in buffer.
        Value = BitConverter.ToSingle(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator float(REAL d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator REAL(float b)
    {
        return new REAL(b);
    }
}
