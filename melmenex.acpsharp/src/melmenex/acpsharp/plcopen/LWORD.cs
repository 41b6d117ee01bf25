using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Lword" /> 데이터 형식.<br />
/// PLC의 <see cref="LWORD" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class LWORD : PlcOpenBaseType<ulong>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Lword" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public LWORD()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Lword" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public LWORD(ulong value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Lword;

    /// <inheritdoc />
    public override int ByteSize => 8;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Eight bytes in host byte order. On a little-endian host, 1 becomes { 0x01, 0, 0, 0, 0,
        // 0, 0, 0 }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Needs offset + 8 <= buffer.Length, or BitConverter throws. Length is ignored.
        Value = BitConverter.ToUInt64(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator ulong(LWORD d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator LWORD(ulong b)
    {
        return new LWORD(b);
    }
}
