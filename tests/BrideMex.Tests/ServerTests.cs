/*
 * Tests fetching files from the lab server. Each test starts LaborServer.Server on the configured
 * port with an identifier pair and a folder of .XML files, and stores the matching
 * GetEnCodedString code for lab 0. Dispose stops the server after the test. Fetching through
 * timer1 or btnServer should copy each served file into the source folder with an .XMLS extension.
 * Other tests cover a new access code from the server, rejected identifiers and a malformed code.
 */
using System.IO;
using System.Linq;
using BrideMex;
using Xunit;

namespace BrideMex.Tests
{
    public class ServerTests : Ui
    {
        private readonly LaborServer.Server server;
        private readonly string quelle, dateien;

        public ServerTests()
        {
            quelle = Ordner("Quelle");
            dateien = Ordner("Server");
            File.WriteAllText(Path.Combine(dateien, "A1.XML"), "eins");
            File.WriteAllText(Path.Combine(dateien, "A2.XML"), "zwei");
            // The code stored below encodes the same pair, 4711 and 815, so the server accepts lab
            // 0.
            server = new LaborServer.Server(BrideMex.Properties.Settings.Default.serverPort, "4711", "815", dateien);
            Ini["Optionen", "Quelle"] = quelle;
            Ini["AllgemeinVorgabe", "Update"] = "0";
            Ini["Labor0", "Name"] = "Labor Süd";
            Ini["Labor0", "Code"] = Berechnungen.GetEnCodedString("4711;815");
        }

        /// <summary>
        /// Releases the server before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            server.Dispose();
            base.Dispose();
        }

        [Fact]
        public void Vom_Server_holen_bringt_die_Dateien_in_die_Quelle()
        {
            Start(f =>
            {
                // the automatic fetch takes the silent path
                Ereignis(Feld<System.Windows.Forms.Timer>(f, "timer1"), "OnTick", System.EventArgs.Empty);
                Assert.Equal("eins", File.ReadAllText(Path.Combine(quelle, "A1.XMLS")));
                // A file added after the first fetch is expected at the next fetch, alongside the
                // earlier ones.
                File.WriteAllText(Path.Combine(dateien, "A3.XML"), "drei");
                Klick(f, "btnServer");
            });
            Assert.Empty(Meldungen);
            Assert.Equal("drei", File.ReadAllText(Path.Combine(quelle, "A3.XMLS")));
            Assert.Equal("zwei", File.ReadAllText(Path.Combine(quelle, "A2.XMLS")));
            // Three log entries, one per file, each with ;2; after the .XMLS name and ending with
            // the lab name and 1.
            Assert.Equal(3, Log.Count(l => l.Contains(".XMLS;2;") && l.EndsWith(";Labor Süd;1;")));
        }

        [Fact]
        public void Neuer_Zugangscode_vom_Server()
        {
            string feld = null;
            // the main window is on lab 02, the dialog shows lab 01: only lab 01 gets the new code
            string code2 = Ini["Labor1", "Code"] = Berechnungen.GetEnCodedString("555555;1111");
            Start(f =>
            {
                Feld<System.Windows.Forms.ComboBox>(f, "cmbLabor").SelectedIndex = 1;
                Zugangsdaten(f, z =>
                {
                    Assert.True(Feld<System.Windows.Forms.Control>(z, "btnRefresh").Enabled);
                    // After the refresh, the server's CmNr replaces the code's first part while
                    // 815 stays, and the result is stored for lab 0 only.
                    Klick(z, "btnRefresh");
                    feld = Feld<System.Windows.Forms.TextBox>(z, "edZugCode").Text;
                });
            });
            Assert.Equal(Berechnungen.GetEnCodedString(server.CmNr + ";815"), feld);
            Assert.Equal(feld, Ini["Labor0", "Code"]);
            Assert.Equal(code2, Ini["Labor1", "Code"]);
            Assert.Contains("erfolgreich aktualisiert", Meldungen.Single());
            // The new code must work for a fetch straight away.
            Start(f => Klick(f, "btnServer"));
            Assert.True(File.Exists(Path.Combine(quelle, "A1.XMLS")));

            // A first part that differs from the server's yields no new code.
            Ini["Labor0", "Code"] = Berechnungen.GetEnCodedString("1234;815");
            Start(f => Zugangsdaten(f, z => Klick(z, "btnRefresh")));
            Assert.Contains("kein neuer Zugangscode", Meldungen.Last());
        }

        [Fact]
        public void Unbekannte_Kennung_zaehlt_und_sichert_den_Code_nach_dem_fuenften_Mal()
        {
            // Both labs hold a code the server rejects. One fetch raises lab 0's counter from
            // unset to 1, while lab 1, already at 5, loses its code to BAKCode and nothing is
            // copied.
            string code = Berechnungen.GetEnCodedString("999;815");
            Ini["Labor0", "Code"] = code;
            Ini["Labor1", "Code"] = code;
            Ini["Labor1", "Zaehler"] = "5";
            Start(f => Klick(f, "btnServer"));
            Assert.Equal(2, Log.Count(l => l.Contains("Kennung nicht akzeptiert")));
            Assert.Equal("1", Ini["Labor0", "Zaehler"]);
            Assert.Equal("", Ini["Labor1", "Code"]);
            Assert.Equal(code, Ini["Labor1", "BAKCode"]);
            Assert.False(Directory.EnumerateFiles(quelle).Any());

            Start(f =>
            {
                // With Program.admin set to 2, codeback is expected to restore BAKCode and reset
                // the counter to 0.
                Program.admin = 2;
                Zugangsdaten(f, z => Klick(z, "codeback"));
            });
            Assert.Equal(code, Ini["Labor1", "Code"]);
            Assert.Equal("0", Ini["Labor1", "Zaehler"]);
        }

        [Fact]
        public void Zu_kurzer_Code_wird_gemeldet()
        {
            // A raw, unencoded value is rejected with a single message.
            Ini["Labor0", "Code"] = "12-34";
            Start(f => Klick(f, "btnServer"));
            Assert.Contains("Es ist kein richtiger Schlüssel eingegeben worden!", Meldungen.Single());
        }
    }
}
