/*
 * Covers startup steps: taking over settings from an earlier installation found through a registry
 * path, removing a leftover folder named in the ini, and the update check against an HTTP server.
 * Each test prepares the ini, the registry or the network, calls Start with an empty action, and
 * then inspects the ini, the messages and the files. The constructor turns the update check off,
 * and Dispose removes the registry subtree so later tests find no predecessor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using BrideMex;
using Microsoft.Win32;
using Xunit;

namespace BrideMex.Tests
{
    public class StartTests : Ui
    {
        /// <summary>
        /// The key under HKEY_LOCAL_MACHINE whose CPath value names the predecessor's folder.
        /// </summary>
        private const string Schluessel = @"SOFTWARE\NORSAVAN\XMLDeCrypt";

        public StartTests()
        {
            Ini["AllgemeinVorgabe", "Update"] = "0";
        }

        public override void Dispose()
        {
            // false lets tests that never created the subtree finish without an exception.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\NORSAVAN", false);
            base.Dispose();
        }

        /// <summary>
        /// Creates the predecessor's folder and Prg.ini, records the folder in the registry and
        /// sets AltV=1 in the current ini; together these are expected to make startup ask about
        /// the takeover.
        /// </summary>
        private MFCProfile Vorgaenger()
        {
            string alt = Ordner("Alt");
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Schluessel)) k.SetValue("CPath", alt);
            MFCProfile ini = new MFCProfile(Path.Combine(alt, "Prg.ini"));
            ini.WriteIniValue("Labor0", "Name", "Labor Alt");
            ini.WriteIniValue("Labor0", "Pw", Verschluesselt("alt1"));
            ini.WriteIniValue("Labor0", "Code", "9-9");
            ini.WriteIniValue("Pop", "Server", "pop.alt");
            ini.WriteIniValue("Optionen", "Ziel", "C:\\Import");
            ini.WriteIniValue("Optionen", "AutoHolen", "True");
            Ini["Allgemeinvorgabe", "AltV"] = "1";
            return ini;
        }

        [Fact]
        public void Daten_vom_Vorgaenger_uebernehmen()
        {
            Vorgaenger();
            Antworte(DialogResult.Yes);
            Start(f => { });
            Assert.Contains("Möchen Sie die Daten jetzt übernehmen?", Meldungen.Single());
            Assert.Equal("Labor Alt", Ini["Labor0", "Name"]);
            Assert.Equal(Verschluesselt("alt1"), Ini["Labor0", "Pw"]);
            Assert.Equal("9-9", Ini["Labor0", "Code"]);
            Assert.Equal("pop.alt", Ini["Pop", "Server"]);
            Assert.Equal("C:\\Import", Ini["Optionen", "Ziel"]);
            // AutoHolen is expected as false rather than the predecessor's True, and AltV and Neu
            // end up cleared.
            Assert.Equal("false", Ini["Optionen", "AutoHolen"]);
            Assert.Equal("", Ini["AllgemeinVorgabe", "AltV"]);
            Assert.Equal("", Ini["AllgemeinVorgabe", "Neu"]);
        }

        [Fact]
        public void Nein_oder_ohne_AltV_wird_nichts_uebernommen()
        {
            Vorgaenger();
            Antworte(DialogResult.No);
            Start(f => { });
            Assert.Single(Meldungen);
            // Answering No copies nothing; with AltV empty, the second start asks nothing, so the
            // count stays at one.
            Assert.Null(Ini["Labor0", "Name"]);

            Ini["Allgemeinvorgabe", "AltV"] = "";
            Start(f => { });
            Assert.Single(Meldungen);
        }

        [Fact]
        public void Der_Loeschordner_wird_entfernt_ein_Fehler_nach_Err_txt()
        {
            // The first start deletes the folder and clears the key without writing Err.txt; the
            // second finds the folder gone, writes DirectoryNotFoundException to Err.txt and still
            // clears the key.
            string weg = Ordner("Updates_alt");
            File.WriteAllText(Path.Combine(weg, "alt.exe"), "x");
            Ini["AllgemeinVorgabe", "DeleteFolder"] = weg;
            Start(f => { });
            Assert.False(Directory.Exists(weg));
            Assert.Equal("", Ini["AllgemeinVorgabe", "DeleteFolder"]);
            Assert.False(File.Exists(Path.Combine(Dir, "Err.txt")));

            Ini["AllgemeinVorgabe", "DeleteFolder"] = weg;
            Start(f => { });
            Assert.Contains("DirectoryNotFoundException", File.ReadAllText(Path.Combine(Dir, "Err.txt")));
            Assert.Equal("", Ini["AllgemeinVorgabe", "DeleteFolder"]);
        }

        /// <summary>The update server on updates.example:80 (pointed at this machine in /etc/hosts).</summary>
        private List<string> Updateserver(Action schritte)
        {
            // Fails at once unless the host name resolves to a loopback address.
            Assert.Contains(Dns.GetHostAddresses("updates.example"), IPAddress.IsLoopback);
            List<string> anfragen = new List<string>();
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add("http://*:80/PrxPRG/");
                server.Start();
                server.BeginGetContext(Antwort, null);
                // Answers one request and re-arms BeginGetContext for the next. Once the using
                // block stops the listener, a pending callback returns before EndGetContext.
                void Antwort(IAsyncResult ar)
                {
                    if (!server.IsListening) return;
                    HttpListenerContext c = server.EndGetContext(ar);
                    lock (anfragen) anfragen.Add(c.Request.Url.AbsolutePath);
                    byte[] b = Encoding.ASCII.GetBytes(c.Request.Url.AbsolutePath.EndsWith(".txt") ? "9.9.9.9" : "neues Programm");
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    c.Response.Close();
                    server.BeginGetContext(Antwort, null);
                }
                schritte();
            }
            return anfragen;
        }

        [Fact]
        public void Updatepruefung_bietet_die_neue_Version_an()
        {
            Ini["AllgemeinVorgabe", "Update"] = "1";
            // An LUpdate eight days old is expected to make startup check for updates.
            Ini["AllgemeinVorgabe", "LUpdate"] = DateTime.Now.AddDays(-8).ToShortDateString();
            List<string> anfragen = Updateserver(() =>
            {
                // Cancelling the offer leaves LUpdate unchanged; accepting it on the second start
                // downloads DTO-Dcc.exe into Updates and sets LUpdate to today.
                Dann(u => Klick(u, "btnAbbruch"));
                Start(f => { });
                Assert.Equal(DateTime.Now.AddDays(-8).ToShortDateString(), Ini["AllgemeinVorgabe", "LUpdate"]);

                Dann(u => Klick(u, "btnOK"));
                Start(f => { });
            });
            Assert.Equal(DateTime.Now.ToShortDateString(), Ini["AllgemeinVorgabe", "LUpdate"]);
            // Five requests in all, the last being the program download.
            Assert.Equal(5, anfragen.Count);
            Assert.Equal("/PrxPRG/DTO-Dcc.exe", anfragen[4]);
            Assert.Equal("neues Programm", File.ReadAllText(Path.Combine(Application.StartupPath, "Updates", "DTO-Dcc.exe")));
        }

        [Fact]
        public void Updatepruefung_ohne_Server_zeigt_nichts()
        {
            Ini["AllgemeinVorgabe", "Update"] = "1";
            bool gezeigt = false;
            // With no listener on the update host, the check is expected to fail quietly, showing
            // neither the update window nor a message.
            Dann(u => gezeigt = true);
            Start(f => { });
            Assert.False(gezeigt);
            Assert.Empty(Meldungen);
        }
    }
}
