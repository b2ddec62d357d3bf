using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Garvovex.QvwLibrary.Tests
{
    public class QvwFileTests
    {
        [Fact]
        public void ReadsContainerTableOfContents()
        {
            // The folder is fixed and reused, and the document is overwritten on each run.
            string dir = Path.Combine(Path.GetTempPath(), "Garvovex.QvwLibrary.Tests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "toc.qvw");
            QvwTestDocument.Write(path, false,
                new KeyValuePair<string, byte[]>("Image1.PNG", QvwTestDocument.Image),
                new KeyValuePair<string, byte[]>("notes.txt", new byte[] { 65, 66 }));

            var file = new QvwFile(path, false);

            Assert.Empty(file.Errors);
            Assert.Equal(new[] { "Image1.PNG", "notes.txt" }, file.Toc.Select(e => e.FileName));
            Assert.Equal(QvwTestDocument.Image, file.Toc.First().GetBytes());
            Assert.Equal(new[] { ".png", ".txt" }, file.GetExtensions());
            // 256 plus the 7 and 2 content bytes gives 265; the 512 bytes of the table of contents
            // are not part of it.
            Assert.Equal(256 + QvwTestDocument.Image.Length + 2, file.EfsSize);
            // The names come from the properties block, and the expressions from the last data
            // part, matched by position.
            Assert.Equal(new[] { "vToday", "vRegion" }, file.Variables.Select(v => v.Name));
            Assert.Equal("=Today()", file.Variables[0].Expression);

            // The layout the document's properties describe.
            var sheet = file.GetLayout().Sheets.Single();
            Assert.Equal("SH01", sheet.Id);
            Assert.Equal(new[] { "LB01", "TX01" }, sheet.Objects.Select(o => o.Id));
            // 500 is TX01's left of 300 plus its width of 200.
            Assert.Equal(500, sheet.Width);

            // Without a root block ending in EXEX, opening fails with EfsException.
            File.WriteAllBytes(path, new byte[100]);
            Assert.Throws<EfsException>(() => new QvwFile(path, false));
        }
    }
}
