// Stand-in for iTextSharp (not served by any registry here): PdfReader and PdfTextExtractor
// handing on to PdfPig.
using System;
using System.Text;
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        internal readonly PdfDocument Document;

        public PdfReader(string filename, byte[] ownerPassword)
        {
            string password = ownerPassword == null ? "" : Encoding.ASCII.GetString(ownerPassword);
            Document = PdfDocument.Open(filename, new ParsingOptions { Password = password });
        }

        public void Dispose()
        {
            Document.Dispose();
        }
    }
}

namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        public static string GetTextFromPage(PdfReader reader, int pageNumber)
        {
            // PdfPig's page text runs letters together without the line breaks that iTextSharp's
            // extraction puts between text lines.
            return reader.Document.GetPage(pageNumber).Text;
        }
    }
}
