using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Ulint" /> 데이터 형식.<br />
/// PLC의 <see cref="ULINT" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class ULINT : PlcOpenBaseType<ulong>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Ulint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public ULINT()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Ulint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public ULINT(ulong value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Ulint;

    /// <inheritdoc />
    public override int ByteSize => 8;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Eight bytes in host order, the same layout as LWORD.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // A null or empty buffer leaves Value unchanged instead of throwing. Any other buffer
        // still needs offset + 8 <= buffer.Length, and length is ignored.
        if (buffer == null || buffer.Length == 0)
            return;

        Value = BitConverter.ToUInt64(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator ulong(ULINT d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator ULINT(ulong b)
    {
        return new ULINT(b);
    }
}
