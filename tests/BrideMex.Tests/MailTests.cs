/*
 * Exercises the POP3 mail fetch against a local server. Pop3Server starts that server once per
 * test class through a bash script and stops it on disposal. MailTests writes raw messages
 * straight into the mailbox's Maildir new folder before each test. The program then fetches either
 * through btnMails after credentials are entered in the access dialog, or through a direct call to
 * Berechnungen.GetMails. The tests check the saved attachments, how many messages remain on the
 * server and which messages were shown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrideMex;
using Xunit;

namespace BrideMex.Tests
{
    /// <summary>Starts Dovecot with stubs/dovecot/pop3.sh for the mail tests.</summary>
    public class Pop3Server : IDisposable
    {
        /// <summary>
        /// A fixed temp path shared with the script; the mailbox lives under mail/praxis.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "bmx-dovecot-test");
        public readonly string Neu;

        public Pop3Server()
        {
            Skript("start");
            // In Maildir layout, a file placed in new counts as an unread message that the server
            // will offer.
            Neu = Path.Combine(Dir, "mail", "praxis", "new");
        }

        public void Dispose() => Skript("stop");

        /// <summary>
        /// Walks up from the test binaries to the folder holding BrideMex.sln to find the script,
        /// runs it with the action and Dir, and fails the test on a nonzero exit code.
        /// </summary>
        private void Skript(string was)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BrideMex.sln"))) root = Path.GetDirectoryName(root);
            using (Process p = Process.Start(new ProcessStartInfo("bash", $"\"{root}/stubs/dovecot/pop3.sh\" {was} {Dir}") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            // Gives the server time to bind or release its port before the next connection.
            System.Threading.Thread.Sleep(300);
        }
    }

    /// <summary>
    /// xUnit creates one Pop3Server for the whole class and passes it to every constructor, so the
    /// server keeps running across tests while the constructor empties the mailbox for each one.
    /// </summary>
    public class MailTests : Ui, IClassFixture<Pop3Server>
    {
        private readonly Pop3Server pop;
        private readonly string quelle;

        public MailTests(Pop3Server pop)
        {
            this.pop = pop;
            // Deletes every message file left by earlier tests but keeps the server's own files,
            // whose names start with dovecot.
            foreach (string f in Directory.GetFiles(Path.Combine(pop.Dir, "mail", "praxis"), "*", SearchOption.AllDirectories).Where(f => !Path.GetFileName(f).StartsWith("dovecot"))) File.Delete(f);
            quelle = Ordner("Quelle");
            Ini["Optionen", "Quelle"] = quelle;
            Ini["Optionen", "Ziel"] = Ordner("Ziel");
            Ini["AllgemeinVorgabe", "Update"] = "0";
        }

        /// <summary>
        /// Builds a raw message: plain text when there is no attachment, otherwise multipart/mixed
        /// with boundary b1 and the content base64-encoded under the given filename. The Date
        /// header is converted to UTC and marked +0000, so the message age the program sees does
        /// not depend on the local time zone.
        /// </summary>
        private void Mail(string name, string betreff, DateTime datum, string anhang = null, string inhalt = "")
        {
            string text = $"From: labor@example.org\r\nTo: praxis@example.org\r\nSubject: {betreff}\r\nDate: {datum.ToUniversalTime():ddd, dd MMM yyyy HH:mm:ss} +0000\r\nMIME-Version: 1.0\r\n";
            if (anhang == null) text += "Content-Type: text/plain\r\n\r\nHallo\r\n";
            else text += "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain\r\n\r\nRechnung\r\n--b1\r\n"
                + $"Content-Type: application/octet-stream\r\nContent-Disposition: attachment; filename=\"{anhang}\"\r\nContent-Transfer-Encoding: base64\r\n\r\n"
                + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(inhalt)) + "\r\n--b1--\r\n";
            File.WriteAllText(Path.Combine(pop.Neu, name), text);
        }

        /// <summary>
        /// Counts files in new or cur, the Maildir folders for unread and read mail; the slash test
        /// matches Unix-style paths.
        /// </summary>
        private int MailsAufServer => Directory.GetFiles(Path.Combine(pop.Dir, "mail", "praxis"), "*", SearchOption.AllDirectories).Count(f => f.Contains("/new/") || f.Contains("/cur/"));

        /// <summary>
        /// Fills the four POP fields of the access dialog; the user name is always praxis.
        /// </summary>
        private void PopDaten(Form z, string server, string port, string pw)
        {
            Tippe(z, "edPopServer", server);
            Tippe(z, "edPopUser", "praxis");
            Tippe(z, "edPopPort", port);
            Tippe(z, "edPopKennwort", pw);
        }

        [Fact]
        public void eMails_abholen_speichert_die_Anhaenge_und_loescht_die_Mails()
        {
            Mail("1.eml", "Labor eRechnung", DateTime.Now, "R5.XMLS", "verschluesselt");
            Ini["Labor1", "Pw"] = Verschluesselt("geheim2");
            // The attachment name is the invoice name, a semicolon and lab 1's encrypted password;
            // the test expects it saved as 1-R5.PDF, the part before the semicolon with a 1-
            // prefix.
            Mail("2.eml", "PDF eRechnung", DateTime.Now, "R5;" + Verschluesselt("geheim2") + ".PDF", "%PDF-1.4");
            Mail("3.eml", "Hallo Praxis", DateTime.Now);
            // a folder in the attachment's name is not used: the file goes into the source folder
            Mail("4.eml", "Labor eRechnung", DateTime.Now, "Rechnungen/R6.XMLS", "sechs");
            Ini["Praxis", "2"] = "2";
            Start(f => Zugangsdaten(f, z =>
            {
                PopDaten(z, "127.0.0.1", "11110", "praxis123");
                Klick(z, "btnOK");
            }));
            // Confirming the dialog is expected to store the subject of lab 0's mails as its
            // Identify value.
            Assert.Equal("Labor eRechnung", Program.dntini.GetIniValue("Labor0", "Identify", ""));
            Start(f => Klick(f, "btnMails"));
            Assert.Empty(Meldungen);
            Assert.Equal("verschluesselt", File.ReadAllText(Path.Combine(quelle, "R5.XMLS")));
            Assert.Equal("%PDF-1.4", File.ReadAllText(Path.Combine(quelle, "1-R5.PDF")));
            Assert.Equal("sechs", File.ReadAllText(Path.Combine(quelle, "R6.XMLS")));
            // Only 3.eml, which is recent and has no attachment, stays on the server; the three
            // messages with attachments are deleted once their files are saved.
            Assert.Equal(1, MailsAufServer);
        }

        [Fact]
        public void Alte_Mail_ohne_Anhang_wird_geloescht_Fehler_werden_gemeldet()
        {
            Mail("1.eml", "Labor eRechnung", DateTime.Now.AddDays(-5));
            Mail("2.eml", "Werbung", DateTime.Now.AddDays(-5));
            Ini["Praxis", "2"] = "2";
            Ini["Pop", "Server"] = "127.0.0.1";
            Ini["Pop", "User"] = "praxis";
            Ini["Pop", "Port"] = "11110";
            Ini["Pop", "Pw"] = Verschluesselt("praxis123");
            // POP access is configured in the ini directly, bypassing the dialog; both messages
            // are five days old without an attachment, and one of them is expected to be deleted.
            Assert.True(Berechnungen.GetMails(false));
            Assert.Equal(1, MailsAufServer);

            Ini["Pop", "Pw"] = Verschluesselt("falsch");
            // A wrong password, and then an empty source folder, each make GetMails return false
            // with one message and delete nothing.
            Assert.False(Berechnungen.GetMails(true));
            Ini["Optionen", "Quelle"] = "";
            Assert.False(Berechnungen.GetMails(true));
            Assert.Equal(1, MailsAufServer);
            Assert.Collection(Meldungen,
                m => Assert.Contains("akzepiert nicht Ihre Anmeldedaten", m),
                m => Assert.Contains("Quell oder ZielPfade sind nicht korrekt", m));
        }

        [Fact]
        public void Verbindungstest_meldet_Erfolg_und_Fehler()
        {
            Start(f => Zugangsdaten(f, z =>
            {
                PopDaten(z, "127.0.0.1", "11110", "praxis123");
                // simpleButton1 runs the connection test. The four attempts cover success, a
                // rejected login, an unknown host and a non-numeric port, and each is expected to
                // produce exactly one message in that order.
                Klick(z, "simpleButton1");
                PopDaten(z, "127.0.0.1", "11110", "falsch");
                Klick(z, "simpleButton1");
                PopDaten(z, "host.invalid", "11110", "praxis123");
                Klick(z, "simpleButton1");
                PopDaten(z, "127.0.0.1", "abc", "praxis123");
                Klick(z, "simpleButton1");
                z.Close();
            }));
            Assert.Collection(Meldungen,
                m => Assert.Contains("Glückwunsch!!!", m),
                m => Assert.Contains("akzepiert nicht Ihre Anmeldedaten", m),
                m => Assert.Contains("Ihr Server wurde nicht gefunden", m),
                m => Assert.Contains("Beim Abruf von Emails ist ein Fehler aufgetreten", m));
        }
    }
}
