using System;

namespace melmenex.acpsharp;

/// <summary>
/// Define 속성
/// </summary>
[AttributeUsage(AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
public sealed class PlcDefinitionAttribute : Attribute
{
    /// <summary>
    /// Define 속성
    /// </summary>
    /// <param name="definition">Define</param>
    public PlcDefinitionAttribute(string definition)
    {
        // Stored as given. AllowMultiple lets one struct carry several definitions, each held in
        // its own attribute.
        Definition = definition;
    }

    /// <summary>
    /// Define 문자열
    /// </summary>
    public string Definition { get; }

    /// <inheritdoc />
    public override string ToString()
    {
        // Returns null if the attribute was constructed with null.
        return Definition;
    }
}
