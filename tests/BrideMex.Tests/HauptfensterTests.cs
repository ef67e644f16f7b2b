using System.IO;
using System.Linq;
using BrideMex;
using Xunit;

namespace BrideMex.Tests
{
    public class HauptfensterTests : Ui
    {
        private const string Rechnung = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<!--XML-Rechnungsdatei aus LordaBex-->\n<!--P. {0}-->\n<Rechnung Laborlieferdatum=\"01.12.2026\" Laborrechnungsnummer=\"R-77\" Gesamtbetrag_netto=\"100.00\" Mehrwertsteuer_gesamt=\"7.00\" Gesamtbetrag_brutto=\"107.00\" Laborname=\"Dentallabor Nord\" />\n";

        private string quelle, ziel, pdf;

        private void Ordner_einrichten()
        {
            quelle = Ordner("Quelle");
            ziel = Ordner("Ziel");
            pdf = Ordner("PDF");
            Ini["Optionen", "Quelle"] = quelle;
            Ini["Optionen", "Ziel"] = ziel;
            Ini["Optionen", "PDFziel"] = pdf;
            Ini["AllgemeinVorgabe", "Update"] = "0";
            Ini["Labor0", "Name"] = "Dentallabor Nord";
            Ini["Labor0", "Pw"] = Verschluesselt("geheim1");
        }

        [Fact]
        public void Start_in_leerem_Ordner_oeffnet_das_Hauptfenster_und_schreibt_Prg_ini()
        {
            string titel = null;
            Start(f => titel = f.Text);
            Assert.Equal("XML-Rechnungen entschlüsseln", titel);
            Assert.True(File.Exists(Path.Combine(Dir, "Prg.ini")));
            Assert.Empty(Meldungen);
        }

        [Fact]
        public void Entschluesseln_macht_aus_XMLS_eine_gelistete_XML()
        {
            Ordner_einrichten();
            string patient = Berechnungen.MkBytesInString(Berechnungen.EncodeBytes(System.Text.Encoding.ASCII.GetBytes("Erika Muster^^")));
            Verschluessle(string.Format(Rechnung, patient), Path.Combine(quelle, "R77.XMLS"), "geheim1");
            Verschluessle("<x/>", Path.Combine(quelle, "FALSCH.XMLS"), "anderes");
            File.WriteAllText(Path.Combine(quelle, "1-R-9.PDF"), "%PDF");
            File.Delete(Path.Combine(Dir, "DTReceive.log"));
            string[][] zeilen = null;
            Start(f =>
            {
                Klick(f, "btnEntschluesseln");
                zeilen = Zeilen(Feld<DevExpress.XtraGrid.GridControl>(f, "gridControl1")).ToArray();
            });
            Assert.True(File.Exists(Path.Combine(ziel, "R77.XML")));
            Assert.False(File.Exists(Path.Combine(quelle, "R77.XMLS")));
            Assert.True(File.Exists(Path.Combine(pdf, "1-R-9.PDF")));
            Assert.Contains(new[] { "Erika Muster", "Dentallabor Nord", "R-77", "01.12.2026", "100.00", "7.00", "107.00", "R77.XML" }, zeilen);
            // wrong password: an error line in the log, no XML, the .XMLS stays
            Assert.False(File.Exists(Path.Combine(ziel, "FALSCH.XML")));
            Assert.True(File.Exists(Path.Combine(quelle, "FALSCH.XMLS")));
            Assert.Contains(Log, l => l.Contains("FALSCH.XMLS;12;"));
        }
    }
}
