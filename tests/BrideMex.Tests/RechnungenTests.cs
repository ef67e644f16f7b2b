/*
 * Checks how Berechnungen reads the two XML and two PDF invoice layouts into a string array of row
 * fields. Each test writes one file into the target or PDF folder prepared by the constructor. It
 * passes the path to LiesCryptStrs or LiesPDFStrs and compares fixed indexes. The last test lets
 * the main window list all four layouts together with an XML that holds no invoice. Layout 2's
 * comments are produced with Aes so they match what the reader decrypts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using BrideMex;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace BrideMex.Tests
{
    public class RechnungenTests : Ui
    {
        private readonly string ziel, pdf;

        public RechnungenTests()
        {
            ziel = Ordner("Ziel");
            pdf = Ordner("PDF");
            Ini["Optionen", "Ziel"] = ziel;
            Ini["Optionen", "PDFziel"] = pdf;
            Ini["AllgemeinVorgabe", "Update"] = "0";
            // A PDF whose name starts with 1- is expected to show this lab name.
            Ini["Labor1", "Name"] = "Labor Eins";
        }

        /// <summary>AES as Berechnungen.Decrypt expects it, with the program's internal password.</summary>
        private static string Aes(string text)
        {
            // Takes the password from the private static Ptext by reflection. The key is 32 bytes
            // from Rfc2898DeriveBytes over that password, with fixed 16-byte salt and IV arrays,
            // and the ciphertext is returned as Base64.
            string passw = (string)typeof(Berechnungen).GetMethod("Ptext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            using (var aes = System.Security.Cryptography.Aes.Create())
            using (var kd = new Rfc2898DeriveBytes(passw, new byte[16]))
            {
                byte[] b = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(aes.CreateEncryptor(kd.GetBytes(32), new byte[16]).TransformFinalBlock(b, 0, b.Length));
            }
        }

        /// <summary>
        /// Layout 1 keeps plain text in comments: P. holds the encrypted patient, K: a comma list
        /// ending in semicolon fields, and C: three comma values.
        /// </summary>
        private string Form1()
        {
            string datei = ziel + "\\R1.XML";
            File.WriteAllText(datei, "<?xml version=\"1.0\"?>\n"
                + "<Rechnung Laborlieferdatum=\"02.12.2026\" Laborrechnungsnummer=\"R-1\" Gesamtbetrag_netto=\"10.00\" Mehrwertsteuer_gesamt=\"0.70\" Gesamtbetrag_brutto=\"10.70\" Laborname=\"Labor Eins\"><!--XML-Rechnungsdatei aus LordaBex-->\n"
                + "<!--P. " + Verschluesselt("Max Muster") + "-->\n<!--K:praxis@example.org,Kasse,L17;3;O1;O2;-->\n<!--C:R-1,x,1-->\n</Rechnung>\n");
            return datei;
        }

        /// <summary>
        /// Layout 2 carries Aes-encrypted semicolon lists in its K42 and P comments; from P
        /// "7;name;x;KV5" the reader is expected to take the name into field 0 and KV5 into field
        /// 13.
        /// </summary>
        private string Form2()
        {
            string datei = ziel + "\\R2.XML";
            File.WriteAllText(datei, "<?xml version=\"1.0\"?>\n<Rechnung Laborlieferdatum=\"03.12.2026\" Laborrechnungsnummer=\"R-2\" Gesamtbetrag_netto=\"20.00\" Mehrwertsteuer_gesamt=\"1.40\" Gesamtbetrag_brutto=\"21.40\" Laborname=\"Labor Zwei\" Auftragsnummer=\"A9\">\n"
                + "<!--K42:" + Aes("labor@example.org;Privat;X") + "-->\n<!--P:" + Aes("7;Eva Beispiel;x;KV5") + "-->\n</Rechnung>\n");
            return datei;
        }

        /// <summary>
        /// Builds a real one-page A4 PDF with PdfPig and a system TrueType font, with an eP: line
        /// for the patient and an eK: line of semicolon fields. In the default eK, the third field
        /// is expected as the lab name and the second in field 15.
        /// </summary>
        private string Pdf2(string name, string eK = "praxis@example.org;labor@example.org;Labor Zwei")
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddTrueTypeFont(File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"));
            var page = builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4);
            page.AddText("■eP:Eva Beispiel;1·", 10, new UglyToad.PdfPig.Core.PdfPoint(50, 700), font);
            page.AddText("■eK:" + eK + "·", 10, new UglyToad.PdfPig.Core.PdfPoint(50, 680), font);
            string datei = pdf + "\\" + name;
            File.WriteAllBytes(datei, builder.Build());
            return datei;
        }

        [Fact]
        public void XML_Form_1()
        {
            string datei = Form1();
            string[] s = Berechnungen.LiesCryptStrs(datei, 0);
            // Field 3 is L17 from the K comment and field 4 is the fixed text eMail autom.; fields
            // 5 to 10 are date, invoice number, net, VAT, gross and lab. Field 13 takes O1, field
            // 14 the bare file name and field 15 the upper-cased path, and field 17 takes the C
            // comment's third value, 1.
            Assert.Equal(new[] { "Max Muster", "", "", "L17", "eMail autom.", "02.12.2026", "R-1", "10.00", "0.70", "10.70", "Labor Eins" }, s.Take(11));
            Assert.Equal("O1", s[13]);
            Assert.Equal("R1", s[14]);
            Assert.Equal(datei.ToUpper(), s[15]);
            Assert.Equal(new[] { "", "1" }, s.Skip(16).Take(2));
        }

        [Fact]
        public void XML_Form_2()
        {
            string datei = Form2();
            string[] s = Berechnungen.LiesCryptStrs(datei, 0);
            // Unlike layout 1, field 14 here is the path unchanged.
            Assert.Equal(new[] { "Eva Beispiel", "", "", "", "", "03.12.2026", "R-2", "20.00", "1.40", "21.40", "Labor Zwei", "", "", "KV5", datei }, s.Take(15));
        }

        [Fact]
        public void PDF_Form_1()
        {
            // Layout 1 PDFs carry their data in the name: the prefix 1 picks lab 1, Kasse goes to
            // field 13 and the last part becomes the patient, so a stub file is enough.
            string datei = pdf + "\\1-R5-Kasse-Erika.PDF";
            File.WriteAllText(datei, "%PDF");
            string[] s = Berechnungen.LiesPDFStrs(datei, 0);
            Assert.Equal("Erika", s[0]);
            Assert.Equal("Labor Eins", s[10]);
            Assert.Equal("Kasse", s[13]);
            Assert.Equal(datei, s[14]);
            // With no date in the name, field 5 is expected from the file's last access time.
            Assert.Equal(File.GetLastAccessTime(datei).ToShortDateString(), s[5]);
        }

        [Fact]
        public void PDF_Form_2()
        {
            string datei = Pdf2("DTO-5-L12-KV7-a-b-c-d-R99.PDF");
            string[] s = Berechnungen.LiesPDFStrs(datei, 0);
            // Layout 2 PDFs take the date from the creation time, leave the invoice number empty
            // and set the amounts to 0; KV7 in the name goes to field 13.
            Assert.Equal(new[] { "Eva Beispiel", "", "", "", "", File.GetCreationTime(datei).ToShortDateString(), "", "0", "0", "0", "Labor Zwei" }, s.Take(11));
            Assert.Equal("KV7", s[13]);
            Assert.Equal(new FileInfo(datei).FullName, s[14]);
            Assert.Equal("labor@example.org", s[15]);
            // a shorter "■eK:" text leaves the missing fields empty
            Assert.Equal("Eva Beispiel", Berechnungen.LiesPDFStrs(Pdf2("DTO-5-L12-KV7-a-b-c-d-R98.PDF", "praxis@example.org"), 0)[0]);
        }

        [Fact]
        public void Keine_Rechnung_und_kaputtes_PDF()
        {
            string xml = ziel + "\\X.XML", keinPdf = pdf + "\\XY.PDF", kaputt = pdf + "\\DTO-5-L12-KV7-a-b-c-d-R1.PDF";
            File.WriteAllText(xml, "<a><!--nichts--></a>");
            File.WriteAllText(keinPdf, "kein PDF");
            File.WriteAllText(kaputt, "kein PDF");
            // An XML without an invoice comment gives CheckVersion -1 and a null row. Both non-PDF
            // files give null too, and only one message is expected across all four calls.
            Assert.Equal(-1, Berechnungen.CheckVersion(xml));
            Assert.Null(Berechnungen.LiesCryptStrs(xml, 0));
            Assert.Null(Berechnungen.LiesPDFStrs(keinPdf, 0));
            Assert.Null(Berechnungen.LiesPDFStrs(kaputt, 0));
            Assert.Single(Meldungen);
        }

        [Fact]
        public void Das_Hauptfenster_listet_alle_vier_Formen()
        {
            Form1();
            Form2();
            File.WriteAllText(Path.Combine(pdf, "1-R5-Kasse-Erika.PDF"), "%PDF");
            Pdf2("DTO-5-L12-KV7-a-b-c-d-R99.PDF");
            File.WriteAllText(Path.Combine(ziel, "X.XML"), "<a/>");
            string[][] zeilen = null;
            // Sorting by column 7, the file name, fixes the order: layout 1 PDF, layout 2 PDF, R1,
            // R2, then X.XML with empty fields.
            Start(f => zeilen = Zeilen(Feld<DevExpress.XtraGrid.GridControl>(f, "gridControl1")).OrderBy(z => z[7]).ToArray());
            Assert.Equal(new[] { "Erika", "Eva Beispiel", "Max Muster", "Eva Beispiel", "" }, zeilen.Select(z => z[0]));
            Assert.Equal(new[] { "Labor Eins", "Labor Zwei", "Labor Eins", "Labor Zwei", "" }, zeilen.Select(z => z[1]));
            Assert.Equal(new[] { "1-R5-Kasse-Erika.PDF", "DTO-5-L12-KV7-a-b-c-d-R99.PDF", "R1.XML", "R2.XML", "X.XML" }, zeilen.Select(z => z[7]));
            // Column 6 holds the gross amount of R2.
            Assert.Equal("21.40", zeilen[3][6]);
        }
    }
}
