/*
 * Starts the application as a single instance, using a named mutex to stop later launches. The
 * first instance opens Prg.ini into dntini, loads options into static fields and offers a one-time
 * takeover of an earlier installation's settings. It then deletes a folder queued for removal,
 * runs the weekly update check and runs DateiAuswahl as the main form. The static fields are
 * process-wide state that all forms share; for example, PWzugang sets admin after a password
 * check.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EAGetMail;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Layout.Events;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.UserSkins;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using System.Threading;

namespace BrideMex
{
  static class Program {

    [DllImport("user32.dll")]
    static extern int ShowWindow(int hWnd, int wFlags);

    [DllImport("user32.dll")]
    static extern int FindWindow(string lpClassName, string lpWindowName);

    [DllImport("user32.dll")]
    static extern int MinimizeWindow(int hWnd, int wFlags);

    [DllImport("kernel32.dll")]
    public static extern bool Beep(int freq, int dur);

    /// <summary>
    /// Shared INI profile; Main creates it first, before the migration routine or any form reads or
    /// writes it.
    /// </summary>
    public static MFCProfile dntini;
    public static System.Drawing.Point mainPosition;

    public static string laborname;
    public static string laborPw;
    public static string laborCode;
    public static string laborLogo;
    public static string laborIdentify;

    public static int labCurSel;
    public static int aktLabor;
    public static int anzLabors;

    public static DateiAuswahl daF;

    static byte[] _Salz =
      {
        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
      };

    public static byte[] salz
    {
      get { return _Salz;  }
    }

    [STAThread]
    static void Main(string[] args)
    {
      admin = 0;
      parameter = 0;
      // int.TryParse leaves parameter at 0 when the first argument is not a number.
      if (args.Length > 0) int.TryParse(args[0], out parameter);

      server = false;

      // With initiallyOwned true, first reports whether this process created the named mutex; only
      // then does the application start, while later launches take the else branch.
      using (System.Threading.Mutex mt = new Mutex(true, "DTODeCrypt", out bool first))
      {
        if (first)
        {
          {
            dntini = new MFCProfile(".\\Prg.ini");

            bool.TryParse(dntini.GetIniValue("Optionen", "AutoHolen", "false"), out autoholen);
            // A failed parse sets the target to 0 or false rather than to the default string, so a
            // Min entry "abc" gives autoholMin 0, not 30.
            int.TryParse(dntini.GetIniValue("optionen", "Min", "30"), out autoholMin);
            int.TryParse(dntini.GetIniValue("Optionen", "zwSave", "0"), out zwSave);
            copyPfadXML = dntini.GetIniValue("Optionen", "copyPfadXML", "");
            copyPfadPDF = dntini.GetIniValue("Optionen", "copyPfadPDF", "");
            anzLabors = BrideMex.Properties.Settings.Default.anzLab;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DevExpress.UserSkins.BonusSkins.Register();
            // Runs after the options above were read, so values it copies into Prg.ini reach
            // autoholen, copyPfadXML and similar fields only on the next start.
            CheckNeuInstall_AltVersion();

            try
            {
              string deleteFolder = dntini.GetIniValue("AllgemeinVorgabe", "DeleteFolder", "");
              if (deleteFolder.Length > 0)
              {
                // Waits 2.5 seconds before deleting the queued folder with its contents; the key
                // is cleared on success and failure alike, so a failed delete is not retried.
                Thread.Sleep(2500);
                Directory.Delete(deleteFolder, true);
              }
              dntini.WriteIniValue("AllgemeinVorgabe", "DeleteFolder", "");
            }
            catch (Exception ex)
            {
              using (StreamWriter sw = new StreamWriter(new FileStream("Err.txt", FileMode.Create)))
                sw.WriteLine(ex.ToString());
              dntini.WriteIniValue("AllgemeinVorgabe", "DeleteFolder", "");
            }
            // Stays 1 unless the Update dialog is declined, so the check stamp is written whenever
            // the check ran without a refusal.
            int nF = 1;
            try
            {
              int n;
              if (int.TryParse(dntini.GetIniValue("AllgemeinVorgabe", "Update", "1"), out n))
                if (n == 1)
                {
                  DateTime lastUpdate;
                  // A missing LUpdate yields the far-past default, which forces a check; a value
                  // that cannot be parsed is reset to that default below.
                  if (DateTime.TryParse(dntini.GetIniValue("AllgemeinVorgabe", "LUpdate", "01.01.1001"), out lastUpdate))
                  {
                    // Checks at most once a week: a stamp eight days old passes, one six days old
                    // does not.
                    if (lastUpdate.AddDays(7) < DateTime.Now)
                    {



                      HttpClient h = new HttpClient();
                      h.downloadHTTP("http://updates.example/PrxPRG", "DTO-Dcc.exe", Application.StartupPath + @"\Updates\DTO-Dcc.exe", 0);
                      var Vers = dntini.GetIniValue("Optionen", "VersTxt", "VersionDTO.txt");
                      // The Update dialog appears only when the version-file download returns 1;
                      // declining it leaves nF at 0, so the stamp stays old and the check repeats
                      // on the next start.
                      if (h.downloadHTTP("http://updates.example/PrxPRG/", Vers, Application.StartupPath + @"\Updates\Version.txt", 0) == 1)
                      {
                        using (Update d = new Update())
                        {
                          d.TopMost = true;
                          if (d.ShowDialog() != DialogResult.OK) nF = 0;
                          else nF = 1;
                        }
                      }
                      if (nF != 0)
                      {
                        dntini.WriteIniValue("Allgemeinvorgabe", "LUpdate", DateTime.Now.ToShortDateString());
                      }

                    }
                  }
                  else
                  {
                    dntini.WriteIniValue("Allgemeinvorgabe", "LUpdate", "01.01.1001");
                  }
                }
              // Application.Run blocks until the main form closes; daF keeps the reference for
              // other code, and the using disposes the form afterwards.
              using (daF = new DateiAuswahl())
              {
                Application.Run(daF);
              }

              mt.ReleaseMutex();
            }
            catch (System.Exception ex)
            {
              // Any exception from the update check or the main form is shown with its full text
              // in a message box.
              MessageBox.Show(ex.ToString());
            }
          }
        }
        else
        {
          // Whether a second launch reports itself depends on Berechnungen.IstIn with the mutex
          // setting; otherwise it exits silently.
          if (Berechnungen.IstIn(2, BrideMex.Properties.Settings.Default.mutex))
          {
            System.Windows.Forms.MessageBox.Show("Das Programm wurde schon aufgerufen.\nSiehe Taskleiste oder System Tray");
          }
        }
      }
    }


    /// <summary>
    /// Es werden vom vorgänger die Werte in die neue INI-Datei übertragen.
    /// Das alte Programm wird deaktiviert.
    /// </summary>
    private static void CheckNeuInstall_AltVersion()
    {
      object p;
      // Looks up the earlier installation's directory in the machine registry; every early return
      // leaves Prg.ini unchanged.
      Registryfunktionen.GetRegistryValue(Registry.LocalMachine, @"SOFTWARE\NORSAVAN\XMLDeCrypt", @"CPath", out p);
      if (p == null) return;
      string pfad = p.ToString() + @"\Prg.ini";

      if (!File.Exists(pfad)) return;
      string s = dntini.GetIniValue("Allgemeinvorgabe", "AltV", "");
      if (string.IsNullOrEmpty(s) || s == "0") return;

      if (DevExpress.XtraEditors.XtraMessageBox.Show("Sie haben jetzt die Möglichkeit, die Verbindungsdaten vom\r\nVorgänger:'XMLDecrypt' zu übernehmen. Anderenfalls müssen Sie\r\nalle Daten manuell eingeben.\r\n\r\nMöchen Sie die Daten jetzt übernehmen?", "Datenübeernahme aus XML-Deccrrypt", MessageBoxButtons.YesNo) != DialogResult.Yes)
        return;

      MFCProfile iNI_Alt = new MFCProfile(pfad);

      s = iNI_Alt.GetIniValue("PMLayout", "SkinArt", "");
      dntini.WriteIniValue("PMLayout", "SkinArt", s);
      // Sections Labor0 to Labor7 are copied, with "-1" marking a missing key: Pw is copied only
      // after Name, and Code, Logo and Identify only after Pw.
      for (int i = 0; i < 8; i++)
      {
        s = iNI_Alt.GetIniValue("Labor" + i.ToString(), "Name", "-1");
        if (s != "-1")
        {
          dntini.WriteIniValue("Labor" + i.ToString(), "Name", s);
          s = iNI_Alt.GetIniValue("Labor" + i.ToString(), "Pw", "-1");
          if (s != "-1")
          {
            dntini.WriteIniValue("Labor" + i.ToString(), "Pw", s);
            s = iNI_Alt.GetIniValue("Labor" + i.ToString(), "Code", "");
            dntini.WriteIniValue("Labor" + i.ToString(), "Code", s);
            s = iNI_Alt.GetIniValue("Labor" + i.ToString(), "Logo", "");
            dntini.WriteIniValue("Labor" + i.ToString(), "Logo", s);
            s = iNI_Alt.GetIniValue("Labor" + i.ToString(), "Identify", "");
            dntini.WriteIniValue("Labor" + i.ToString(), "Identify", s);
          }
        }
      }
      //   Server
      s = iNI_Alt.GetIniValue("Server", "zPw", "");
      // Copying the stored access password keeps the earlier password valid for PWzugang, which
      // reads the same key.
      dntini.WriteIniValue("Server", "zPw", s);

      s = iNI_Alt.GetIniValue("Pop", "Server", "");
      dntini.WriteIniValue("Pop", "Server", s);
      s = iNI_Alt.GetIniValue("Pop", "User", "");
      dntini.WriteIniValue("Pop", "User", s);
      s = iNI_Alt.GetIniValue("Pop", "Port", "");
      dntini.WriteIniValue("Pop", "Port", s);
      s = iNI_Alt.GetIniValue("Pop", "SSL", "");
      dntini.WriteIniValue("Pop", "SSL", s);
      s = iNI_Alt.GetIniValue("Pop", "Pw", "");
      dntini.WriteIniValue("Pop", "Pw", s);
      //  Optionen
      s = iNI_Alt.GetIniValue("Optionen", "SichernVorDEL", "");
      dntini.WriteIniValue("Optionen", "SichernVorDEL", s);

      s = iNI_Alt.GetIniValue("Optionen", "Ziel", "");
      dntini.WriteIniValue("Optionen", "Ziel", s);

      s = iNI_Alt.GetIniValue("Optionen", "PDFziel", "");
      dntini.WriteIniValue("Optionen", "PDFziel", s);

      s = iNI_Alt.GetIniValue("Optionen", "AutoHolen", "");
      // The earlier value is read, but AutoHolen is always written as false.
      dntini.WriteIniValue("Optionen", "AutoHolen", "false");

      s = iNI_Alt.GetIniValue("Optionen", "Min", "");
      dntini.WriteIniValue("Optionen", "Min", s);

      s = iNI_Alt.GetIniValue("Optionen", "copyPfadXML", "");
      dntini.WriteIniValue("Optionen", "copyPfadXML", s);
      s = iNI_Alt.GetIniValue("Optionen", "copyPfadPDF", "");
      dntini.WriteIniValue("Optionen", "copyPfadPDF", s);

      // Clearing AltV stops the takeover from being offered again.
      dntini.WriteIniValue("Allgemeinvorgabe", "Neu", "");
      dntini.WriteIniValue("Allgemeinvorgabe", "AltV", "");

    }

    public static DevExpress.Utils.WaitDialogForm dlg;

    public static int parameter;
    /// <summary>
    /// PWzugang sets 0, 1 or 2 here; a non-zero value also allows '~' in a newly set password.
    /// </summary>
    public static int admin; //falls Passwort für Zugangsdaten aufgrufen wird
    public static bool server;

    public static bool autoholen;
    public static int  autoholMin;
    public static int zwSave;

    public static List<string> pwlist = new List<string>();

    public static string copyPfadXML;
    public static string copyPfadPDF;
  }

}
