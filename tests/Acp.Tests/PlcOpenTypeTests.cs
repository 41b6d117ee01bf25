/*
 * Checks the byte layout of the PLCopen value types without a device. Each case marshals or
 * unmarshals buffers by hand and compares exact bytes, sizes or values. The cases cover
 * little-endian scalars read at an offset, times and dates, fixed-size strings, arrays of one to
 * three dimensions, and the padding rules of STRUCT subclasses.
 */
using System;
using melmenex.acpsharp.plcopen;
using Xunit;

namespace Acp.Tests
{
    public class PlcOpenTypeTests
    {
        [Fact]
        public void ScalarsReadAtAnOffsetAndKeepTheirSign()
        {
            // Byte 0 is never read, so each value depends on its offset: SINT at 1 reads 0xFF as
            // -1, INT at 2 reads FE FF as -2, DINT at 4 reads 01 00 00 00 as 1, and BOOL at 4
            // reads 0x01 as true.
            var buffer = new byte[] { 0xAA, 0xFF, 0xFE, 0xFF, 0x01, 0x00, 0x00, 0x00 };
            var sint = new SINT(); sint.Unmarshal(buffer, 1, 1);
            var i16 = new INT(); i16.Unmarshal(buffer, 2, 2);
            var dint = new DINT(); dint.Unmarshal(buffer, 4, 4);
            var b = new BOOL(); b.Unmarshal(buffer, 4, 1);
            Assert.Equal(-1, sint.Value);
            Assert.Equal(-2, i16.Value);
            Assert.Equal(1, dint.Value);
            Assert.True(b.Value);
            var ltime = new LTIME(); ltime.Unmarshal(new LTIME(TimeSpan.FromMilliseconds(-5)).Marshal());
            Assert.Equal(TimeSpan.FromMilliseconds(-5), ltime.Value);
            Assert.Equal(new byte[] { 0xFE, 0xFF }, new INT(-2).Marshal());
            Assert.Equal(new byte[] { 0 }, new BOOL(false).Marshal());
        }

        [Fact]
        public void TimeAndDatesCountFromTheirEpoch()
        {
            // TIME marshals milliseconds as a four-byte uint. DATE and DT count seconds from
            // 1970-01-01, so the next day is 86400 and 86401 is one second past its midnight.
            Assert.Equal(BitConverter.GetBytes(1500u), new TIME(TimeSpan.FromMilliseconds(1500)).Marshal());
            Assert.Equal(BitConverter.GetBytes(86400u), new DATE(new DateTime(1970, 1, 2)).Marshal());
            var dt = new DT();
            dt.Unmarshal(BitConverter.GetBytes(86401u));
            Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 1), dt.Value);
        }

        [Fact]
        public void StringsArePaddedTerminatedAndRejectTooLongText()
        {
            // STRING(4, "AB") pads Value with NUL to 4 characters and marshals 4 + 1 bytes, the
            // extra byte a terminator; WSTRING(2) uses two bytes per character, so (2 + 1) * 2 =
            // 6.
            var s = new STRING(4, "AB");
            Assert.Equal("AB\0\0", s.Value);
            Assert.Equal(new byte[] { (byte)'A', (byte)'B', 0, 0, 0 }, s.Marshal());
            var w = new WSTRING(2);
            w.Unmarshal(new byte[] { (byte)'x', 0, 0, 0, 0, 0 });
            Assert.Equal("x\0", w.Value);
            Assert.Equal(6, w.ByteSize);
            Assert.Throws<Exception>(() => new STRING(2, "ABC"));
        }

        [Fact]
        public void ArraysCoverOnlyTheirBoundsInOneToThreeDimensions()
        {
            // Bounds are inclusive: (1, 3) holds indices 1 to 3, which is 3 INTs in 6 bytes,
            // marshalled from index 1 with index 2 left at 0.
            var one = new ARRAY<INT>((1, 3));
            one[1] = 1; one[3] = 3;
            Assert.Equal(6, one.ByteSize);
            Assert.Equal(new byte[] { 1, 0, 0, 0, 3, 0 }, one.Marshal());

            // Two dimensions are stored with the last index varying fastest: [0,0], [0,1] and
            // [0,2] take 1, 2 and 3, and [1,0] takes 4.
            var two = new ARRAY<BYTE>((0, 1), (0, 2));
            two.Unmarshal(new byte[] { 1, 2, 3, 4, 5, 6 });
            Assert.Equal((byte)4, two[1, 0].Value);

            // 2 × 2 × 2 BYTEs give 8 bytes; a fourth dimension is rejected with ArgumentException.
            var three = new ARRAY<BYTE>((0, 1), (0, 1), (0, 1));
            Assert.Equal(8, three.ByteSize);
            Assert.Throws<ArgumentException>(() => new ARRAY<BYTE>((0, 1), (0, 1), (0, 1), (0, 1)));
        }

        public class Inner : STRUCT { public BYTE A; public DINT B; }
        public class Scalars : STRUCT { public BYTE A; public DINT B; public BYTE C; }
        public class Nested : STRUCT { public BYTE A; public Inner I; }
        public class WithArrayOfStructs : STRUCT { public BYTE A; public ARRAY<Inner> Items = new ARRAY<Inner>(2); }
        public class Names : STRUCT { public ARRAY<STRING> Items = new ARRAY<STRING>(2); public BYTE B; }
        /// <summary>
        /// The expected size 1 + 2 * 81 + 1 puts N directly after A with no tail padding, so each
        /// default STRING here takes 81 bytes and aligns to 1.
        /// </summary>
        public class WithNames : STRUCT { public BYTE A; public Names N; }

        [Fact]
        public void StructMembersAreAlignedToTheirWidestScalar()
        {
            // A sits at 0, B is aligned to 4 and fills bytes 4 to 7, C sits at 8, and the struct
            // is padded to 12, a multiple of its widest scalar.
            var s = new Scalars();
            s.B.Value = 7; s.C.Value = 9;
            var data = s.Marshal();
            Assert.Equal(12, data.Length);
            Assert.Equal(7, BitConverter.ToInt32(data, 4));
            Assert.Equal(9, data[8]);

            // Nested puts A at 0 and the 8-byte Inner at 4, giving 12; WithArrayOfStructs likewise
            // pads A to 4 and adds two 8-byte Inners, giving 20.
            Assert.Equal(12, new Nested().ByteSize);
            // the array of structs aligns to the struct's widest member, DINT
            Assert.Equal(20, new WithArrayOfStructs().ByteSize);
            // strings in a nested struct's array align to their character width, not their size
            Assert.Equal(1 + 2 * 81 + 1, new WithNames().ByteSize);

            var back = new Scalars();
            back.Unmarshal(data);
            Assert.Equal(9, back.C.Value);
            // A buffer shorter than the 12 bytes the struct needs makes Unmarshal throw.
            Assert.Throws<Exception>(() => back.Unmarshal(new byte[11]));
        }
    }
}
