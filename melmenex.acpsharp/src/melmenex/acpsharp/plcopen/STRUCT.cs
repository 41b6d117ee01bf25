/*
 * Base for user-defined PLC structures. A subclass declares its members as public instance fields
 * of PLC types, and reflection drives everything else. The constructor fills any field still null.
 * ByteSize, Marshal and Unmarshal ask StructAlignmentExpand.GetAligSize for the aligned total size
 * plus a positions array whose entry i is the byte offset of the i-th field. That pairing means
 * positions and GetFields must list the fields in the same order. Gaps between positions stay zero
 * in the marshalled output.
 */
namespace melmenex.acpsharp.plcopen
{
    using System;
    using System.Reflection;

    using Subplc;

    public class STRUCT : IPlcOpenType
    {
        public STRUCT()
        {
            FieldInfo[] fieldInfos = GetType().GetFields(BindingFlags.Instance|BindingFlags.Public);
            foreach (FieldInfo fieldInfo in fieldInfos)
            {
                // C# runs a subclass's field initializers before this base constructor, so only
                // fields left without an initializer are filled here. A STRING field created here
                // gets STRING.DefaultLength; any other length needs an initializer.
                if (fieldInfo.GetValue(this) ==null)
                {
                    fieldInfo.SetValue(this, StructAlignmentExpand.CreateInstance(fieldInfo.FieldType, STRING.DefaultLength));
                }
            }
        }

        /// <summary>
        /// PlcOpen 数据类型
        /// Gtype3Userdef = 0x1029, /* User definition of Date in PLCopen XML */
        /// </summary>
        public GTypeClass3 DataType => GTypeClass3.Gtype3Userdef;

        /// <summary>
        /// 自身值
        /// </summary>
        public object GetValue()
        {
            return this;
        }

        /// <summary>
        /// 自身占用的字节长度
        /// </summary>
        public int ByteSize
        {
            get
            {
                return StructAlignmentExpand.GetAligSize(this,out _);
            }
        }
        /// <summary>
        /// 将自身封装到字符数组中便于传输
        /// </summary>
        public byte[] Marshal()
        {
            byte[] marshalData =new byte[StructAlignmentExpand.GetAligSize(this, out var positions)];
            FieldInfo[]  fieldInfos= GetType().GetFields(BindingFlags.Instance| BindingFlags.Public);
            for (int i = 0; i < fieldInfos.Length; i++)
            {
               // A field whose value does not implement IPlcOpenType becomes null here, and the
               // Marshal call throws NullReferenceException.
               byte[] originaData = (fieldInfos[i].GetValue(this) as IPlcOpenType).Marshal();
               Array.Copy(originaData, 0, marshalData, positions[i], originaData.Length);
            }
            return marshalData;
        }

        /// <summary>
        /// 将字节数组中的数据解压到自身
        /// </summary>
        public void Unmarshal(byte[] buffer)
        {
            Unmarshal(buffer, 0, buffer.Length);
        }
       

        /// <summary>
        /// 将字节数组中的数据解压到自身
        /// </summary>
        public void Unmarshal(byte[] buffer, int offset, int length)
        {
            // A null buffer returns at once and leaves all fields unchanged.
            if (buffer == null)
            {
                return;
            }

            int  byteSize= StructAlignmentExpand.GetAligSize(this, out var positions);
            // The given length must equal the aligned size exactly, or an exception reports both
            // numbers.
            if (byteSize != length)
            {
                throw new Exception(string.Format(Properties.Resources.TypeLengthNotEqualDataLength, byteSize, length));
            }
            FieldInfo[] fieldInfos = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < fieldInfos.Length; i++)
            {
                FieldInfo info = fieldInfos[i];
                IPlcOpenType type = (info.GetValue(this) as IPlcOpenType);
                int unmarshalDataLength = type.ByteSize;
                // Positions are relative to the struct's start, so offset shifts them into buffer.
                // Each field reads only its own ByteSize bytes, skipping padding.
                int startPos = positions[i] + offset;
                type.Unmarshal(buffer, startPos, unmarshalDataLength);
                // Writing the field back keeps the result when the field holds a value type, since
                // GetValue returned a boxed copy.
                info.SetValue(this, type);
            }
        }
        /// <summary>
        /// 用同类型的 value 对象为自身各字段赋值
        /// </summary>
        public void WriteValue(object value)
        {
            // A value of a different runtime type, even a subclass, is ignored without error. A
            // null value throws NullReferenceException.
            if (value.GetType()!= GetType())
            {
                return;
            }

            FieldInfo[] fieldInfos = GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo fieldInfo in fieldInfos)
            {
                // Each field value is assigned as is, without cloning, so reference-type fields
                // end up shared with value.
                fieldInfo.SetValue(this, fieldInfo.GetValue(value));
            }
        }
    }
}
