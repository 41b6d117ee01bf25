using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Bool" /> 데이터 형식.<br />
/// PLC의 <see cref="BOOL" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class BOOL : PlcOpenBaseType<bool>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Bool" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public BOOL()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Bool" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public BOOL(bool value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Bool;

    /// <inheritdoc />
    public override int ByteSize => 1;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // GetBytes(bool) yields a single byte, 1 for true and 0 for false, matching ByteSize.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Any nonzero byte reads as true. The length argument is ignored, and offset must lie
        // inside buffer.
        Value = BitConverter.ToBoolean(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator bool(BOOL d)
    {
        // A null BOOL throws NullReferenceException in this conversion.
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator BOOL(bool b)
    {
        return new BOOL(b);
    }
}
