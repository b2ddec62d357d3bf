/*
 * Converts a stream in a given format, such as RTF, to plain text by loading it into a WPF
 * FlowDocument and reading the text range. Any exception during this yields an empty string.
 */
using System;
using System.IO;
using System.Windows.Documents;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.App.Common
{
    public class StreamHelper : IStreamHelper
    {
        public string GetTextFromBinaryFileStream(Stream stream, string dataFormat)
        {                        
            try
            {            
                var doc = new FlowDocument();

                var textRange = new TextRange(doc.ContentStart, doc.ContentEnd);
                textRange.Load(stream, dataFormat);


                return textRange.Text;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
