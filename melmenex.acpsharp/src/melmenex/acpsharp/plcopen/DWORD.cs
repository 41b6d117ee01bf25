using System;
using Subplc;

namespace melmenex.acpsharp.plcopen;

/// <summary>
/// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Dword" /> 데이터 형식.<br />
/// PLC의 <see cref="DWORD" /> 과 상호 호환이 가능한 모델.
/// </summary>
public sealed class DWORD : PlcOpenBaseType<uint>
{
    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Dword" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    public DWORD()
    {
    }

    /// <summary>
    /// SP-Link Slave-PLC <see cref="GTypeClass3.Gtype3Dword" /> 데이터 형식 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="value">초기화 값</param>
    public DWORD(uint value) : base(value)
    {
    }

    /// <inheritdoc />
    public override GTypeClass3 DataType => GTypeClass3.Gtype3Dword;

    /// <inheritdoc />
    public override int ByteSize => 4;

    /// <inheritdoc />
    public override byte[] Marshal()
    {
        // Four bytes in host byte order. On a little-endian host, 0x11223344 becomes { 0x44, 0x33,
        // 0x22, 0x11 }.
        return BitConverter.GetBytes(Value);
    }

    /// <inheritdoc />
    public override void Unmarshal(byte[] buffer, int offset, int length)
    {
        // Needs offset + 4 <= buffer.Length, or BitConverter throws. Length is ignored.
        Value = BitConverter.ToUInt32(buffer, offset);
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator uint(DWORD d)
    {
        return d.Value;
    }

    /// <inheritdoc cref="Byte" />
    public static implicit operator DWORD(uint b)
    {
        return new DWORD(b);
    }
}
