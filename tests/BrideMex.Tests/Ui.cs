using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using BrideMex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrideMex.Tests
{
    /// <summary>
    /// Each test gets a fresh working folder (Prg.ini, DTReceive.log) and drives the program's
    /// windows; modal windows that open meanwhile go to the queued handlers (else they are
    /// closed), message boxes to the queued answers (else their first button), and the message
    /// boxes' texts are kept.
    /// </summary>
    public abstract class Ui : IDisposable
    {
        protected readonly string Dir;
        protected readonly List<string> Meldungen = new List<string>();
        private readonly Queue<Action<Form>> handler = new Queue<Action<Form>>();
        private readonly Queue<DialogResult> antworten = new Queue<DialogResult>();
        private readonly HashSet<Form> behandelt = new HashSet<Form>();
        private readonly Timer timer;

        static Ui()
        {
            // Mono's settings provider reads the entry assembly's .exe.config, and the test host
            // has none: the tests' App.config is handed in as the program's .exe.config would be.
            var section = (System.Configuration.ClientSettingsSection)System.Configuration.ConfigurationManager.GetSection("applicationSettings/BrideMex.Properties.Settings");
            foreach (System.Configuration.SettingElement e in section.Settings)
                Properties.Settings.Default[e.Name] = Convert.ChangeType(e.Value.ValueXml.InnerText, Properties.Settings.Default[e.Name].GetType());
        }

        protected Ui()
        {
            Dir = Path.Combine(Path.GetTempPath(), "bmx-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            Program.dntini = new MFCProfile(".\\Prg.ini");
            Program.anzLabors = 8;
            Program.labCurSel = Program.aktLabor = Program.admin = Program.zwSave = 0;
            Program.autoholen = false;
            Program.laborname = Program.laborPw = Program.laborCode = "";
            Program.copyPfadXML = Program.copyPfadPDF = "";
            Program.daF = null;
            Program.dlg = null;
            timer = new Timer { Interval = 40 };
            timer.Tick += Tick;
            timer.Start();
        }

        public virtual void Dispose()
        {
            timer.Dispose();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        }

        protected Ini Ini => new Ini();

        /// <summary>The next modal window is handed to this.</summary>
        protected void Dann(Action<Form> h) => handler.Enqueue(h);

        /// <summary>Answers the next message box with the button of that result.</summary>
        protected void Antworte(DialogResult r) => antworten.Enqueue(r);

        private void Tick(object sender, EventArgs e)
        {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !behandelt.Contains(x));
            if (f == null) return;
            behandelt.Add(f);
            // a dialog shown again (the same instance) is handled again
            f.VisibleChanged += (s, a) => { if (!f.Visible) behandelt.Remove(f); };
            bool box = f.GetType().Name == "MessageBoxForm";
            if (box) Meldungen.Add(f.Text + ": " + Feld<string>(f, "msgbox_text"));
            Action<Form> h;
            if (box)
            {
                DialogResult r = antworten.Count > 0 ? antworten.Dequeue() : DialogResult.None;
                h = x => Knopf(x, r);
            }
            else h = handler.Count > 0 ? handler.Dequeue() : (x => x.Close());
            // run from the message queue, not inside Tick, so that the timer ticks on in nested
            // dialogs; a window the handler leaves open is closed
            f.BeginInvoke(new Action(() =>
            {
                h(f);
                if (!box && !f.IsDisposed && f.Visible) f.Close();
            }));
        }

        private static void Knopf(Form box, DialogResult r)
        {
            Button[] buttons = Feld<Button[]>(box, "buttons").Where(b => b != null).ToArray();
            (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == r.ToString()) ?? buttons[0]).PerformClick();
        }

        /// <summary>Runs Program.Main; the steps get the main window once it shows, then it closes.</summary>
        protected void Start(Action<DateiAuswahl> schritte)
        {
            Exception fehler = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                if (Program.daF == null || !Program.daF.Visible) return;
                Application.Idle -= idle;
                try { schritte(Program.daF); }
                catch (Exception ex) { fehler = ex; }
                Program.daF.Close();
            };
            Application.Idle += idle;
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            Application.Idle -= idle;
            if (fehler != null) ExceptionDispatchInfo.Capture(fehler).Throw();
        }

        public static T Feld<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (fi != null) return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Clicks a button of a form, as the user would.</summary>
        protected static void Klick(Form f, string button) => Feld<Button>(f, button).PerformClick();

        /// <summary>Calls a control's OnX method (OnClick, OnLeave, OnTick ...), as Windows would.</summary>
        protected static void Ereignis(object c, string methode, EventArgs e)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null);
                if (m != null) { m.Invoke(c, new object[] { e }); return; }
            }
        }

        /// <summary>Types into a field and leaves it, as the user would.</summary>
        protected static void Tippe(Form f, string feld, string text)
        {
            TextBox t = Feld<TextBox>(f, feld);
            t.Text = text;
            Ereignis(t, "OnLeave", EventArgs.Empty);
        }

        /// <summary>Opens ZugangsDaten from the main window, behind PWzugang with its password.</summary>
        protected void Zugangsdaten(DateiAuswahl f, Action<Form> schritte)
        {
            Ini["Server", "zPw"] = Verschluesselt("zugang1");
            Dann(pw => Tippe(pw, "textEdit1", "zugang1"));
            Dann(schritte);
            Klick(f, "btnZugang");
        }

        /// <summary>The rows the grid shows, as the values of each row's cells.</summary>
        protected static List<string[]> Zeilen(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToList();
        }

        /// <summary>Makes a folder below the working folder.</summary>
        protected string Ordner(string name) => Directory.CreateDirectory(Path.Combine(Dir, name)).FullName;

        protected string[] Log => File.Exists(Path.Combine(Dir, "DTReceive.log")) ? File.ReadAllLines(Path.Combine(Dir, "DTReceive.log")) : new string[0];

        /// <summary>A password (or a patient text) encoded as ZugangsDaten and the labs store it.</summary>
        protected static string Verschluesselt(string pw)
        {
            while (pw.Length < 10) pw += "^";
            return Berechnungen.MkBytesInString(Berechnungen.EncodeBytes(System.Text.Encoding.ASCII.GetBytes(pw)));
        }

        /// <summary>Encrypts a file as the labs do (MkSym_De_CryptFile with w = 1).</summary>
        protected static void Verschluessle(string inhalt, string datei, string pw)
        {
            string klar = datei + ".klar";
            File.WriteAllText(klar, inhalt);
            Assert.True(Berechnungen.MkSym_De_CryptFile(klar, datei, 1, Berechnungen.GetSymKeyFromPassw(pw)));
            File.Delete(klar);
        }
    }

    public class Ini
    {
        public string this[string sektion, string schluessel]
        {
            get { return Program.dntini.GetIniValue(sektion, schluessel, null); }
            set { Program.dntini.WriteIniValue(sektion, schluessel, value); }
        }
    }
}
