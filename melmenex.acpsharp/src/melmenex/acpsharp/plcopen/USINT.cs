using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Usint" /> 데이터 형식.<br />
/// PLC의 <see cref="USINT" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class USINT : PlcOpenBaseType<byte>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Usint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public USINT()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Usint" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public USINT(byte value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Usint;

    /// <inheritdoc />
    public override int ByteSize => 1;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Same one-byte layout as BYTE. Only DataType differs, so the PLC type tag decides which
        // class applies.
        return new[] { Value };
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Reads one byte at offset. Length is ignored, and an out-of-range offset throws
        // IndexOutOfRangeException.
        Value = buffer[offset];
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator byte(USINT d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator USINT(byte b)
    {
        return new USINT(b);
    }
}
