/*
 * Models a PLC array of one to three dimensions whose elements are PLC types. It keeps each
 * dimension's (start, end) bounds and a C# backing array of matching rank, sized end + 1 per
 * dimension so PLC indices address slots directly. The constructor picks the rank from the number
 * of bound pairs, fills every slot from start to end with a new element, and records the rank in
 * _arrayType, which every later switch reads. Enumeration walks the filled slots in row-major
 * order, last index fastest. ByteSize, Marshal and Unmarshal all use that same walk, so element
 * bytes are packed back to back in that order.
 */
namespace melmenex.acpsharp.plcopen
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Subplc;

    /// <summary>
    /// 定义一个 PLC 开放的数组，在 PLCS 中使用 ARRAY[1..20] OF TYPE 定义
    /// 数组索引总是从 0 开始
    /// </summary>
    public sealed class ARRAY<T> : IARRAY, IPlcOpenType, IEnumerable<T> where T : IPlcOpenType
    {
        /// <summary>
        /// Records which rank was built. Exactly one of the three backing arrays below is non-null,
        /// and each switch in this class reads this field to pick it.
        /// </summary>
        private readonly ArrayType _arrayType;
        /// <summary>
        /// The (start, end) pair for each dimension as passed in. The starts set the lower limit of
        /// every loop, while the ends only fix the backing array sizes.
        /// </summary>
        private readonly (int, int)[] _arrayParameters;
        /// <summary>
        /// String length passed to element creation and used only by the constructor. For STRING or
        /// WSTRING elements, a value of zero or less is replaced by that type's default, e.g. 80
        /// for WSTRING.
        /// </summary>
        private readonly int _strlength;
        /// <summary>
        /// Backing store for rank 1. Its length is end + 1, so slot i is PLC index i.
        /// </summary>
        private readonly T[] _oneDimensionalItems;
        private readonly T[,] _twoDimensionalItems;
        private readonly T[,,] _threeDimensionalItems;

        /// <summary>
        /// 默认一维数组
        /// </summary>
        /// <param name="count">数组个数</param>
        public ARRAY(int count) : this(0, count)
        {
        }
        /// <summary>
        /// 默认一维数组
        /// </summary>
        /// <param name="strLength">如果 type 为 STRING 或 WSTRING 的话指定字符串长度</param>
        /// <param name="count">数组个数</param>
        public ARRAY(int strLength, int count)
            : this(strLength, new (int, int)[] { (0, count - 1) })
        {
        }
        /// <summary>
        /// 指定 type 为 STRING 或 WSTRING 创建数组
        /// </summary>
        /// <param name="arrayParameters">每个元素的 int[2] 表示一个数组维度的起始和结束值，可以定义多个维度的数组</param>
        public ARRAY(params (int, int)[] arrayParameters)
            : this(0, arrayParameters)
        {
        }
        /// <summary>
        /// 指定创建 type 为 STRING 或 WSTRING 的数组
        /// </summary>
        /// <param name="strLength">如果 type 为 STRING 或 WSTRING 的话指定字符串长度</param>
        /// <param name="arrayParameters">每个元素的 int[2] 表示一个数组维度的起始和结束值，可以定义多个维度的数组</param>
        public ARRAY(int strLength, params (int, int)[] arrayParameters)
        {
            // Element types other than STRING and WSTRING keep strLength as given, including the
            // zero passed by the shorter constructors. ARRAY<WSTRING>(5) reaches here with
            // strLength 0 and ends with 80 after the check below.
            _strlength = strLength;
            ElementType = typeof(T);
            if (ElementType == typeof(STRING))
            {
                if (strLength <= 0)
                {
                    _strlength = STRING.DefaultLength;
                }
            }
            else if (ElementType == typeof(WSTRING))
            {
                if (strLength <= 0)
                {
                    _strlength = WSTRING.DefaultLength;
                }
            }
            _arrayParameters = arrayParameters;
            // The rank comes from the number of bound pairs. ARRAY(int count) arrives here with
            // one pair (0, count - 1): count 5 gives (0, 4), and count 0 gives (0, -1), an empty
            // backing array with no elements created.
            int arrayParametersLength = arrayParameters.Length;
            switch (arrayParametersLength)
            {
                case 1:
                    _arrayType = ArrayType.OneDimensionalArray;
                    // Sized end + 1, not end - start + 1, so PLC indices map straight onto slots.
                    // Bounds (1, 20) give 21 slots: the loop fills 1 through 20, and slot 0 keeps
                    // the default of T. A negative start makes the loop index out of range and
                    // throws.
                    _oneDimensionalItems = new T[arrayParameters[0].Item2 + 1];
                    for (int i = _arrayParameters[0].Item1; i < _oneDimensionalItems.Length; i++)
                    {
                        // Each slot receives its own newly created element, built for ElementType
                        // with the resolved string length, so no two slots hold the same element
                        // object.
                        _oneDimensionalItems[i] = (T)StructAlignmentExpand.CreateInstance(ElementType, _strlength);
                    }

                    break;
                case 2:
                    _arrayType = ArrayType.TwoDimensionalArray;
                    // Example: bounds (1, 2) and (0, 3) give a T[3, 4]. The loops below fill rows
                    // 1–2 and columns 0–3, eight elements, and leave row 0 at the default.
                    _twoDimensionalItems = new T[arrayParameters[0].Item2 + 1, arrayParameters[1].Item2 + 1];
                    int rows = _twoDimensionalItems.GetLength(0);
                    int columns = _twoDimensionalItems.GetLength(1);
                    int rowStartIndex = _arrayParameters[0].Item1;
                    int columnStartIndex = _arrayParameters[1].Item1;
                    for (int i = rowStartIndex; i < rows; i++)
                    {
                        for (int j = columnStartIndex; j < columns; j++)
                        {
                            _twoDimensionalItems[i, j] = (T)StructAlignmentExpand.CreateInstance(ElementType, _strlength);
                        }
                    }

                    break;
                case 3:
                    _arrayType = ArrayType.ThreeDimensionalArray;
                    // Same scheme in three dimensions: each extent is end + 1, and the loops start
                    // at each dimension's start. So (0, 1), (0, 1), (2, 3) gives T[2, 2, 4] with 2
                    // × 2 × 2 = 8 filled slots.
                    _threeDimensionalItems = new T[arrayParameters[0].Item2 + 1, arrayParameters[1].Item2 + 1, arrayParameters[2].Item2 + 1];
                    int pagelength = _threeDimensionalItems.GetLength(0);
                    rows = _threeDimensionalItems.GetLength(1);
                    columns = _threeDimensionalItems.GetLength(2);
                    int pagelengthStartIndex = _arrayParameters[0].Item1;
                    rowStartIndex = _arrayParameters[1].Item1;
                    columnStartIndex = _arrayParameters[2].Item1;
                    for (int i = pagelengthStartIndex; i < pagelength; i++)
                    {
                        for (int j = rowStartIndex; j < rows; j++)
                        {
                            for (int k = columnStartIndex; k < columns; k++)
                            {
                                _threeDimensionalItems[i, j, k] = (T)StructAlignmentExpand.CreateInstance(ElementType, _strlength);
                            }
                        }
                    }

                    break;
                // Zero bound pairs (an empty params call) or more than three are rejected here,
                // before any backing array exists.
                default: throw new ArgumentException(Properties.Resources.ArrayDimensionOutOfRange);
            }
        }

        /// <summary>
        /// 获取一维数组索引值，并可以给上面的值赋值
        /// </summary>
        public T this[int index]
        {
            // Indexes the backing array directly with the PLC index, so index ranges over 0 to
            // end, and slots below start return the default of T. On an array of another rank this
            // field is null, and access throws NullReferenceException.
            get => _oneDimensionalItems[index];
            set => _oneDimensionalItems[index] = value;
        }

        /// <summary>
        /// 获取二位数组索引值，如果数据类型为 STRING 或 WSTRING 返回相应长度的字符串
        /// </summary>
        public T this[int index1,int index2]
        {
            // Both indices are raw PLC indices into the rank-2 backing array. Setting replaces the
            // element object at that slot, and later enumeration, ByteSize and Marshal use the
            // replacement.
            get => _twoDimensionalItems[index1, index2];
            set => _twoDimensionalItems[index1, index2] = value;
        }

        /// <summary>
        /// 获取三维数组索引值，并可以给上面的值赋值
        /// </summary>
        public T this[int index1, int index2, int index3]
        {
            // Rank-3 counterpart of the indexers above, with the same raw indexing and the same
            // NullReferenceException when the rank differs.
            get => _threeDimensionalItems[index1, index2, index3];
            set => _threeDimensionalItems[index1, index2, index3] = value;
        }

        /// <summary>
        /// 数组元素的类型
        /// </summary>
        public Type ElementType { get; }

        /// <summary>
        /// 数组的第一个元素
        /// </summary>
        public IPlcOpenType FirstElement
        {
            get
            {
                IPlcOpenType retu;
                switch (_arrayType)
                {
                    case ArrayType.OneDimensionalArray:
                        // Reads the slot at each dimension's start bound, which is the first
                        // element the enumerator yields. For bounds (1, 20) that is slot 1, not
                        // slot 0.
                        retu = _oneDimensionalItems[_arrayParameters[0].Item1];
                        break;

                    case ArrayType.TwoDimensionalArray:
                        retu = _twoDimensionalItems[_arrayParameters[0].Item1, _arrayParameters[1].Item1];
                        break;

                    case ArrayType.ThreeDimensionalArray:
                        retu = _threeDimensionalItems[_arrayParameters[0].Item1, _arrayParameters[1].Item1, _arrayParameters[2].Item1];
                        break;

                    default:
                        retu = null;
                        break;
                }
                return retu;
            }
        }
        /// <summary>
        /// 数组的总个数
        /// </summary>
        public int Length
        {
            get
            {
                int retu;
                switch (_arrayType)
                {
                    case ArrayType.OneDimensionalArray:
                        // Reports the backing array's total slot count, so slots below the start
                        // bounds are included: bounds (1, 20) give 21, while enumeration yields 20
                        // elements.
                        retu = _oneDimensionalItems.Length;
                        break;
                    case ArrayType.TwoDimensionalArray:
                        retu = _twoDimensionalItems.Length;
                        break;
                    case ArrayType.ThreeDimensionalArray:
                        retu = _threeDimensionalItems.Length;
                        break;
                    default:
                        retu = 0;
                        break;
                }
                return retu;
            }
        }
        /// <summary>
        /// Returns the backing extent of the given zero-based dimension, which is that dimension's
        /// end + 1. A dimension at or beyond the rank makes Array.GetLength throw
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetLength(int dimension)
        {
            int retu;
            switch (_arrayType)
            {
                case ArrayType.OneDimensionalArray:
                    retu = _oneDimensionalItems.GetLength(dimension);
                    break;
                case ArrayType.TwoDimensionalArray:
                    retu = _twoDimensionalItems.GetLength(dimension);
                    break;
                case ArrayType.ThreeDimensionalArray:
                    retu = _threeDimensionalItems.GetLength(dimension);
                    break;

                default:
                    retu = 0;
                    break;
            }
            return retu;
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// Gtype3Array = 0x1027,
        /// </summary>
        public GTypeClass3 DataType => GTypeClass3.Gtype3Array;

        /// <summary>
        /// 自身值
        /// </summary>
        public object GetValue()
        {
            // Returns the backing array itself at its own rank, including the unfilled slots below
            // the start bounds. Writes through it change this ARRAY directly.
            object retu;
            switch (_arrayType)
            {
                case ArrayType.OneDimensionalArray:
                    retu = _oneDimensionalItems;
                    break;
                case ArrayType.TwoDimensionalArray:
                    retu = _twoDimensionalItems;
                    break;
                case ArrayType.ThreeDimensionalArray:
                    retu = _threeDimensionalItems;
                    break;
                default:
                    retu = null;
                    break;
            }
            return retu;
        }
        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public int ByteSize
        {
            get
            {
                // Sums each element's own ByteSize over the same ranges the enumerator walks. It
                // is recomputed on every read, so it follows the current elements, including any
                // replaced through the indexers or WriteValue.
                int retu = 0;
                switch (_arrayType)
                {
                    case ArrayType.OneDimensionalArray:
                        for (int i = _arrayParameters[0].Item1; i < _oneDimensionalItems.Length; i++)
                        {
                            retu += _oneDimensionalItems[i].ByteSize;
                        }

                        break;
                    case ArrayType.TwoDimensionalArray:
                        int rows = _twoDimensionalItems.GetLength(0);
                        int columns = _twoDimensionalItems.GetLength(1);
                        int rowStartIndex = _arrayParameters[0].Item1;
                        int columnStartIndex = _arrayParameters[1].Item1;
                        for (int i = rowStartIndex; i < rows; i++)
                        {
                            for (int j = columnStartIndex; j < columns; j++)
                            {
                                retu += _twoDimensionalItems[i, j].ByteSize;
                            }
                        }

                        break;
                    case ArrayType.ThreeDimensionalArray:
                        int pagelength = _threeDimensionalItems.GetLength(0);
                        rows = _threeDimensionalItems.GetLength(1);
                        columns = _threeDimensionalItems.GetLength(2);
                        int pagelengthStartIndex = _arrayParameters[0].Item1;
                        rowStartIndex = _arrayParameters[1].Item1;
                        columnStartIndex = _arrayParameters[2].Item1;
                        for (int i = pagelengthStartIndex; i < pagelength; i++)
                        {
                            for (int j = rowStartIndex; j < rows; j++)
                            {
                                for (int k = columnStartIndex; k < columns; k++)
                                {
                                    retu += _threeDimensionalItems[i, j, k].ByteSize;
                                }
                            }
                        }

                        break;
                }

                return retu;
            }
        }
        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public byte[] Marshal()
        {
            // The buffer is sized from ByteSize first, then each element's bytes are copied in
            // enumeration order at a running offset. If an element's Marshal output runs past the
            // space left in the buffer, Array.Copy throws ArgumentException.
            byte[] marshalData = new byte[ByteSize];
            int length = 0;
            foreach (T item in this)
            {
                byte[] itemValue = item.Marshal();
                Array.Copy(itemValue, 0, marshalData, length, itemValue.Length);
                length += itemValue.Length;
            }
            return marshalData;
        }

        /// <summary>
        /// 将字节数组中的数据解压到自身
        /// </summary>
        public void Unmarshal(byte[] buffer)
        {
            // Reads from the start of buffer. How many bytes are consumed is set by the elements'
            // sizes, not by buffer.Length.
            Unmarshal(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 将字节数组中的数据解压到自身
        /// </summary>
        public void Unmarshal(byte[] buffer, int offset, int length)
        {
            // Walks the elements in the same row-major order Marshal wrote them. Each element
            // reads its own ByteSize bytes from a running position that starts at offset. For
            // example, four 4-byte elements at offset 8 read bytes 8–11, 12–15, 16–19 and 20–23.
            int startPos = offset;
            foreach (T item in this)
            {
                int unmarshalLength = item.ByteSize;
                item.Unmarshal(buffer, startPos, unmarshalLength);
                startPos = startPos + unmarshalLength;
            }
        }
        /// <summary>
        /// 用 value 数组为多为数组赋值
        /// </summary>
        public void WriteValue(object value)
        {
            switch (_arrayType)
            {
                case ArrayType.OneDimensionalArray:
                    // The as cast yields null for anything that is not a T[], and the first
                    // assignment then throws NullReferenceException. The source must also reach
                    // index end, since it is read at the same raw indices.
                    T[] values = value as T[];

                    for (int i = _arrayParameters[0].Item1; i < _oneDimensionalItems.Length; i++)
                    {
                        _oneDimensionalItems[i] = values[i];
                    }

                    break;

                case ArrayType.TwoDimensionalArray:
                    // Copies slot by slot over the filled ranges only, so source entries below the
                    // start bounds are ignored. The source needs an extent of at least end + 1 in
                    // each dimension.
                    T[,] valuestwoD = value as T[,];
                    int rows2D = _twoDimensionalItems.GetLength(0);
                    int columns2D = _twoDimensionalItems.GetLength(1);
                    int rowStartIndex2D = _arrayParameters[0].Item1;
                    int columnStartIndex2D = _arrayParameters[1].Item1;
                    for (int i = rowStartIndex2D; i < rows2D; i++)
                    {
                        for (int j = columnStartIndex2D; j < columns2D; j++)
                        {
                            _twoDimensionalItems[i, j] = valuestwoD[i, j];
                        }
                    }

                    break;

                case ArrayType.ThreeDimensionalArray:
                    // Same rules as the other ranks: a source of another type or rank gives null
                    // and throws, and each filled slot takes the source element at identical
                    // indices.
                    T[,,] valuesthreeD = value as T[,,];
                    int pagelength3D = _threeDimensionalItems.GetLength(0);
                    int rows3D = _threeDimensionalItems.GetLength(1);
                    int columns3D = _threeDimensionalItems.GetLength(2);
                    int pagelengthStartIndex3D = _arrayParameters[0].Item1;
                    int rowStartIndex3D = _arrayParameters[1].Item1;
                    int columnStartIndex3D = _arrayParameters[2].Item1;
                    for (int i = pagelengthStartIndex3D; i < pagelength3D; i++)
                    {
                        for (int j = rowStartIndex3D; j < rows3D; j++)
                        {
                            for (int k = columnStartIndex3D; k < columns3D; k++)
                            {
                                _threeDimensionalItems[i, j, k] = valuesthreeD[i, j, k];
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Non-generic enumeration goes through the generic iterator, so both yield the same order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        /// <summary>
        /// 遍历数组内部数据
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            // An iterator: nothing runs until the first MoveNext, and it reads the backing array
            // live, so indexer writes made during enumeration show up in later elements. The order
            // is row-major with the last index changing fastest, e.g. for (0, 1), (0, 1) it yields
            // [0,0], [0,1], [1,0], [1,1].
            switch (_arrayType)
            {
                case ArrayType.OneDimensionalArray:
                    for (int i = _arrayParameters[0].Item1; i < _oneDimensionalItems.Length; i++)
                    {
                        yield return _oneDimensionalItems[i];
                    }

                    break;

                case ArrayType.TwoDimensionalArray:
                    int rows = _twoDimensionalItems.GetLength(0);
                    int columns = _twoDimensionalItems.GetLength(1);
                    int rowStartIndex = _arrayParameters[0].Item1;
                    int columnStartIndex = _arrayParameters[1].Item1;
                    for (int i = rowStartIndex; i < rows; i++)
                    {
                        for (int j = columnStartIndex; j < columns; j++)
                        {
                            yield return _twoDimensionalItems[i, j];
                        }
                    }

                    break;

                case ArrayType.ThreeDimensionalArray:
                    int pagelength = _threeDimensionalItems.GetLength(0);
                    rows = _threeDimensionalItems.GetLength(1);
                    columns = _threeDimensionalItems.GetLength(2);
                    int pagelengthStartIndex = _arrayParameters[0].Item1;
                    rowStartIndex = _arrayParameters[1].Item1;
                    columnStartIndex = _arrayParameters[2].Item1;
                    for (int i = pagelengthStartIndex; i < pagelength; i++)
                    {
                        for (int j = rowStartIndex; j < rows; j++)
                        {
                            for (int k = columnStartIndex; k < columns; k++)
                            {
                                yield return _threeDimensionalItems[i, j, k];
                            }
                        }
                    }

                    break;
            }
        }

    }

    /// <summary>
    /// A start/end bound pair as a class with public mutable fields. The ARRAY constructors above
    /// take (int, int) tuples instead.
    /// </summary>
    public class ArrayParameter
    {
        public int start;
        public int end;
    }
}
