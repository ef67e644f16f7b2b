/*
 * Drives the program's dialogs through its main form and checks what they store: the options
 * dialog (Optionen), the password prompt (PWzugang), the access-data dialog (ZugangsDaten) and the
 * log viewer (Protokoll). Each test first sets the Ini values it needs and opens the main form
 * with Start. Inside Start's callback it queues steps for the coming dialogs with Dann, or with
 * the Optionen and Zugangsdaten helpers, before clicking the button that opens them. After Start
 * returns, the tests assert on Ini, on Program's static fields and on Meldungen, the message texts
 * collected during the run. xUnit builds a new instance for every test, so the constructor gives
 * each test its own Quelle, Ziel and PDF folders.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrideMex;
using DevExpress.XtraEditors;
using Xunit;

namespace BrideMex.Tests
{
    public class DialogTests : Ui
    {
        private readonly string quelle, ziel, pdf;

        public DialogTests()
        {
            quelle = Ordner("Quelle");
            ziel = Ordner("Ziel");
            pdf = Ordner("PDF");
            Ini["AllgemeinVorgabe", "Update"] = "0";
        }

        /// <summary>
        /// The steps are queued first because the click on btnOptionen is what opens the dialog
        /// they act on.
        /// </summary>
        private void Optionen(DateiAuswahl f, Action<Form> schritte)
        {
            Dann(schritte);
            Klick(f, "btnOptionen");
        }

        /// <summary>
        /// textEdit2 must show the stored Ziel. The asserts tie the other fields to keys: textEdit1
        /// to Quelle, textEdit3 to PDFziel, checkEdit3 to AutoHolen and spinEdit1 to Min. OK must
        /// also set Program.autoholen and autoholMin and start timer1.
        /// </summary>
        [Fact]
        public void Optionen_zeigt_und_speichert_die_Ordner_und_das_Holen()
        {
            Ini["Optionen", "Ziel"] = ziel;
            string gezeigt = null;
            Start(f =>
            {
                Optionen(f, o =>
                {
                    gezeigt = Feld<TextEdit>(o, "textEdit2").Text;
                    Feld<TextEdit>(o, "textEdit1").Text = quelle;
                    Feld<TextEdit>(o, "textEdit3").Text = pdf;
                    Feld<CheckEdit>(o, "checkEdit3").Checked = true;
                    Feld<SpinEdit>(o, "spinEdit1").Text = "45";
                    Klick(o, "btnOK");
                });
                // This is checked while the main form is still open, right after OK has closed the
                // options dialog.
                Assert.True(Feld<Timer>(f, "timer1").Enabled);
            });
            Assert.Equal(ziel, gezeigt);
            Assert.Empty(Meldungen);
            Assert.Equal(quelle, Ini["Optionen", "Quelle"]);
            Assert.Equal(pdf, Ini["Optionen", "PDFziel"]);
            Assert.Equal("True", Ini["Optionen", "AutoHolen"]);
            Assert.Equal("45", Ini["Optionen", "Min"]);
            Assert.True(Program.autoholen);
            Assert.Equal(45, Program.autoholMin);
        }

        /// <summary>
        /// Each OK click fails one check, in this order: Ziel empty, PDF path empty, Ziel not
        /// existing, then the second XML target (checkEdit6 with textEdit5) not existing. The
        /// dialog stays open, and exactly these four messages must appear in that order.
        /// </summary>
        [Fact]
        public void Optionen_prueft_die_Eingaben()
        {
            Ini["Optionen", "Quelle"] = quelle;
            Start(f => Optionen(f, o =>
            {
                TextEdit zielFeld = Feld<TextEdit>(o, "textEdit2"), pdfFeld = Feld<TextEdit>(o, "textEdit3");
                Klick(o, "btnOK");
                zielFeld.Text = ziel;
                Klick(o, "btnOK");
                // The PDF path is filled before Ziel points to a missing folder, so that this
                // click gets past the PDF check to the check that the folder exists.
                pdfFeld.Text = pdf;
                zielFeld.Text = Path.Combine(Dir, "fehlt");
                Klick(o, "btnOK");
                // Ziel is valid again here, so the only check left to fail is the one for
                // textEdit5.
                zielFeld.Text = ziel;
                Feld<CheckEdit>(o, "checkEdit6").Checked = true;
                Feld<TextEdit>(o, "textEdit5").Text = Path.Combine(Dir, "fehlt2");
                Klick(o, "btnOK");
                Assert.True(o.Visible);
            }));
            Assert.Collection(Meldungen,
                m => Assert.Contains("Der Zielpfad ist nicht korrekt eingegeben worden.", m),
                m => Assert.Contains("Der Zielpfad für PDF-Dateien ist nicht korrekt eingegeben worden.", m),
                m => Assert.Contains("Der Zielpfad existiert nicht!", m),
                m => Assert.Contains("Der XML-Zielpfad2 existiert nicht!", m));
        }

        /// <summary>
        /// With Min at 15 and BMin at 20, the interval box must show 20. No OK is clicked, so the
        /// asserted values must be written as each box changes: checkEdit2 to SichernVorDEL,
        /// checkEdit4 to Minimiert, checkEdit6 to zwSave and checkEdit5 to BACKUP Bck.
        /// </summary>
        [Fact]
        public void Optionen_schreibt_die_Schalter_sofort_und_haelt_das_Mindestintervall()
        {
            Ini["Optionen", "Min"] = "15";
            Ini["Optionen", "BMin"] = "20";
            // BACKUP SW at 1 is what makes checkEdit5 visible; the admin test below sets it by a
            // right-button double click.
            Ini["BACKUP", "SW"] = "1";
            string intervall = null;
            Start(f => Optionen(f, o =>
            {
                intervall = Feld<SpinEdit>(o, "spinEdit1").Text;
                Feld<CheckEdit>(o, "checkEdit2").Checked = false;
                Feld<CheckEdit>(o, "checkEdit4").Checked = true;
                Feld<CheckEdit>(o, "checkEdit6").Checked = true;
                CheckEdit sichern = Feld<CheckEdit>(o, "checkEdit5");
                Assert.True(sichern.Visible);
                // The click is raised through OnClick rather than by setting Checked, so it goes
                // through the box's click handling, and the box must end up checked.
                Ereignis(sichern, "OnClick", EventArgs.Empty);
                Assert.True(sichern.Checked);
            }));
            Assert.Equal("20", intervall);
            Assert.Equal("False", Ini["Optionen", "SichernVorDEL"]);
            Assert.Equal("True", Ini["Optionen", "Minimiert"]);
            Assert.Equal("1", Ini["Optionen", "zwSave"]);
            Assert.Equal("1", Ini["BACKUP", "Bck"]);
        }

        /// <summary>
        /// With no password stored, the first prompt must be answered. A password containing '^' is
        /// refused and the prompt comes back. The second prompt offers no way out (simpleButton2
        /// disabled, no ControlBox) while zPw is still empty.
        /// </summary>
        [Fact]
        public void PWzugang_erzwingt_das_erste_Passwort_und_prueft_es_danach()
        {
            bool abbrechbar = true, erneut = false;
            Start(f =>
            {
                Dann(pw =>
                {
                    Feld<TextBox>(pw, "textEdit1").Text = "ge^heim";
                    Feld<TextBox>(pw, "textEdit2").Text = "ge^heim";
                    Klick(pw, "simpleButton1");
                });
                // after '^' the prompt comes again, and ZugangsDaten waits for a stored password
                Dann(pw =>
                {
                    erneut = pw is PWzugang && string.IsNullOrEmpty(Ini["Server", "zPw"]);
                    abbrechbar = Feld<Control>(pw, "simpleButton2").Enabled || pw.ControlBox;
                    Feld<TextBox>(pw, "textEdit1").Text = "zugäng9";
                    Feld<TextBox>(pw, "textEdit2").Text = "zugäng9";
                    Klick(pw, "simpleButton1");
                });
                // ZugangsDaten opens after a correct password, and this empty step is queued for
                // it.
                Dann(z => { });
                Klick(f, "btnZugang");

                // A wrong password keeps the prompt open and gives 'Passwort inkorrekt'; the right
                // one then leads on to ZugangsDaten.
                Dann(pw =>
                {
                    Tippe(pw, "textEdit1", "falsch");
                    Assert.True(pw.Visible);
                    Tippe(pw, "textEdit1", "zugäng9");
                });
                Dann(z => { });
                Klick(f, "btnZugang");

                // Cancelling the prompt with simpleButton2 must not open ZugangsDaten; the step
                // queued next fails the test if it does.
                Dann(pw => Klick(pw, "simpleButton2"));
                Dann(z => Assert.Fail("ZugangsDaten opened after Abbruch"));
                Klick(f, "btnZugang");
            });
            Assert.True(erneut);
            Assert.False(abbrechbar);
            // Each message is cut after its first ': ', and the ': ' inside the '^' text comes
            // later, so it stays. A message without ': ' would lose only its first character,
            // since IndexOf gives -1 and -1 + 2 is 1.
            Assert.Equal(new[] { "im Passwort ist das Zeichen: '^' \nDies ist nicht erlaubt", "Passwort inkorrekt! Bitte wiederholen." }, Meldungen.Select(m => m.Substring(m.IndexOf(": ") + 2)));
        }

        [Fact]
        public void Das_Dialogpasswort_aendern()
        {
            string gespeichert = null;
            Start(f =>
            {
                Zugangsdaten(f, z =>
                {
                    // after unequal entries or a '^' the prompt comes again
                    foreach (string[] eingabe in new[] { new[] { "a1", "b1" }, new[] { "x^y", "x^y" }, new[] { "neu5", "neu5" } })
                    {
                        // Every pass queues one prompt, and foreach gives each lambda its own
                        // eingabe. The three prompts therefore get the pairs in order: unequal,
                        // with '^', then neu5 twice.
                        Dann(pw =>
                        {
                            Feld<TextBox>(pw, "textEdit1").Text = eingabe[0];
                            Feld<TextBox>(pw, "textEdit2").Text = eingabe[1];
                            Klick(pw, "simpleButton1");
                        });
                    }
                    // The click on btnDlgPw uses the three queued answers; zPw is read right
                    // after, while ZugangsDaten is still open.
                    Klick(z, "btnDlgPw");
                    gespeichert = Ini["Server", "zPw"];
                });
                // Reopening ZugangsDaten with neu5 shows that the new password is the one the
                // prompt now checks.
                Dann(pw => Tippe(pw, "textEdit1", "neu5"));
                Dann(z => { });
                Klick(f, "btnZugang");
            });
            // zPw must hold neu5 as Verschluesselt gives it, not the plain text.
            Assert.Equal(Verschluesselt("neu5"), gespeichert);
            Assert.Collection(Meldungen,
                m => Assert.Contains("Passwörter sind nicht identisch", m),
                m => Assert.Contains("im Passwort ist das Zeichen: '^'", m));
        }

        /// <summary>
        /// Two labs are filled in one visit: lab 0 through the fields, then lab 1 after choosing
        /// index 1 in cmbLabNr. OK writes them to the Labor0 and Labor1 sections.
        /// </summary>
        [Fact]
        public void ZugangsDaten_speichert_die_Labore()
        {
            string code1 = Berechnungen.GetEnCodedString("11;22"), code2 = Berechnungen.GetEnCodedString("33;44");
            string platzhalter = null;
            Start(f =>
            {
                Zugangsdaten(f, z =>
                {
                    Tippe(z, "edLaborName", "Labor Nord");
                    Tippe(z, "edLaborPassw", "pw1");
                    Tippe(z, "edZugCode", code1);
                    Tippe(z, "edPopIdentify", "Nord eRechnung");
                    // leaving the lab list without a new choice keeps the edits
                    Ereignis(Feld<ComboBoxEdit>(z, "cmbLabNr"), "OnLeave", EventArgs.Empty);
                    Feld<ComboBoxEdit>(z, "cmbLabNr").SelectedIndex = 1;
                    Tippe(z, "edLaborName", "Labor Süd");
                    Tippe(z, "edLaborPassw", "pw2");
                    Tippe(z, "edZugCode", code2);
                    Klick(z, "btnOK");
                });
                // On reopening, the password field shows ten zeros in place of the stored
                // password.
                Zugangsdaten(f, z => platzhalter = Feld<TextBox>(z, "edLaborPassw").Text);
            });
            Assert.Empty(Meldungen);
            Assert.Equal("Labor Nord", Ini["Labor0", "Name"]);
            Assert.Equal(code1, Ini["Labor0", "Code"]);
            Assert.Equal("Nord eRechnung", Ini["Labor0", "Identify"]);
            Assert.Equal("Labor Süd", Ini["Labor1", "Name"]);
            Assert.Equal(code2, Ini["Labor1", "Code"]);
            Assert.Equal("0000000000", platzhalter);
            // LiesLabordaten(1) reads lab 1 back, and Program.laborPw must hold the real pw2 even
            // though the field showed zeros.
            Berechnungen.LiesLabordaten(1);
            Assert.Equal("pw2", Program.laborPw);
        }

        [Fact]
        public void ZugangsDaten_prueft_den_Zugangscode_und_zeigt_Admin_Teile()
        {
            Ini["Pop", "Pw"] = Verschluesselt("popgeheim");
            bool[] refresh = new bool[2];
            string[] angezeigt = null;
            Start(f =>
            {
                // Program.admin is set inside Start, before ZugangsDaten opens, so the dialog
                // opens with it already set.
                Program.admin = 1;
                Zugangsdaten(f, z =>
                {
                    TextBox code = Feld<TextBox>(z, "edZugCode");
                    // A short code leaves btnRefresh disabled. After the wrong 16-part entries the
                    // field must be empty, and a code from GetEnCodedString must enable
                    // btnRefresh.
                    Tippe(z, "edZugCode", "1-2-3");
                    refresh[0] = Feld<Control>(z, "btnRefresh").Enabled;
                    Tippe(z, "edZugCode", "1-2-3-4-5-6-7-8-9-10-11-12-13-14-15-x");
                    for (int i = 0; i < 5; i++) Tippe(z, "edZugCode", "1-2-3-4-5-6-7-8-9-10-11-12-13-14-15-16");
                    Assert.Equal("", code.Text);
                    Tippe(z, "edZugCode", Berechnungen.GetEnCodedString("11;22"));
                    refresh[1] = Feld<Control>(z, "btnRefresh").Enabled;

                    // simpleButton2 must fill textEdit1 and textEdit2 with the decrypted Pop
                    // password and textEdit3 with Pop3.
                    Klick(z, "simpleButton2");
                    angezeigt = new[] { "textEdit1", "textEdit2", "textEdit3" }.Select(n => Feld<TextBox>(z, n).Text).ToArray();
                    // A right-button double click on labelControl10 must set BACKUP SW to 1, which
                    // the options dialog then shows as a visible checkEdit5.
                    Ereignis(Feld<Control>(z, "labelControl10"), "OnDoubleClick", new MouseEventArgs(MouseButtons.Right, 2, 1, 1, 0));
                });
                Optionen(f, o => Assert.True(Feld<CheckEdit>(o, "checkEdit5").Visible));
            });
            Assert.Equal(new[] { false, true }, refresh);
            Assert.Equal(new[] { "popgeheim", "popgeheim", "Pop3" }, angezeigt);
            Assert.Equal("1", Ini["BACKUP", "SW"]);
            // The wrong code entries must give six messages: first two saying the code was entered
            // wrongly, then four ending in 'Fehlerhafte Eingabe'.
            Assert.Equal(6, Meldungen.Count);
            Assert.All(Meldungen.Take(2), m => Assert.Contains("Der Zugangscode wurde nicht korrekt eingegeben", m));
            Assert.All(Meldungen.Skip(2), m => Assert.EndsWith("Fehlerhafte Eingabe", m));
        }

        [Fact]
        public void Protokoll_zeigt_das_Log_neueste_zuerst_und_behaelt_das_Layout()
        {
            // Records are separated by ';' and dated with ToShortDateString, so the test follows
            // the current culture, and DateTime.Parse below reads the date back the same way. The
            // blank line must give no row.
            File.WriteAllLines(Path.Combine(Dir, "DTReceive.log"), new[]
            {
                new DateTime(2026, 12, 1).ToShortDateString() + ";A.XMLS;2;C:\\Quelle;Labor Nord;1;",
                "",
                new DateTime(2026, 12, 3).ToShortDateString() + ";A.XMLS;4;C:\\Ziel;Labor Nord;0;",
            });
            string[][] zeilen = null;
            Start(f =>
            {
                Dann(p => zeilen = Zeilen(Feld<DataGridView>(p, "gridControl1")).ToArray());
                Klick(f, "btnProtokoll");
            });
            Assert.Equal(2, zeilen.Length);
            // Newest first: the later record, ending '4;C:\Ziel;Labor Nord;0;', comes first and
            // shows path, file name, lab, 'entschlüsselt' and 'Fehler'. The older one, with 1 as
            // its last field, shows 'Datei vom Server'.
            Assert.Equal(new[] { "C:\\Ziel", "A.XMLS", "Labor Nord", "entschlüsselt", "Fehler" }, zeilen[0].Skip(1));
            Assert.Equal(new DateTime(2026, 12, 3), DateTime.Parse(zeilen[0][0]));
            Assert.Equal("Datei vom Server", zeilen[1][4]);

            // The first run leaves the viewer's layout in Protokoll.xml. Every column saved with
            // width 360 is rewritten to 99, and the reopened viewer must give colpfad that width,
            // which shows the layout is read back.
            string layout = Path.Combine(Dir, "Protokoll.xml");
            File.WriteAllText(layout, File.ReadAllText(layout).Replace("Width=\"360\"", "Width=\"99\""));
            int breite = 0;
            Start(f =>
            {
                // GridControl.RefreshData names each DataGridView column by its GridColumn's Name,
                // which is how colpfad is found here.
                Dann(p => breite = Feld<DataGridView>(p, "gridControl1").Columns["colpfad"].Width);
                Klick(f, "btnProtokoll");
            });
            Assert.Equal(99, breite);
        }

        [Fact]
        public void Protokoll_meldet_leeres_Log_und_unlesbare_Datei()
        {
            // Protokoll is built directly here. With 1 and an empty path it must raise an alert
            // saying the log is empty; with 3 and a missing file it must raise an error alert.
            using (Protokoll p = new Protokoll(1, ""))
            {
                Assert.Contains(Alarm(), a => a == "Die Protokolldatei ist leer");
            }
            using (Protokoll p = new Protokoll(3, Path.Combine(Dir, "fehlt.txt")))
            {
                // Last picks the newest matching label, since earlier alerts may still be open.
                // AlertControl turns a click on that label into AlertClick, which must report a
                // FileNotFoundException as the only message.
                Label alarm = Application.OpenForms.Cast<Form>().SelectMany(a => a.Controls.OfType<Label>()).Last(l => l.Text.StartsWith("Fehler beim Anzeigen"));
                Ereignis(alarm, "OnClick", EventArgs.Empty);
            }
            Assert.Contains("FileNotFoundException", Meldungen.Single());
        }

        /// <summary>
        /// This gathers the texts of the labels on all open forms, the alert windows included.
        /// </summary>
        private static string[] Alarm() => Application.OpenForms.Cast<Form>().SelectMany(a => a.Controls.OfType<Label>()).Select(l => l.Text).ToArray();
    }
}
