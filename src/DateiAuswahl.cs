/*
 * Main window that shows the decrypted invoices and runs the whole intake. It reads the lab names
 * from the ini into the combo box and fills the grid from the XML target folder and the PDF target
 * folder. It decrypts incoming .XMLS files into .XML and moves incoming PDFs. Program.labCurSel
 * and Program.aktLabor hold the chosen lab, and Berechnungen.LiesLabordaten loads that lab's data
 * into Program, where VerarbeiteDatei reads Program.laborPw and VomServerHolen reads
 * Program.laborCode. Buttons, the timer and drag and drop all lead to VerarbeiteDatei or to a mail
 * or server fetch, and each path ends with LiesDateien so the grid shows the folders as they now
 * are.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BrideMex
{
  /// <summary>
  /// Hauptfenster: listet die entschlüsselten Rechnungen (XML im Ziel-, PDF im PDF-Ordner),
  /// entschlüsselt, holt Mails und Dateien vom Server und öffnet die Dialoge.
  /// </summary>
  public class DateiAuswahl : DevExpress.XtraEditors.XtraForm
  {
    public DateiAuswahl()
    {
      InitializeComponent();
      // The ini value is upper-cased before comparing, so "true" and "True" both start the form
      // minimized; a missing key gives "False".
      if (Program.dntini.GetIniValue("Optionen", "Minimiert", "False").ToUpper() == "TRUE")
      {
        this.WindowState = FormWindowState.Minimized;
      }
      // Labs are read before files, because setting the combo index in LiesLabore loads the chosen
      // lab's data into Program.
      LiesLabore();
      LiesDateien();
    }

    private void DateiAuswahl_Load(object sender, EventArgs e)
    {
      StelleTimer();
    }

    /// <summary>
    /// Labore 01..anzLab mit ihren Namen in die Auswahl
    /// </summary>
    private void LiesLabore()
    {
      // The index is saved before Clear. Clear can raise SelectedIndexChanged with -1, which the
      // handler ignores. The saved value must lie between -1 and anzLabors-1, or setting
      // SelectedIndex throws.
      int sel = Program.labCurSel;
      cmbLabor.Properties.Items.Clear();
      for (int i = 0; i < Program.anzLabors; i++)
      {
        // The label is 1-based but the ini section is 0-based: i = 0 gives "01  " followed by the
        // Name from section "Labor0".
        cmbLabor.Properties.Items.Add((i + 1).ToString("00") + "  " + Program.dntini.GetIniValue("Labor" + i, "Name", ""));
      }
      cmbLabor.SelectedIndex = sel;
    }

    private void cmbLabor_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A cleared list reports -1; returning here keeps that value out of Program.labCurSel.
      if (cmbLabor.SelectedIndex < 0) return;
      Program.labCurSel = cmbLabor.SelectedIndex;
      Program.aktLabor = cmbLabor.SelectedIndex;
      // Loads the chosen lab's data into Program, including the password that VerarbeiteDatei
      // later uses for decryption.
      Berechnungen.LiesLabordaten(Program.labCurSel);
    }

    /// <summary>
    /// liest die XML- und PDF-Dateien der Zielordner in die Liste
    /// </summary>
    public void LiesDateien()
    {
      // A new list is built each time and then replaces the DataSource, so rows of deleted files
      // vanish. XML rows come first, then PDF rows.
      List<Rechnungszeile> zeilen = new List<Rechnungszeile>();
      LiesOrdner(zeilen, Program.dntini.GetIniValue("Optionen", "Ziel", ""), ".XML");
      LiesOrdner(zeilen, Program.dntini.GetIniValue("Optionen", "PDFziel", ""), ".PDF");
      gridControl1.DataSource = zeilen;
    }

    private static void LiesOrdner(List<Rechnungszeile> zeilen, string ordner, string endung)
    {
      // An empty or missing folder adds no rows and raises no error.
      if (ordner.Length == 0 || !Directory.Exists(ordner)) return;
      foreach (string f in Directory.GetFiles(ordner))
      {
        string name = Path.GetFileName(f);
        // The match is case-insensitive and exact: "a.xml" is listed, but "a.XMLS" is not, because
        // its extension is ".XMLS".
        if (Path.GetExtension(name).ToUpper() != endung) continue;
        string datei = ordner + "\\" + name;
        // Lines are read with index 0 from the decrypted XML or from the PDF. The row constructor
        // accepts a null result.
        string[] s = endung == ".XML" ? Berechnungen.LiesCryptStrs(datei, 0) : Berechnungen.LiesPDFStrs(datei, 0);
        zeilen.Add(new Rechnungszeile(s, name, datei));
      }
    }

    /// <summary>
    /// entschlüsselt alle .XMLS des Quellordners und verschiebt dessen PDFs
    /// </summary>
    private void Entschluesseln()
    {
      string quelle = Program.dntini.GetIniValue("Optionen", "Quelle", "");
      if (quelle.Length > 0 && Directory.Exists(quelle))
      {
        foreach (string f in Directory.GetFiles(quelle))
        {
          VerarbeiteDatei(quelle, Path.GetFileName(f));
        }
      }
      // The list is refreshed even when the source folder is unset or missing.
      LiesDateien();
    }

    /// <summary>
    /// .XMLS mit dem Passwort des gewählten Labors in den Zielordner entschlüsseln,
    /// .PDF in den PDF-Ordner verschieben; bei zwSave zusätzlich in die zweiten Ordner kopieren
    /// </summary>
    private static void VerarbeiteDatei(string ordner, string name)
    {
      string datei = ordner + "\\" + name;
      string endung = Path.GetExtension(name).ToUpper();
      // Any extension other than .XMLS or .PDF is left untouched in its folder.
      if (endung == ".XMLS")
      {
        // Example: "R123.XMLS" is written as "R123.XML" into the Ziel folder.
        string xmlName = Path.GetFileNameWithoutExtension(name) + ".XML";
        string ziel = Program.dntini.GetIniValue("Optionen", "Ziel", "") + "\\" + xmlName;
        // When decryption reports failure, the method returns at once: no copy is made and the
        // .XMLS stays in place for the next run.
        if (!Berechnungen.MkSym_De_CryptFile(datei, ziel, 0, Berechnungen.GetSymKeyFromPassw(Program.laborPw))) return;
        if (Program.zwSave == 1) Berechnungen.CopyDatei(ziel, Program.copyPfadXML + "\\" + xmlName);
        string bak = "";
        // Backup is on only when [BACKUP] Bck is exactly "1". The BAK folder is a subfolder of the
        // source folder. Otherwise an empty path is passed to DateiDel.
        if (Program.dntini.GetIniValue("BACKUP", "Bck", "0") == "1")
        {
          bak = ordner + "\\BAK";
          Directory.CreateDirectory(bak);
        }
        Berechnungen.DateiDel(datei, 1, bak);
      }
      else if (endung == ".PDF")
      {
        string ziel = Program.dntini.GetIniValue("Optionen", "PDFziel", "") + "\\" + name;
        // The copy to copyPfadPDF is made from the new location, so it has to follow the rename.
        Berechnungen.RenDatei(datei, ziel);
        if (Program.zwSave == 1) Berechnungen.CopyDatei(ziel, Program.copyPfadPDF + "\\" + name);
      }
    }

    /// <summary>
    /// holt für jedes Labor mit Zugangscode die neuen Dateien vom Server
    /// </summary>
    private void VomServerHolen(bool anzeigen)
    {
      for (int i = 0; i < Program.anzLabors; i++)
      {
        // Labs without an access code are skipped, and their data is never loaded.
        if (Program.dntini.GetIniValue("Labor" + i, "Code", "").Length == 0) continue;
        // Program.aktLabor and the loaded lab data are switched to each lab in turn, because
        // code[0] and code[1] are taken from Program.laborCode after LiesLabordaten(i).
        Program.aktLabor = i;
        Berechnungen.LiesLabordaten(i);
        // When splitting returns null, two null parts are passed on.
        string[] code = Berechnungen.TeileMultpStrings(Berechnungen.GetDecodedString(Program.laborCode), ';') ?? new string[2];
        Berechnungen.GetFromServer(code[0], code[1], 0, anzeigen);
      }
      // The selected lab is restored, so later decryption uses its password again and not the
      // password of the last lab in the loop.
      Program.aktLabor = Program.labCurSel;
      Berechnungen.LiesLabordaten(Program.labCurSel);
    }

    private void StelleTimer()
    {
      timer1.Enabled = false;
      // The timer stays off unless auto-fetch is on and the interval is positive. A positive
      // interval is also what Timer.Interval requires.
      if (Program.autoholen && Program.autoholMin > 0)
      {
        // The interval is given in minutes and converted to milliseconds: 5 becomes 300000.
        timer1.Interval = Program.autoholMin * 60000;
        timer1.Enabled = true;
      }
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      // Mails are fetched first, then the server, then the files are decrypted, so files fetched
      // in the same tick are decrypted and listed in that tick. The false argument runs both
      // fetches without display.
      Berechnungen.GetMails(false);
      VomServerHolen(false);
      Entschluesseln();
    }

    private void btnEntschluesseln_Click(object sender, EventArgs e)
    {
      Entschluesseln();
    }

    private void btnMails_Click(object sender, EventArgs e)
    {
      Berechnungen.GetMails(true);
      LiesDateien();
    }

    private void btnServer_Click(object sender, EventArgs e)
    {
      VomServerHolen(true);
      LiesDateien();
    }

    private void btnLoeschen_Click(object sender, EventArgs e)
    {
      // Without a focused row, nothing happens.
      Rechnungszeile z = gridView1.GetFocusedRow() as Rechnungszeile;
      if (z == null) return;
      string bak = "";
      // Unlike the backup in VerarbeiteDatei, this backup is on by default.
      if (Program.dntini.GetIniValue("Optionen", "SichernVorDEL", "True").ToUpper() == "TRUE")
      {
        // The BAK folder sits beside the file. "C:\Ziel\R1.XML" gives "C:\Ziel\BAK". Pfad always
        // holds a backslash, because LiesOrdner builds it that way.
        bak = z.Pfad.Substring(0, z.Pfad.LastIndexOf('\\')) + "\\BAK";
        Directory.CreateDirectory(bak);
      }
      Berechnungen.DateiDel(z.Pfad, 1, bak);
      LiesDateien();
    }

    private void btnOptionen_Click(object sender, EventArgs e)
    {
      using (Optionen o = new Optionen())
      {
        o.ShowDialog(this);
      }
      // The list and the timer are reloaded after the dialog, to pick up the folders and fetch
      // settings it may have saved.
      LiesDateien();
      StelleTimer();
    }

    private void btnZugang_Click(object sender, EventArgs e)
    {
      using (var z = new ZugangsDaten())
      {
        // The dialog opens only when active is set. The lab list is reloaded in either case.
        if (z.active) z.ShowDialog(this);
      }
      LiesLabore();
      LiesDateien();
    }

    private void btnProtokoll_Click(object sender, EventArgs e)
    {
      using (Protokoll p = new Protokoll(1, ""))
      {
        p.ShowDialog(this);
      }
    }

    private void gridView1_DoubleClick(object sender, EventArgs e)
    {
      Rechnungszeile z = gridView1.GetFocusedRow() as Rechnungszeile;
      if (z == null) return;
      using (Protokoll p = new Protokoll(3, z.Pfad))
      {
        p.ShowDialog(this);
      }
    }

    private void DateiAuswahl_DragEnter(object sender, DragEventArgs e)
    {
      // Only file drops get the Copy effect; with any other data the effect stays None and no drop
      // is offered.
      if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
    }

    private void DateiAuswahl_DragDrop(object sender, DragEventArgs e)
    {
      foreach (string f in (string[])e.Data.GetData(DataFormats.FileDrop))
      {
        // Each dropped file is handled from its own folder, so its BAK folder is created next to
        // it. Dropped folders have no extension and are skipped.
        VerarbeiteDatei(Path.GetDirectoryName(f), Path.GetFileName(f));
      }
      LiesDateien();
    }

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.ComboBoxEdit cmbLabor;
    private DevExpress.XtraGrid.GridControl gridControl1;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private DevExpress.XtraGrid.Columns.GridColumn colPatient;
    private DevExpress.XtraGrid.Columns.GridColumn colLabor;
    private DevExpress.XtraGrid.Columns.GridColumn colRechnungsnummer;
    private DevExpress.XtraGrid.Columns.GridColumn colLieferdatum;
    private DevExpress.XtraGrid.Columns.GridColumn colNetto;
    private DevExpress.XtraGrid.Columns.GridColumn colMwSt;
    private DevExpress.XtraGrid.Columns.GridColumn colBrutto;
    private DevExpress.XtraGrid.Columns.GridColumn colDatei;
    private DevExpress.XtraEditors.SimpleButton btnEntschluesseln;
    private DevExpress.XtraEditors.SimpleButton btnMails;
    private DevExpress.XtraEditors.SimpleButton btnServer;
    private DevExpress.XtraEditors.SimpleButton btnLoeschen;
    private DevExpress.XtraEditors.SimpleButton btnOptionen;
    private DevExpress.XtraEditors.SimpleButton btnZugang;
    private DevExpress.XtraEditors.SimpleButton btnProtokoll;
    private System.Windows.Forms.Timer timer1;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.cmbLabor = new DevExpress.XtraEditors.ComboBoxEdit();
      this.gridControl1 = new DevExpress.XtraGrid.GridControl();
      this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colPatient = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLabor = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colRechnungsnummer = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLieferdatum = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colNetto = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colMwSt = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colBrutto = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDatei = new DevExpress.XtraGrid.Columns.GridColumn();
      this.btnEntschluesseln = new DevExpress.XtraEditors.SimpleButton();
      this.btnMails = new DevExpress.XtraEditors.SimpleButton();
      this.btnServer = new DevExpress.XtraEditors.SimpleButton();
      this.btnLoeschen = new DevExpress.XtraEditors.SimpleButton();
      this.btnOptionen = new DevExpress.XtraEditors.SimpleButton();
      this.btnZugang = new DevExpress.XtraEditors.SimpleButton();
      this.btnProtokoll = new DevExpress.XtraEditors.SimpleButton();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.cmbLabor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
      this.SuspendLayout();
      // 
      // labelControl1
      // 
      this.labelControl1.Location = new System.Drawing.Point(12, 16);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(30, 13);
      this.labelControl1.TabIndex = 0;
      this.labelControl1.Text = "Labor";
      // 
      // cmbLabor
      // 
      this.cmbLabor.Location = new System.Drawing.Point(60, 12);
      this.cmbLabor.Name = "cmbLabor";
      this.cmbLabor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cmbLabor.Size = new System.Drawing.Size(260, 20);
      this.cmbLabor.TabIndex = 1;
      this.cmbLabor.SelectedIndexChanged += new System.EventHandler(this.cmbLabor_SelectedIndexChanged);
      // 
      // gridControl1
      // 
      this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gridControl1.Location = new System.Drawing.Point(12, 44);
      this.gridControl1.MainView = this.gridView1;
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.Size = new System.Drawing.Size(960, 420);
      this.gridControl1.TabIndex = 2;
      this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
      // 
      // gridView1
      // 
      this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPatient,
            this.colLabor,
            this.colRechnungsnummer,
            this.colLieferdatum,
            this.colNetto,
            this.colMwSt,
            this.colBrutto,
            this.colDatei});
      this.gridView1.GridControl = this.gridControl1;
      this.gridView1.Name = "gridView1";
      this.gridView1.OptionsView.ShowGroupPanel = false;
      this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
      // 
      // colPatient
      // 
      this.colPatient.Caption = "Patient";
      this.colPatient.FieldName = "Patient";
      this.colPatient.Name = "colPatient";
      this.colPatient.OptionsColumn.AllowEdit = false;
      this.colPatient.Visible = true;
      this.colPatient.VisibleIndex = 0;
      this.colPatient.Width = 160;
      // 
      // colLabor
      // 
      this.colLabor.Caption = "Labor";
      this.colLabor.FieldName = "Labor";
      this.colLabor.Name = "colLabor";
      this.colLabor.OptionsColumn.AllowEdit = false;
      this.colLabor.Visible = true;
      this.colLabor.VisibleIndex = 1;
      this.colLabor.Width = 140;
      // 
      // colRechnungsnummer
      // 
      this.colRechnungsnummer.Caption = "Rechnungsnummer";
      this.colRechnungsnummer.FieldName = "Rechnungsnummer";
      this.colRechnungsnummer.Name = "colRechnungsnummer";
      this.colRechnungsnummer.OptionsColumn.AllowEdit = false;
      this.colRechnungsnummer.Visible = true;
      this.colRechnungsnummer.VisibleIndex = 2;
      this.colRechnungsnummer.Width = 110;
      // 
      // colLieferdatum
      // 
      this.colLieferdatum.Caption = "Lieferdatum";
      this.colLieferdatum.FieldName = "Lieferdatum";
      this.colLieferdatum.Name = "colLieferdatum";
      this.colLieferdatum.OptionsColumn.AllowEdit = false;
      this.colLieferdatum.Visible = true;
      this.colLieferdatum.VisibleIndex = 3;
      this.colLieferdatum.Width = 80;
      // 
      // colNetto
      // 
      this.colNetto.Caption = "Netto";
      this.colNetto.FieldName = "Netto";
      this.colNetto.Name = "colNetto";
      this.colNetto.OptionsColumn.AllowEdit = false;
      this.colNetto.Visible = true;
      this.colNetto.VisibleIndex = 4;
      this.colNetto.Width = 70;
      // 
      // colMwSt
      // 
      this.colMwSt.Caption = "MwSt";
      this.colMwSt.FieldName = "MwSt";
      this.colMwSt.Name = "colMwSt";
      this.colMwSt.OptionsColumn.AllowEdit = false;
      this.colMwSt.Visible = true;
      this.colMwSt.VisibleIndex = 5;
      this.colMwSt.Width = 70;
      // 
      // colBrutto
      // 
      this.colBrutto.Caption = "Brutto";
      this.colBrutto.FieldName = "Brutto";
      this.colBrutto.Name = "colBrutto";
      this.colBrutto.OptionsColumn.AllowEdit = false;
      this.colBrutto.Visible = true;
      this.colBrutto.VisibleIndex = 6;
      this.colBrutto.Width = 70;
      // 
      // colDatei
      // 
      this.colDatei.Caption = "Datei";
      this.colDatei.FieldName = "Datei";
      this.colDatei.Name = "colDatei";
      this.colDatei.OptionsColumn.AllowEdit = false;
      this.colDatei.Visible = true;
      this.colDatei.VisibleIndex = 7;
      this.colDatei.Width = 220;
      // 
      // btnEntschluesseln
      // 
      this.btnEntschluesseln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnEntschluesseln.Location = new System.Drawing.Point(12, 476);
      this.btnEntschluesseln.Name = "btnEntschluesseln";
      this.btnEntschluesseln.Size = new System.Drawing.Size(120, 28);
      this.btnEntschluesseln.TabIndex = 3;
      this.btnEntschluesseln.Text = "Entschlüsseln";
      this.btnEntschluesseln.Click += new System.EventHandler(this.btnEntschluesseln_Click);
      // 
      // btnMails
      // 
      this.btnMails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnMails.Location = new System.Drawing.Point(138, 476);
      this.btnMails.Name = "btnMails";
      this.btnMails.Size = new System.Drawing.Size(120, 28);
      this.btnMails.TabIndex = 4;
      this.btnMails.Text = "eMails abholen";
      this.btnMails.Click += new System.EventHandler(this.btnMails_Click);
      // 
      // btnServer
      // 
      this.btnServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnServer.Location = new System.Drawing.Point(264, 476);
      this.btnServer.Name = "btnServer";
      this.btnServer.Size = new System.Drawing.Size(120, 28);
      this.btnServer.TabIndex = 5;
      this.btnServer.Text = "Vom Server holen";
      this.btnServer.Click += new System.EventHandler(this.btnServer_Click);
      // 
      // btnLoeschen
      // 
      this.btnLoeschen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnLoeschen.Location = new System.Drawing.Point(390, 476);
      this.btnLoeschen.Name = "btnLoeschen";
      this.btnLoeschen.Size = new System.Drawing.Size(100, 28);
      this.btnLoeschen.TabIndex = 6;
      this.btnLoeschen.Text = "Löschen";
      this.btnLoeschen.Click += new System.EventHandler(this.btnLoeschen_Click);
      // 
      // btnOptionen
      // 
      this.btnOptionen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOptionen.Location = new System.Drawing.Point(646, 476);
      this.btnOptionen.Name = "btnOptionen";
      this.btnOptionen.Size = new System.Drawing.Size(100, 28);
      this.btnOptionen.TabIndex = 7;
      this.btnOptionen.Text = "Optionen";
      this.btnOptionen.Click += new System.EventHandler(this.btnOptionen_Click);
      // 
      // btnZugang
      // 
      this.btnZugang.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnZugang.Location = new System.Drawing.Point(752, 476);
      this.btnZugang.Name = "btnZugang";
      this.btnZugang.Size = new System.Drawing.Size(110, 28);
      this.btnZugang.TabIndex = 8;
      this.btnZugang.Text = "Zugangsdaten";
      this.btnZugang.Click += new System.EventHandler(this.btnZugang_Click);
      // 
      // btnProtokoll
      // 
      this.btnProtokoll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnProtokoll.Location = new System.Drawing.Point(868, 476);
      this.btnProtokoll.Name = "btnProtokoll";
      this.btnProtokoll.Size = new System.Drawing.Size(104, 28);
      this.btnProtokoll.TabIndex = 9;
      this.btnProtokoll.Text = "Protokoll";
      this.btnProtokoll.Click += new System.EventHandler(this.btnProtokoll_Click);
      // 
      // timer1
      // 
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // DateiAuswahl
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(984, 516);
      this.Controls.Add(this.btnProtokoll);
      this.Controls.Add(this.btnZugang);
      this.Controls.Add(this.btnOptionen);
      this.Controls.Add(this.btnLoeschen);
      this.Controls.Add(this.btnServer);
      this.Controls.Add(this.btnMails);
      this.Controls.Add(this.btnEntschluesseln);
      this.Controls.Add(this.gridControl1);
      this.Controls.Add(this.cmbLabor);
      this.Controls.Add(this.labelControl1);
      this.Name = "DateiAuswahl";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "XML-Rechnungen entschlüsseln";
      this.Load += new System.EventHandler(this.DateiAuswahl_Load);
      this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DateiAuswahl_DragDrop);
      this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DateiAuswahl_DragEnter);
      ((System.ComponentModel.ISupportInitialize)(this.cmbLabor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }

  /// <summary>
  /// Eine Zeile der Rechnungsliste, aus dem, was LiesCryptStrs / LiesPDFStrs liefern
  /// </summary>
  public class Rechnungszeile
  {
    /// <summary>
    /// Fields are taken by fixed position from the read lines: 0 Patient, 5 Lieferdatum, 6
    /// Rechnungsnummer, 7 Netto, 8 MwSt, 9 Brutto, 10 Labor. The array therefore needs at least 11
    /// entries. When it is null, only Datei and Pfad are set and the other columns stay empty.
    /// </summary>
    public Rechnungszeile(string[] s, string datei, string pfad)
    {
      if (s != null)
      {
        Patient = s[0];
        Labor = s[10];
        Rechnungsnummer = s[6];
        Lieferdatum = s[5];
        Netto = s[7];
        MwSt = s[8];
        Brutto = s[9];
      }
      Datei = datei;
      Pfad = pfad;
    }

    public string Patient { get; }
    public string Labor { get; }
    public string Rechnungsnummer { get; }
    public string Lieferdatum { get; }
    public string Netto { get; }
    public string MwSt { get; }
    public string Brutto { get; }
    public string Datei { get; }
    public string Pfad { get; }
  }
}
