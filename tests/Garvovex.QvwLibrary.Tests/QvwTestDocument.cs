using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Garvovex.QvwLibrary.Tests
{
    /// <summary>
    /// Writes a small document by the rules QvwFile reads: the header, the compressed AllProperties block
    /// (two variables, one sheet, a list box and an image text object), both data parts, no bookmarks,
    /// then the container: the embedded files, their table of contents and the root block ending in EXEX.
    /// </summary>
    public static class QvwTestDocument
    {
        public static readonly byte[] Image = { 0x89, (byte)'P', (byte)'N', (byte)'G', 1, 2, 3 };

        public static void Write(string path, bool sectionAccess, params KeyValuePair<string, byte[]>[] files)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            w.Write((short)6000); w.Write((short)1); w.Write((short)0); w.Write((short)12);
            // The properties block is written deflated whatever this field says.
            w.Write(0);                          // no compression
            w.Write((byte)3); w.Write((byte)5);  // scramble
            w.Write(false); w.Write(0);

            var deflated = new MemoryStream();
            // The stream is left open so it can be read after disposal, and disposal flushes the
            // final deflate block before Length is read.
            using (var deflate = new DeflateStream(deflated, CompressionMode.Compress, true))
            {
                byte[] props = AllProperties();
                deflate.Write(props, 0, props.Length);
            }
            // The length counts the two zlib header bytes written ahead of the raw deflate data.
            w.Write((int)deflated.Length + 2); w.Write((byte)0x78); w.Write((byte)0x9C); w.Write(deflated.ToArray());

            // With section access, only the first part's key count becomes 1, and QvExport rejects
            // that with exit code 2.
            DataPart(w, false, sectionAccess ? 1 : 0);
            DataPart(w, true, 0);
            w.Write(0);                          // bookmarks

            var offsets = new List<long>();
            foreach (var file in files)
            {
                // Files are packed back to back right after the bookmarks, and each offset is
                // taken just before its bytes.
                offsets.Add(stream.Position);
                w.Write(file.Value);
            }
            long tocOffset = stream.Position;
            for (int i = 0; i < files.Length; i++)
            {
                var name = new byte[224];
                // Names are zero-padded to 224 bytes. CopyTo throws if a name's UTF-8 form is
                // longer than that.
                Encoding.UTF8.GetBytes(files[i].Key).CopyTo(name, 0);
                w.Write(name); w.Write(0L); w.Write(0L); w.Write(0); w.Write(0);
                w.Write((uint)offsets[i]); w.Write((uint)files[i].Value.Length);
                // 224 name bytes plus 32 bytes of fields already fill 256, so this pad is empty.
                w.Write(new byte[256 - 224 - 32]);
            }
            // Forty bytes of fields, padding to 252, then EXEX make a 256-byte root block that
            // ends the file.
            w.Write((uint)tocOffset); w.Write((uint)(256 * files.Length)); w.Write(0); w.Write(0);
            w.Write(0L); w.Write(0L); w.Write(0L);
            w.Write(new byte[252 - 40]);
            w.Write(Encoding.ASCII.GetBytes("EXEX"));
            File.WriteAllBytes(path, stream.ToArray());
        }

        static void DataPart(BinaryWriter w, bool last, int keys)
        {
            w.Write(0); w.Write(keys);
            w.Write(0); w.Write(0);              // tables, synth steps
            w.Write(0); w.Write(0);
            if (last)
            {
                w.Write(2);
                foreach (var expression in new[] { "=Today()", "North" })
                {
                    w.Write((byte)0);
                    // The length is one byte, and a character count equals the UTF-8 byte count
                    // only for ASCII, which these expressions are.
                    w.Write((byte)expression.Length); w.Write(Encoding.UTF8.GetBytes(expression));
                    w.Write((byte)0); w.Write(0.0); w.Write(0); w.Write(0);
                }
            }
            w.Write(new byte[3]);                // three empty strings
        }

        // Property values: variable-length integers, sized structs with an empty header, counted arrays.
        static byte[] I(long v)
        {
            // The three-byte form holds 5+8+8 bits. 1200 encodes as B0 12 and 10000 as D0 38 01.
            if (v >= -64 && v < 64)
                return new[] { (byte)(v & 0x7F) };
            if (v >= -8192 && v < 8192)
                return new[] { (byte)(0x80 | (v & 0x3F)), (byte)((v >> 6) & 0xFF) };
            return new[] { (byte)(0xC0 | (v & 0x1F)), (byte)((v >> 5) & 0xFF), (byte)((v >> 13) & 0xFF) };
        }

        static byte[] Cat(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }
        static byte[] S(params byte[][] members) { byte[] body = Cat(new byte[] { 0, 0, 0 }, Cat(members)); return Cat(I(body.Length), body); }
        static byte[] A(params byte[][] items) { return Cat(I(items.Length), Cat(items)); }
        static byte[] Str(string s) { byte[] b = Encoding.UTF8.GetBytes(s); return Cat(I(b.Length), b); }
        static byte[] Rect(int left, int top) { return S(I(left), I(top), I(200), I(100)); }

        static byte[] Frame(string id, string title, int left, int top)
        {
            return S(Str(id), S(Str(title)), Rect(left, top), Rect(0, 0), new byte[] { 0 }, I(1), S(Str("Arial"), I(10000)));
        }

        static byte[] AllProperties()
        {
            byte[] listBox = S(S(Frame("LB01", "Region", 10, 20)), S(Str("Region")));
            byte[] image = S(S(Frame("TX01", "", 300, 20), S(Str("")), Cat(I(Image.Length), Image)));
            // The stored id keeps the Document\ prefix. The reader reports SH01, and QvExport
            // names the file SH01.sheet.json, while app.json keeps the full string.
            byte[] sheet = S(Str("Document\\SH01"), Str("Main"), I(0),
                A(S(Str("LB01"), Rect(10, 20), Rect(0, 0), new byte[] { 0 }, I(1)),
                  S(Str("TX01"), Rect(300, 20), Rect(0, 0), new byte[] { 0 }, I(2))));
            // Slots are positional: list boxes sit in the fifth array and text objects in the
            // eighth.
            byte[] pool = S(A(), A(), A(), A(), A(listBox), A(), A(), A(image));
            // 1200 is read back as BuildNumber in app.json.
            return S(I(1200), S(Str("Sales")), A(S(Str("vToday")), S(Str("vRegion"))), A(S(sheet)), S(pool));
        }
    }
}
