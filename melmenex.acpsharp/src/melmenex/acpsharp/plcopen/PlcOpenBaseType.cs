namespace melmenex.acpsharp.plcopen;

/// <summary>
/// 개방형 PLC 타입 기반 클래스
/// </summary>
/// <typeparam name="T">C#으로 매핑된 타입</typeparam>
public abstract class PlcOpenBaseType<T> : IPlcOpenBaseType<T>
{
    /// <inheritdoc />
    protected PlcOpenBaseType()
    {
    }

    /// <inheritdoc />
    protected PlcOpenBaseType(T value)
    {
        Value = value;
    }

    /// <inheritdoc />
    public abstract Subplc.GTypeClass3 DataType { get; }

    /// <inheritdoc />
    public abstract int ByteSize { get; }

    /// <inheritdoc />
    public abstract byte[] Marshal();

    /// <inheritdoc />
    public abstract void Unmarshal(byte[] buffer, int offset, int length);

    /// <inheritdoc />
    public virtual T Value { get; set; }

    /// <inheritdoc />
    public object GetValue()
    {
        return Value;
    }

    /// <inheritdoc />
    public void Unmarshal(byte[] buffer)
    {
        // Decodes the whole buffer starting at offset 0. A null buffer throws
        // NullReferenceException before the override runs.
        Unmarshal(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Value 타입을 object 형태로 지정
    /// </summary>
    /// <param name="value">값</param>
    public void WriteValue(object value)
    {
        // An object of another type throws InvalidCastException. A null throws
        // NullReferenceException when T is a value type.
        Value = (T)value;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        return Value.ToString();
    }
}
