/*
 * Array dimension kinds (one to three) and an interface exposing an array's lengths, element type
 * and first element.
 */
using System;
using Subplc;
namespace melmenex.acpsharp.plcopen
{
    public enum ArrayType
    {
        OneDimensionalArray,
        TwoDimensionalArray,
        ThreeDimensionalArray,
    }

    public interface IARRAY
    {
        int Length { get; }
        int GetLength(int dimension);
        Type ElementType { get; }
        IPlcOpenType FirstElement { get; }
    }

}
