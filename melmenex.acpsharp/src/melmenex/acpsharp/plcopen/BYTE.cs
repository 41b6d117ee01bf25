using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Byte" /> 데이터 형식.<br />
/// PLC의 <see cref="BYTE" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class BYTE : PlcOpenBaseType<byte>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Byte" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public BYTE()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Byte" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public BYTE(byte value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Byte;

    /// <inheritdoc />
    public override int ByteSize => 1;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Returns a new one-element array on each call, so callers may keep or change it.
        return new[] { Value };
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Reads one byte at offset. Length is ignored, and an offset outside the buffer throws
        // IndexOutOfRangeException.
        Value = buffer[offset];
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator byte(BYTE d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator BYTE(byte b)
    {
        return new BYTE(b);
    }
}
