using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Lint" /> 데이터 형식.<br />
/// PLC의 <see cref="LINT" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class LINT : PlcOpenBaseType<long>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Lint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public LINT()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Lint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public LINT(long value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Lint;

    /// <inheritdoc />
    public override int ByteSize => 8;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Eight bytes, two's complement, in host order. On a little-endian host, 256 becomes {
        // 0x00, 0x01, 0, 0, 0, 0, 0, 0 }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Needs offset + 8 <= buffer.Length, or BitConverter throws. Length is ignored.
        Value = BitConverter.ToInt64(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator long(LINT d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator LINT(long b)
    {
        return new LINT(b);
    }
}
