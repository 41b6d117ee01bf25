/*
 * Computes byte layouts for PLC structures found by reflection. GetAligSize walks a STRUCT's
 * public instance fields and pads each one to an alignment that depends on its kind. It records
 * each field's offset and pads the total to the widest alignment it met. The alignment of arrays
 * and nested structures comes from GetFirstElement, GetFirstElementSize and GetMaxElementSize.
 * These recurse through nested arrays and structures down to a leaf value, and they count STRING
 * as 1 byte wide and WSTRING as 2. CreateInstance builds default values of these types and passes
 * a length only to the string types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;

namespace melmenex.acpsharp.plcopen;

internal static class StructAlignmentExpand
{

    /// <summary>
    /// Keys are exact types. Only STRING and WSTRING use the int argument, as their length, and
    /// every other entry ignores it.
    /// </summary>
    private static readonly Dictionary<Type, Func<int, object>> _factoryMap = new()
    {
    { typeof(BOOL),   _ => new BOOL() },
    { typeof(BYTE),   _ => new BYTE() },
    { typeof(WORD),   _ => new WORD() },
    { typeof(DWORD),  _ => new DWORD() },
    { typeof(LWORD),  _ => new LWORD() },
    { typeof(USINT),  _ => new USINT() },
    { typeof(UINT),   _ => new UINT() },
    { typeof(UDINT),  _ => new UDINT() },
    { typeof(ULINT),  _ => new ULINT() },
    { typeof(SINT),   _ => new SINT() },
    { typeof(INT),    _ => new INT() },
    { typeof(DINT),   _ => new DINT() },
    { typeof(LINT),   _ => new LINT() },
    { typeof(REAL),   _ => new REAL() },
    { typeof(LREAL),  _ => new LREAL() },
    { typeof(STRING), len => new STRING(len) },
    { typeof(WSTRING),len => new WSTRING(len) },
    { typeof(TIME),   _ => new TIME() },
    { typeof(LTIME),  _ => new LTIME() },
    { typeof(DATE),   _ => new DATE() },
    { typeof(LDATE),  _ => new LDATE() },
    };

    /// <summary>
    /// Returns the padded total size and fills offsets with one start offset per field, in the
    /// order reflection returns the fields. Example: BYTE, DINT, INT puts BYTE at 0 and pads DINT
    /// from 1 to 4. INT then sits at 8, giving a running size of 10, and padding to the alignment 4
    /// gives 12 with offsets 0, 4, 8. Every field must hold a non-null IPlcOpenType, because its
    /// ByteSize is read directly.
    /// </summary>
    public static int GetAligSize(this STRUCT host, out List<int> offsets)
    {
        offsets = new List<int>();
        // Starting at 1 makes the final padding loop do nothing for a structure of only byte-wide
        // or string fields.
        int align = 1;
        int currentOffset = 0;
        foreach (var item in host.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            IPlcOpenType plcOpenType = item.GetValue(host) as IPlcOpenType;
            var byteSize = plcOpenType.ByteSize;
            if (plcOpenType is IARRAY)
            {
                // An array aligns like its element, not like its whole size, so an array of DINT
                // aligns to 4 even when it spans 40 bytes.
                int firstElementSize = GetFirstElementSize(plcOpenType);
                if (firstElementSize > align)
                {
                    align = firstElementSize;
                }

                while (currentOffset % firstElementSize != 0)
                {
                    ++currentOffset;
                }

                offsets.Add(currentOffset);
                currentOffset += byteSize;
                // The continue skips the shared Add below, which would otherwise record this field
                // a second time.
                continue;
            }
            else if (plcOpenType is STRUCT structOpenType)
            {
                int maxElementSize = GetMaxElementSize(structOpenType);
                if (maxElementSize > align)
                {
                    align = maxElementSize;
                }

                while (currentOffset % maxElementSize != 0)
                {
                    ++currentOffset;
                }

                offsets.Add(currentOffset);
                currentOffset += byteSize;
                continue;
            }
            else if (plcOpenType is STRING ||
                     plcOpenType is WSTRING ||
                     plcOpenType is BOOL ||
                     plcOpenType is BYTE ||
                     plcOpenType is SINT ||
                     plcOpenType is USINT)
            {
            }
            else
            {
                if (byteSize > align)
                {
                    align = byteSize;
                }

                while (currentOffset % byteSize != 0)
                {
                    ++currentOffset;
                }
            }
            // Byte-wide values and strings reach this point without padding and without raising
            // align, so they can sit at any offset.
            offsets.Add(currentOffset);
            currentOffset += byteSize;
        }

        // Tail padding makes the size a multiple of the widest alignment, so consecutive instances
        // in an array stay aligned.
        while (currentOffset % align != 0)
        {
            ++currentOffset;
        }
        return currentOffset;
    }
    /// <summary>
    /// Descends through first fields and first array elements until it reaches a value that is
    /// neither an array nor a structure. It throws when a structure on the way has no public
    /// instance fields.
    /// </summary>
    public static IPlcOpenType GetFirstElement(this STRUCT host)
    {
        FieldInfo[] fieldInfos = host.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        if (fieldInfos.Length == 0) throw new Exception(host.GetType().FullName + " must contain at least one field member");

        IPlcOpenType plcOpenType = fieldInfos[0].GetValue(host) as IPlcOpenType;
        if (plcOpenType is IARRAY array)
        {
            return GetFirstElement(array);
        }
        else if (plcOpenType is STRUCT subStruct)
        {
            return GetFirstElement(subStruct);
        }
        else
        {
            return plcOpenType;
        }
    }
    /// <summary>
    /// Gives the widest alignment among all fields, including nested structures through the
    /// IPlcOpenType overload. It throws on a structure with no public instance fields.
    /// </summary>
    public static int GetMaxElementSize(this STRUCT host)
    {
        FieldInfo[] fieldInfos = host.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        if (fieldInfos.Length == 0) throw new Exception(host.GetType().FullName + " must contain at least one field member");

        int maxElementSize = 0;
        foreach (var item in fieldInfos)
        {
            IPlcOpenType plcOpenType = item.GetValue(host) as IPlcOpenType;

            // The IPlcOpenType overload below: strings count by character width, 1 or 2, not by
            // their full byte size, also as array elements.
            int size = GetMaxElementSize(plcOpenType);

            if (size > maxElementSize)
                maxElementSize = size;
        }
        return maxElementSize;
    }
    public static IPlcOpenType GetFirstElement(this IARRAY arrray)
    {
        IPlcOpenType firstElement = arrray.FirstElement;
        if (firstElement is IARRAY subArray)
        {
            return GetFirstElement(subArray);
        }
        else if (firstElement is STRUCT subStruct)
        {
            return GetFirstElement(subStruct);
        }
        else
        {
            return firstElement;
        }
    }
    /// <summary>
    /// For an array of structures this uses the widest member of the first element's structure.
    /// Other arrays and structures use the width of their first leaf value, so a structure that
    /// starts with a BYTE and then holds a DINT reports 1 here.
    /// </summary>
    public static int GetFirstElementSize(IPlcOpenType plcOpenType)
    {
        if (plcOpenType is STRUCT structType)
        {
            return (GetFirstElement(structType) is STRING) ? 1 :
                   (GetFirstElement(structType) is WSTRING) ? 2 :
                   GetFirstElement(structType).ByteSize;
        }
        else if (plcOpenType is IARRAY arrayType)
        {
            return (arrayType.FirstElement is STRUCT firstStruct) ? GetMaxElementSize(firstStruct) :
                   (GetFirstElement(arrayType) is STRING) ? 1 :
                   (GetFirstElement(arrayType) is WSTRING) ? 2 :
               GetFirstElement(arrayType).ByteSize;
        }
        else if (plcOpenType is STRING)
        {
            return 1;
        }
        else if (plcOpenType is WSTRING)
        {
            return 2;
        }

        return plcOpenType.ByteSize;

    }
    /// <summary>
    /// For an array only the first leaf value counts, so an array of structures whose first leaf is
    /// a BYTE reports 1 even when a later member is a DINT.
    /// </summary>
    public static int GetMaxElementSize(this IPlcOpenType plcOpenType)
    {
        if (plcOpenType is STRUCT structType)
        {
            return GetMaxElementSize(structType);
        }
        else if (plcOpenType is IARRAY array)
        {
            return (GetFirstElement(array) is STRING) ? 1 :
                   (GetFirstElement(array) is WSTRING) ? 2 :
                   GetFirstElement(array).ByteSize;
        }
        else if (plcOpenType is STRING)
        {
            return 1;
        }
        else if (plcOpenType is WSTRING)
        {
            return 2;
        }

        return plcOpenType.ByteSize;
    }
    /// <summary>
    /// Types not in the map go to Activator.CreateInstance, which needs a public parameterless
    /// constructor, and for those types strLength has no effect.
    /// </summary>
    public static object CreateInstance(this Type type, int strLength = STRING.DefaultLength)
    {
        if (_factoryMap.TryGetValue(type, out var factory))
            return factory(strLength);

        return Activator.CreateInstance(type)!;
    }
}
