/*
 * Drives the main window end to end. Each test points the ini at fresh source, target and PDF
 * folders, writes encrypted .XMLS inputs with lab 0's password and opens the window through Start.
 * It then clicks buttons or raises events on controls looked up by name. Afterwards it checks
 * which files moved between folders, which grid rows appear and which log entries were written.
 * Ordner_einrichten must run before Xmls, because Xmls builds its path from the quelle field that
 * Ordner_einrichten sets.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrideMex;
using DevExpress.XtraGrid;
using Xunit;

namespace BrideMex.Tests
{
    public class HauptfensterTests : Ui
    {
        /// <summary>
        /// Composite format string: {0} receives the encrypted patient text for the P. comment, and
        /// the attributes supply the lab, invoice number, delivery date and the net, VAT and gross
        /// amounts that the grid row is expected to show.
        /// </summary>
        private const string Rechnung = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<!--XML-Rechnungsdatei aus LordaBex-->\n<!--P. {0}-->\n<Rechnung Laborlieferdatum=\"01.12.2026\" Laborrechnungsnummer=\"R-77\" Gesamtbetrag_netto=\"100.00\" Mehrwertsteuer_gesamt=\"7.00\" Gesamtbetrag_brutto=\"107.00\" Laborname=\"Dentallabor Nord\" />\n";

        /// <summary>
        /// Null until Ordner_einrichten assigns them; each test calls it first.
        /// </summary>
        private string quelle, ziel, pdf;

        private void Ordner_einrichten()
        {
            quelle = Ordner("Quelle");
            ziel = Ordner("Ziel");
            pdf = Ordner("PDF");
            // Lab 0's password is the one that decrypts every .XMLS written by Xmls, so a file
            // encrypted with a different password is expected to fail; Update=0 keeps the startup
            // update check from running.
            Ini["Optionen", "Quelle"] = quelle;
            Ini["Optionen", "Ziel"] = ziel;
            Ini["Optionen", "PDFziel"] = pdf;
            Ini["AllgemeinVorgabe", "Update"] = "0";
            Ini["Labor0", "Name"] = "Dentallabor Nord";
            Ini["Labor0", "Pw"] = Verschluesselt("geheim1");
        }

        /// <summary>
        /// Writes a minimal encrypted document with lab 0's password under the given name in the
        /// source folder and returns its full path.
        /// </summary>
        private string Xmls(string name)
        {
            string datei = Path.Combine(quelle, name);
            Verschluessle("<x/>", datei, "geheim1");
            return datei;
        }

        [Fact]
        public void Zwischenspeichern_kopiert_Sichern_bewahrt_vor_dem_Loeschen()
        {
            Ordner_einrichten();
            string xml2 = Ordner("XML2"), pdf2 = Ordner("PDF2");
            // zwSave with the two copy paths is expected to copy each decrypted XML and each PDF
            // into XML2 and PDF2; Bck=1 makes deletion move files into BAK subfolders.
            Ini["Optionen", "zwSave"] = "1";
            Ini["Optionen", "copyPfadXML"] = xml2;
            Ini["Optionen", "copyPfadPDF"] = pdf2;
            Ini["BACKUP", "Bck"] = "1";
            // The encrypted bytes are read now so the BAK copy can later be compared byte for
            // byte.
            byte[] neu = File.ReadAllBytes(Xmls("A.XMLS"));
            // older backups of the same name are replaced
            File.WriteAllText(Path.Combine(Ordner("Quelle/BAK"), "A.XMLS"), "alt");
            File.WriteAllText(Path.Combine(Ordner("Ziel/BAK"), "A.XML"), "alt");
            File.WriteAllText(Path.Combine(quelle, "1-A-1.PDF"), "%PDF");
            Start(f =>
            {
                Klick(f, "btnEntschluesseln");
                GridControl grid = Feld<GridControl>(f, "gridControl1");
                // Column 7 holds the file name; making that row's first cell current makes it the
                // target of btnLoeschen.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[7].Value == "A.XML").Cells[0];
                Klick(f, "btnLoeschen");
                Assert.DoesNotContain(Zeilen(grid), z => z[7] == "A.XML");
            });
            Assert.True(File.Exists(Path.Combine(xml2, "A.XML")));
            Assert.True(File.Exists(Path.Combine(pdf2, "1-A-1.PDF")));
            // With Bck on, the BAK files replace the "alt" placeholders: the source BAK gets the
            // encrypted original and the target BAK gets the decrypted text, while both live
            // copies are gone.
            Assert.Equal(neu, File.ReadAllBytes(Path.Combine(quelle, "BAK", "A.XMLS")));
            Assert.False(File.Exists(Path.Combine(quelle, "A.XMLS")));
            Assert.False(File.Exists(Path.Combine(ziel, "A.XML")));
            Assert.Equal("<x/>", File.ReadAllText(Path.Combine(ziel, "BAK", "A.XML")));
        }

        [Fact]
        public void Automatisch_holen_Ziehen_und_Doppelklick()
        {
            Ordner_einrichten();
            // AutoHolen with Min=15 is expected to enable timer1 at 15 × 60000 = 900000 ms.
            Ini["Optionen", "AutoHolen"] = "True";
            Ini["Optionen", "Min"] = "15";
            Xmls("T.XMLS");
            string gezogen = Path.Combine(Ordner("Ablage"), "D.XMLS");
            Verschluessle("<d/>", gezogen, "geheim1");
            string titel = null;
            string[] zeilen = null;
            Start(f =>
            {
                Timer timer = Feld<Timer>(f, "timer1");
                Assert.True(timer.Enabled);
                Assert.Equal(15 * 60000, timer.Interval);
                // Raising OnTick directly runs the automatic fetch at once instead of waiting for
                // the interval.
                Ereignis(timer, "OnTick", System.EventArgs.Empty);
                Assert.True(File.Exists(Path.Combine(ziel, "T.XML")));

                // Dropping an .XMLS from an unrelated folder is expected to decrypt it into the
                // target folder, just like a fetched file.
                Ereignis(f, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { gezogen }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.True(File.Exists(Path.Combine(ziel, "D.XML")));

                GridControl grid = Feld<GridControl>(f, "gridControl1");
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[7].Value == "D.XML").Cells[0];
                // The callback given to Dann is expected to run on the window that the double
                // click opens; it copies the title and list lines into locals, because the window
                // is gone once Start returns.
                Dann(p =>
                {
                    titel = p.Text;
                    zeilen = Feld<ListBox>(p, "listBoxControl1").Items.Cast<string>().ToArray();
                });
                Ereignis(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, grid.CurrentCell.RowIndex));
            });
            // The viewer's title ends with the file name, and its list holds the decrypted content
            // line by line.
            Assert.EndsWith("D.XML", titel);
            Assert.Equal(new[] { "<d/>" }, zeilen);
        }

        [Fact]
        public void Start_in_leerem_Ordner_oeffnet_das_Hauptfenster_und_schreibt_Prg_ini()
        {
            string titel = null;
            // With no folders or ini prepared, startup must still show the main window, write
            // Prg.ini into Dir and raise no message.
            Start(f => titel = f.Text);
            Assert.Equal("XML-Rechnungen entschlüsseln", titel);
            Assert.True(File.Exists(Path.Combine(Dir, "Prg.ini")));
            Assert.Empty(Meldungen);
        }

        [Fact]
        public void Entschluesseln_macht_aus_XMLS_eine_gelistete_XML()
        {
            Ordner_einrichten();
            // The patient name is encrypted into the template so the row's first column shows it
            // decrypted; FALSCH.XMLS is encrypted with another password to force a failure.
            Verschluessle(string.Format(Rechnung, Verschluesselt("Erika Muster")), Path.Combine(quelle, "R77.XMLS"), "geheim1");
            Verschluessle("<x/>", Path.Combine(quelle, "FALSCH.XMLS"), "anderes");
            File.WriteAllText(Path.Combine(quelle, "1-R-9.PDF"), "%PDF");
            // Removing any earlier log keeps older entries from mixing with those written by this
            // run.
            File.Delete(Path.Combine(Dir, "DTReceive.log"));
            string[][] zeilen = null;
            Start(f =>
            {
                Klick(f, "btnEntschluesseln");
                zeilen = Zeilen(Feld<GridControl>(f, "gridControl1")).ToArray();
            });
            Assert.True(File.Exists(Path.Combine(ziel, "R77.XML")));
            Assert.False(File.Exists(Path.Combine(quelle, "R77.XMLS")));
            Assert.True(File.Exists(Path.Combine(pdf, "1-R-9.PDF")));
            // The expected row in column order: patient, lab, invoice number, delivery date, net,
            // VAT, gross, file name.
            Assert.Contains(new[] { "Erika Muster", "Dentallabor Nord", "R-77", "01.12.2026", "100.00", "7.00", "107.00", "R77.XML" }, zeilen);
            // wrong password: an error line in the log, no XML, the .XMLS stays
            Assert.False(File.Exists(Path.Combine(ziel, "FALSCH.XML")));
            Assert.True(File.Exists(Path.Combine(quelle, "FALSCH.XMLS")));
            Assert.Contains(Log, l => l.Contains("FALSCH.XMLS;12;"));
            // a PDF that can't be moved stays in the source folder
            Ini["Optionen", "PDFziel"] = Path.Combine(Dir, "fehlt");
            File.WriteAllText(Path.Combine(quelle, "1-R-8.PDF"), "%PDF");
            // A second start on the same folders, where only the PDF move fails because the
            // configured PDF folder does not exist.
            Start(f => Klick(f, "btnEntschluesseln"));
            Assert.True(File.Exists(Path.Combine(quelle, "1-R-8.PDF")));
        }
    }
}
