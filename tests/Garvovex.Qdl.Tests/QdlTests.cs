using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Garvovex.Qdl;
using Xunit;

namespace Garvovex.Qdl.Tests
{
    public class QdlTests
    {
        /// <summary>
        /// Members of Values are listed in the exact order DeserializesEachDataKind encodes them,
        /// so reordering or inserting one here breaks that byte layout.
        /// </summary>
        const string Schema = @"// test schema
library Test
{
  [bits] enum Mode { MODE_OFF, MODE_ON, MODE_ALL_ON = 5, MODE_NONE = -1 };
  struct Blob;
  struct Inner { int A; String B; };
  typedef Inner InnerList[];
  [role(def=PointDef, val=PointVal)] struct Point { int X; };
  struct Values
  {
    bool Flag; char Ch; byte By; short Sh; int In; int64 Lo; double Do; float Fl;
    String St; Blob Bl; Mode Mo; Mode Bad; Inner Items[]; InnerList List; PointDef P;
    [bn(100..200)] int Late;
  };
  interface IBase { int Count() const; };
  class Doc;
  class Doc : IBase { [aut] Values Get([in] int ix, [out] Doc* other); void Close(); };
};
";

        static QdlDocument Load(string text)
        {
            return new QdlDocument(new MemoryStream(Encoding.UTF8.GetBytes(text)));
        }

        [Fact]
        public void ParsesStructEnumArrayAndClass()
        {
            QdlDocument doc = Load(Schema);

            QdlStruct inner = (QdlStruct)doc.FindType("Inner");
            Assert.Equal(new[] { "A", "B" }, inner.Members.Select(m => m.Name));
            Assert.Equal("String", inner.GetMember("B").Type.Name);
            QdlStruct values = (QdlStruct)doc.FindType("Values");
            Assert.True(values.GetMember("Items").IsArray);
            Assert.Equal(100, values.GetMember("Late").FirstBuildNo);
            Assert.Equal(200, values.GetMember("Late").LastBuildNo);

            QdlEnum mode = (QdlEnum)doc.FindType("Mode");
            Assert.True(mode.IsBits);
            // Value names lose the MODE_ prefix and become Pascal case (MODE_ALL_ON reads as
            // AllOn), and explicit values, negative ones included, are kept.
            Assert.Equal(new[] { "Off:0", "On:1", "AllOn:5", "None:-1" }, mode.Values.Select(v => v.Text + ":" + v.Value));

            Assert.Same(inner, ((QdlArray)doc.FindType("InnerList")).Member);
            // The role property adds two more types, PointDef and PointVal, beside Point itself.
            Assert.Equal("PointDef", ((QdlStruct)doc.FindType("Point")).Def.Name);
            Assert.NotNull(doc.FindType("PointVal"));

            QdlClass klass = (QdlClass)doc.FindType("Doc");
            Assert.Equal(new[] { "Get", "Close" }, klass.Methods.Select(m => m.Name));
            // Inherited methods are numbered first, from 10: Count from IBase is 10, then Get 11
            // and Close 12, in declaration order.
            Assert.Equal("Count", klass.GetMethod(10).Name);
            Assert.Equal("Get", klass.GetMethod(11).Name);
            QdlMethod get = klass.GetMethod(11);
            Assert.Same(values, get.ReturnType);
            Assert.True(get.Parameters.First().IsIn);
            Assert.True(get.Parameters.Last().IsOut);
            // Close returns void, which shows as a null ReturnType.
            Assert.Null(klass.GetMethod(12).ReturnType);
        }

        [Theory]
        [InlineData("library T { struct A { int X } };", "';' expected at '}' on line 1")]
        [InlineData("library T {\n [key] struct A { int X; };\n};", "Property 'key' not allowed")]
        [InlineData("library T { typedef Missing L[]; };", "Missing not found")]
        [InlineData("library T { class C; };", "Never defined")]
        [InlineData("library T { struct A; struct A; };", "Bad Merge")]
        [InlineData("library T { struct A; }; struct B;", "End of file expected")]
        public void RejectsBadSchema(string text, string error)
        {
            // Errors of different types are expected, so only a fragment of the message is
            // checked.
            Exception e = Assert.ThrowsAny<Exception>(() => Load(text));
            Assert.Contains(error, e.Message);
        }

        // Encoders for the stored form: variable-length integers, sized structs with an empty header.
        static byte[] I(long v)
        {
            // One byte holds -64..63 as seven-bit two's complement. Otherwise the first byte is
            // 0x80 plus the low 6 bits and the second byte holds the next 8, which covers only 14
            // bits: 1000 encodes as A8 0F and -100 as 9C FE.
            if (v >= -64 && v < 64)
                return new[] { (byte)(v & 0x7F) };
            return new[] { (byte)(0x80 | (v & 0x3F)), (byte)((v >> 6) & 0xFF) };
        }

        static byte[] Cat(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }
        /// <summary>
        /// S(I(42)) gives 04 00 00 00 2A: the length, then three zero header bytes, then the
        /// members.
        /// </summary>
        static byte[] S(params byte[][] members) { byte[] body = Cat(new byte[] { 0, 0, 0 }, Cat(members)); return Cat(I(body.Length), body); }
        static byte[] Str(string s) { byte[] b = Encoding.UTF8.GetBytes(s); return Cat(I(b.Length), b); }
        /// <summary>
        /// BitConverter writes in host order, so the reversal gives big-endian only on a
        /// little-endian host.
        /// </summary>
        static byte[] BigEndian(byte[] b) { Array.Reverse(b); return b; }

        [Fact]
        public void DeserializesEachDataKind()
        {
            QdlDocument doc = Load(Schema);
            // Ch 0xFF reads back as signed -1, while By 200 stays unsigned. Mo 5 is a declared
            // value, but Bad 9 is not. The second Items entry stops after A. The List entry
            // carries a third member that Inner lacks.
            byte[] bytes = S(
                new byte[] { 1 }, new byte[] { 0xFF }, new byte[] { 200 }, I(-100), I(1000), I(-5),
                BigEndian(BitConverter.GetBytes(2.5)), BigEndian(BitConverter.GetBytes(1.5f)),
                Str("héllo"), Cat(I(3), new byte[] { 7, 8, 9 }), new byte[] { 5 }, new byte[] { 9 },
                Cat(I(2), S(I(1), Str("a")), S(I(2))),
                Cat(I(1), S(I(3), Str("c"), Str("newer member"))),
                S(I(42)), I(7));
            int at = 0;
            // The first argument is null, meaning no session, and the second is the depth limit,
            // as the last check in this test shows.
            QdlData data = doc.FindType("Values").CheckedDeserialize(new QdlRequestContext(null, int.MaxValue), bytes, ref at, 0);

            // Every byte must be consumed, nested lengths included.
            Assert.Equal(bytes.Length, at);
            Assert.IsType<QdlDictionaryData>(data);
            Assert.Equal("true", (string)data["Flag"]);
            Assert.Equal("-1", (string)data["Ch"]);
            Assert.Equal("200", (string)data["By"]);
            Assert.Equal("-100", (string)data["Sh"]);
            Assert.Equal("1000", data["In"].ToJson(false));
            Assert.Equal("-5", (string)data["Lo"]);
            Assert.Equal("2.5", data["Do"].ToJson(false));
            Assert.Equal("1.5", data["Fl"].ToJson(false));
            Assert.Equal("\"héllo\"", data["St"].ToJson(false));
            Assert.Equal(new byte[] { 7, 8, 9 }, data["Bl"].Blob);
            Assert.Equal("AllOn", (string)data["Mo"]);
            Assert.IsType<QdlBadData>(data["Bad"]);
            Assert.Equal("enum[9]", (string)data["Bad"]);
            Assert.IsType<QdlArrayData>(data["Items"]);
            Assert.Equal(2, data["Items"].Count);
            Assert.Equal("a", (string)data["Items"][0]["B"]);
            Assert.Null(data["Items"][1]["B"]);          // ended before B: older data
            Assert.Equal(2, data["List"][0].Count);      // newer member past B: skipped
            Assert.Equal("42", (string)data["P"]["X"]);  // role variant decodes through its master
            Assert.Equal("7", (string)data["Late"]);     // no session: every build's members

            // A struct with roles needs a role; running out of data marks the rest as nothing.
            at = 0;
            Assert.Contains("Role missing", (string)doc.FindType("Point").CheckedDeserialize(new QdlRequestContext(null, 10), S(I(1)), ref at, 0));
            // After a failed struct, the position is set to -1.
            Assert.Equal(-1, at);
            at = 0;
            // The 16 bytes hold the 2-byte length (the body is 76 bytes), the 3 header bytes and
            // the 8 bytes of Flag through Lo. That leaves 3 of Do's 8 bytes.
            QdlData cut = doc.FindType("Values").CheckedDeserialize(new QdlRequestContext(null, 10), bytes.Take(16).ToArray(), ref at, 0);
            Assert.IsType<QdlBadData>(cut["Do"]);
            Assert.Same(QdlData.Nothing, cut["Late"]);
            // The position still moves by the declared length, to 78, past the end of the cut
            // buffer.
            Assert.Equal(bytes.Length, at);

            // Double markers for null and bad values; a depth limit stops decoding.
            at = 0;
            // -1e300 is read as the null marker rather than as a number.
            Assert.Equal("null", (string)doc.FindType("double").CheckedDeserialize(new QdlRequestContext(null, 10), BigEndian(BitConverter.GetBytes(-1e300)), ref at, 0));
            at = 0;
            // Depth 1 over a limit of 0 gives Nothing without reading.
            Assert.Same(QdlData.Nothing, doc.FindType("Inner").CheckedDeserialize(new QdlRequestContext(null, 0), S(I(1)), ref at, 1));
        }
    }
}
