/*
 * A settings dialog that loads folder paths and behaviour switches from the ini store
 * Program.dntini and from shared Program fields, lets the user edit them, and writes them back.
 * The constructor fills the controls, the Load handler sets the intermediate-save option and
 * enables controls according to Program.admin, and btnOK_Click checks the paths before saving them
 * and closing. Several checkboxes write their ini key as soon as they are toggled instead of
 * waiting for OK. The beginn flag suppresses those writes for checkEdit1, checkEdit2 and
 * checkEdit5 while values are set from code.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace BrideMex;

public class Optionen : XtraForm
{
	/// <summary>
	/// Set to true while the constructor assigns loaded values, so guarded handlers neither write
	/// back nor show their warning.
	/// </summary>
	private bool beginn;

	private System.ComponentModel.IContainer components;

	private SimpleButton btnOK;

	private LabelControl labelControl1;

	private LabelControl labelControl2;

	private TextEdit textEdit1;

	private FolderBrowserDialog folderBrowserDialog1;

	private Button button1;

	private TextEdit textEdit2;

	private Button button2;

	private GroupControl groupControl1;

	private GroupControl groupControl2;

	private CheckEdit checkEdit1;

	private CheckEdit checkEdit2;

	private LabelControl labelControl3;

	private SpinEdit spinEdit1;

	private CheckEdit checkEdit3;

	private C1.Win.C1Sizer.C1SizerLight c1SizerLight1;

	private TextEdit textEdit3;

	private Button button3;

	private LabelControl labelControl4;

	private CheckEdit checkEdit4;

	private CheckEdit checkEdit5;

	private CheckEdit checkEdit6;

	private TextEdit textEdit4;

	private LabelControl labelControl5;

	private TextEdit textEdit5;

	private LabelControl labelControl6;

	public Optionen()
	{
		beginn = true;
		InitializeComponent();
		// bool.Parse throws a FormatException for any stored value other than true or false,
		// ignoring case.
		c1SizerLight1.Enabled = bool.Parse(Program.dntini.GetIniValue("PMLayout", "Sizer", "true"));
		c1SizerLight1.ResizeFonts = c1SizerLight1.Enabled;
		textEdit1.Text = Program.dntini.GetIniValue("Optionen", "Quelle", "");
		textEdit2.Text = Program.dntini.GetIniValue("Optionen", "Ziel", "");
		textEdit3.Text = Program.dntini.GetIniValue("Optionen", "PDFziel", "");
		checkEdit1.Checked = Convert.ToBoolean(Program.dntini.GetIniValue("Optionen", "DEL", "false"));
		// The delete-all-mails box is shown only when it is already on or when Program.admin is 2.
		if (checkEdit1.Checked || Program.admin == 2)
		{
			checkEdit1.Visible = true;
		}
		else
		{
			checkEdit1.Visible = false;
		}
		beginn = false;
		checkEdit2.Checked = Convert.ToBoolean(Program.dntini.GetIniValue("Optionen", "SichernVorDEL", "True"));
		checkEdit4.Checked = Convert.ToBoolean(Program.dntini.GetIniValue("Optionen", "Minimiert", "False"));
		// If BMin is not a number, TryParse leaves result at 0. Example: with BMin 20 and
		// autoholMin 15, autoholMin is raised to 20 and the spinner minimum becomes 20.
		decimal.TryParse(Program.dntini.GetIniValue("Optionen", "BMin", "15"), out var result);
		if (Program.autoholMin < result)
		{
			Program.autoholMin = (int)result;
		}
		spinEdit1.Properties.MinValue = result;
		spinEdit1.Text = Program.autoholMin.ToString();
		checkEdit3.Checked = Program.autoholen;
		spinEdit1.Enabled = Program.autoholen;
		// The backup box appears only when BACKUP/SW is "1". beginn is raised again so that
		// setting its state is not written back.
		if (Program.dntini.GetIniValue("BACKUP", "SW", "0") == "1")
		{
			beginn = true;
			checkEdit5.Visible = true;
			if (Program.dntini.GetIniValue("BACKUP", "BCK", "0") == "0")
			{
				checkEdit5.Checked = false;
			}
			else
			{
				checkEdit5.Checked = true;
			}
			beginn = false;
		}
	}

	private void Optionen_Load(object sender, EventArgs e)
	{
		// A zwSave of 0 unchecks the box and any other value checks it. A real state change fires
		// checkEdit6_CheckStateChanged, which stores 0 or 1. Change_Label is still called below
		// because no event fires when the state does not change.
		if (Program.zwSave == 0)
		{
			checkEdit6.Checked = false;
		}
		else
		{
			checkEdit6.Checked = true;
		}
		// The copy paths are reread from the ini on every load, replacing whatever Program held
		// before.
		Program.copyPfadXML = Program.dntini.GetIniValue("Optionen", "copyPfadXML", "");
		Program.copyPfadPDF = Program.dntini.GetIniValue("Optionen", "copyPfadPDF", "");
		textEdit5.Text = Program.copyPfadXML;
		textEdit4.Text = Program.copyPfadPDF;
		Change_Label(Program.zwSave);
		base.TopMost = true;
		// Admin level 2 unlocks the source folder, the intermediate option and auto-fetch.
		// Otherwise the source folder is locked, and the intermediate option is enabled only if
		// showZw is not "0".
		if (Program.admin == 2)
		{
			checkEdit6.Enabled = true;
			textEdit1.Enabled = true;
			button1.Enabled = true;
			checkEdit3.Enabled = true;
		}
		else
		{
			textEdit1.Enabled = false;
			button1.Enabled = false;
			if (Program.dntini.GetIniValue("Optionen", "showZw", "0") == "0")
			{
				checkEdit6.Enabled = false;
			}
			else
			{
				checkEdit6.Enabled = true;
			}
		}
	}

	/// <summary>
	/// The first check that fails shows a message and leaves the dialog open without saving. Target
	/// paths need at least 2 characters, but they are tested for existence only when longer than 3:
	/// "C:" passes untested, while "D:\x" must exist. For an empty source path, No stops here and
	/// Yes continues to the next checks.
	/// </summary>
	private void btnOK_Click(object sender, EventArgs e)
	{
		if (textEdit2.Text.Length < 2)
		{
			MessageBox.Show(this, "Der Zielpfad ist nicht korrekt eingegeben worden.", "Fehlerhafte Eingabe");
		}
		else if (textEdit3.Text.Length < 2)
		{
			MessageBox.Show(this, "Der Zielpfad für PDF-Dateien ist nicht korrekt eingegeben worden.", "Fehlerhafte Eingabe");
		}
		else if (textEdit1.Text.Length == 0 && MessageBox.Show(this, "Der Quellpfad wurde nicht eingegeben.\nDadurch sind die Dateien nur per Drag & Drop\nzu entschlüsseln.\n\nIst das OK für Sie?", "Eingabe?", MessageBoxButtons.YesNo) == DialogResult.No)
		{
		}
		else if (textEdit1.Text.Length > 0 && !new DirectoryInfo(textEdit1.Text).Exists)
		{
			MessageBox.Show(this, "Der Quellpfad existiert nicht!", "Fehler bei der Eingabe");
		}
		else if (!new DirectoryInfo(textEdit2.Text).Exists && textEdit2.Text.Length > 3)
		{
			MessageBox.Show(this, "Der Zielpfad existiert nicht!", "Fehler bei der Eingabe");
		}
		else if (!new DirectoryInfo(textEdit3.Text).Exists && textEdit3.Text.Length > 3)
		{
			MessageBox.Show(this, "Der Zielpfad existiert nicht!", "Fehler bei der Eingabe");
		}
		else
		{
			// The main paths and the auto-fetch settings are written before the second paths are
			// checked, so a failure there keeps these writes.
			Program.dntini.WriteIniValue("Optionen", "Quelle", textEdit1.Text);
			Program.dntini.WriteIniValue("Optionen", "Ziel", textEdit2.Text);
			Program.dntini.WriteIniValue("Optionen", "PDFziel", textEdit3.Text);
			Program.dntini.WriteIniValue("Optionen", "AutoHolen", checkEdit3.Checked.ToString());
			Program.dntini.WriteIniValue("Optionen", "Min", spinEdit1.Text);
			Program.autoholen = checkEdit3.Checked;
			// If the spinner text is not an integer, TryParse sets autoholMin to 0.
			int.TryParse(spinEdit1.Text, out Program.autoholMin);
			if (Program.zwSave == 1)
			{
				// An empty or malformed path makes the DirectoryInfo constructor throw, and that
				// case is reported by the catch below.
				try
				{
					if (!new DirectoryInfo(textEdit5.Text).Exists && textEdit5.Text.Length > 3)
					{
						MessageBox.Show(this, "Der XML-Zielpfad2 existiert nicht!", "Fehler bei der Eingabe");
						return;
					}
					if (!new DirectoryInfo(textEdit4.Text).Exists && textEdit4.Text.Length > 3)
					{
						MessageBox.Show(this, "Der PDF-Zielpfad2 existiert nicht!", "Fehler bei der Eingabe");
						return;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, "Der Zielpfad2 ist nicht korrekt!\n\n" + ex.Message, "Fehler bei der Eingabe");
					return;
				}
				Program.copyPfadXML = textEdit5.Text;
				Program.copyPfadPDF = textEdit4.Text;
			}
			else
			{
				// With intermediate saving off, both copy paths are stored as empty strings.
				Program.copyPfadXML = "";
				Program.copyPfadPDF = "";
			}
			Program.dntini.WriteIniValue("Optionen", "copyPfadXML", Program.copyPfadXML);
			Program.dntini.WriteIniValue("Optionen", "copyPfadPDF", Program.copyPfadPDF);
			Close();
		}
	}

	/// <summary>
	/// The three browse buttons share one dialog, so the last chosen folder carries over to the
	/// next one. Cancel leaves the text unchanged.
	/// </summary>
	private void button1_Click(object sender, EventArgs e)
	{
		if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
		{
			textEdit1.Text = folderBrowserDialog1.SelectedPath;
		}
	}

	private void button2_Click(object sender, EventArgs e)
	{
		if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
		{
			textEdit2.Text = folderBrowserDialog1.SelectedPath;
		}
	}

	private void button3_Click(object sender, EventArgs e)
	{
		if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
		{
			textEdit3.Text = folderBrowserDialog1.SelectedPath;
		}
	}

	/// <summary>
	/// Warns only when the box is being checked, and writes DEL at once.
	/// </summary>
	private void checkEdit1_CheckedChanged(object sender, EventArgs e)
	{
		if (!beginn)
		{
			if (((CheckEdit)sender).Checked)
			{
				MessageBox.Show("\nIst diese Checkbox aktiv, so werden alle Mails nach dem Suchen der XML-Dateien gelöscht.\nEin Aktivieren der Checkbox ist nur zu empfehlen, wenn das Emailkonto nur für die XML-Dateien eingerichtet wurde, und man mit dieser Funktion auch unerwünschte Mails entfernen möchte.", "Vorsicht ");
			}
			Program.dntini.WriteIniValue("Optionen", "DEL", ((CheckEdit)sender).Checked.ToString());
		}
	}

	private void checkEdit2_CheckedChanged(object sender, EventArgs e)
	{
		if (!beginn)
		{
			Program.dntini.WriteIniValue("Optionen", "SichernVorDEL", ((CheckEdit)sender).Checked.ToString());
		}
	}

	/// <summary>
	/// Only enables the interval spinner. AutoHolen itself is saved when OK is pressed.
	/// </summary>
	private void checkEdit3_CheckedChanged(object sender, EventArgs e)
	{
		spinEdit1.Enabled = checkEdit3.Checked;
	}

	/// <summary>
	/// Not guarded by beginn, so the constructor's assignment also writes Minimiert.
	/// </summary>
	private void checkEdit4_CheckedChanged(object sender, EventArgs e)
	{
		Program.dntini.WriteIniValue("Optionen", "Minimiert", ((CheckEdit)sender).Checked.ToString());
	}

	/// <summary>
	/// Wired to Click. It writes "0" when the box reads checked at that moment and "1" otherwise.
	/// </summary>
	private void Check_Sichern(object sender, EventArgs e)
	{
		if (!beginn)
		{
			if (checkEdit5.Checked)
			{
				Program.dntini.WriteIniValue("BACKUP", "Bck", "0");
			}
			else
			{
				Program.dntini.WriteIniValue("BACKUP", "Bck", "1");
			}
		}
	}

	/// <summary>
	/// A value of 0 means direct mode: the labels say target folder and the second path fields are
	/// disabled. Any other value switches to intermediate wording and enables those fields.
	/// </summary>
	private void Change_Label(int w)
	{
		if (w == 0)
		{
			labelControl2.Text = "Ordner der entschlüsselten XML-Dateien (Zielordner)";
			labelControl4.Text = "Ordner der PDF-Dateien (Zielordner)";
			labelControl5.Enabled = false;
			labelControl6.Enabled = false;
			textEdit4.Enabled = false;
			textEdit5.Enabled = false;
		}
		else
		{
			labelControl2.Text = "Ordner der entschlüsselten XML-Dateien (Zwischen-Zielordner)";
			labelControl4.Text = "Ordner der PDF-Dateien (Zwischen-Zielordner)";
			labelControl5.Enabled = true;
			labelControl6.Enabled = true;
			textEdit4.Enabled = true;
			textEdit5.Enabled = true;
		}
	}

	/// <summary>
	/// Updates the ini and Program.zwSave at once, whether or not OK is pressed later.
	/// </summary>
	private void checkEdit6_CheckStateChanged(object sender, EventArgs e)
	{
		if (checkEdit6.Checked)
		{
			Program.dntini.WriteIniValue("Optionen", "zwSave", "1");
			Program.zwSave = 1;
			Change_Label(1);
		}
		else
		{
			Program.dntini.WriteIniValue("Optionen", "zwSave", "0");
			Program.zwSave = 0;
			Change_Label(0);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Wires the checkbox events before the constructor assigns loaded values, which is why beginn
	/// is needed. The spinner is limited to 15–120 with a default of 30, and the constructor may
	/// raise the minimum.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrideMex.Optionen));
		DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
		DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
		DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
		DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
		this.c1SizerLight1 = new C1.Win.C1Sizer.C1SizerLight(this.components);
		this.btnOK = new DevExpress.XtraEditors.SimpleButton();
		this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
		this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
		this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
		this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
		this.button1 = new System.Windows.Forms.Button();
		this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
		this.button2 = new System.Windows.Forms.Button();
		this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
		this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
		this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
		this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
		this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
		this.checkEdit6 = new DevExpress.XtraEditors.CheckEdit();
		this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
		this.button3 = new System.Windows.Forms.Button();
		this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
		this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
		this.checkEdit5 = new DevExpress.XtraEditors.CheckEdit();
		this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
		this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
		this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
		this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
		this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
		this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
		((System.ComponentModel.ISupportInitialize)this.c1SizerLight1).BeginInit();
		this.textEdit1.Properties.BeginInit();
		this.textEdit2.Properties.BeginInit();
		((System.ComponentModel.ISupportInitialize)this.groupControl1).BeginInit();
		this.groupControl1.SuspendLayout();
		this.textEdit4.Properties.BeginInit();
		this.textEdit5.Properties.BeginInit();
		this.checkEdit6.Properties.BeginInit();
		this.textEdit3.Properties.BeginInit();
		((System.ComponentModel.ISupportInitialize)this.groupControl2).BeginInit();
		this.groupControl2.SuspendLayout();
		this.checkEdit5.Properties.BeginInit();
		this.checkEdit4.Properties.BeginInit();
		this.spinEdit1.Properties.BeginInit();
		this.checkEdit3.Properties.BeginInit();
		this.checkEdit2.Properties.BeginInit();
		this.checkEdit1.Properties.BeginInit();
		base.SuspendLayout();
		this.c1SizerLight1.Enabled = false;
		this.c1SizerLight1.ResizeFonts = false;
		this.btnOK.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnOK.ImageOptions.Image");
		this.btnOK.Location = new System.Drawing.Point(454, 479);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(75, 29);
		this.btnOK.TabIndex = 4;
		this.btnOK.Text = "OK";
		this.btnOK.Click += new System.EventHandler(btnOK_Click);
		this.labelControl1.Location = new System.Drawing.Point(5, 34);
		this.labelControl1.Name = "labelControl1";
		this.labelControl1.Size = new System.Drawing.Size(283, 13);
		this.labelControl1.TabIndex = 5;
		this.labelControl1.Text = "Ordner der verschlüsselten XML/PDF-Dateien (Quellordner)";
		this.labelControl2.Location = new System.Drawing.Point(4, 84);
		this.labelControl2.Name = "labelControl2";
		this.labelControl2.Size = new System.Drawing.Size(252, 13);
		this.labelControl2.TabIndex = 6;
		this.labelControl2.Text = "Ordner der entschlüsselten XML-Dateien (Zielordner)";
		this.textEdit1.Location = new System.Drawing.Point(5, 54);
		this.textEdit1.Name = "textEdit1";
		this.textEdit1.Size = new System.Drawing.Size(482, 20);
		this.textEdit1.TabIndex = 7;
		this.textEdit1.ToolTip = "Geben Sie hier einen Pfad ein, in den die verschlüsselten XML-Dateien gespeichert werden sollen.";
		this.button1.Image = (System.Drawing.Image)resources.GetObject("button1.Image");
		this.button1.Location = new System.Drawing.Point(493, 51);
		this.button1.Name = "button1";
		this.button1.Size = new System.Drawing.Size(23, 23);
		this.button1.TabIndex = 9;
		this.button1.UseVisualStyleBackColor = true;
		this.button1.Click += new System.EventHandler(button1_Click);
		this.textEdit2.Location = new System.Drawing.Point(5, 103);
		this.textEdit2.Name = "textEdit2";
		this.textEdit2.Size = new System.Drawing.Size(482, 20);
		this.textEdit2.TabIndex = 8;
		this.textEdit2.ToolTip = "Geben Sie hier den Pfad ein, den Ihr Verwaltungsprogramm für die XML-Dateien erwartet. (Importverzeichnis)";
		this.button2.Image = (System.Drawing.Image)resources.GetObject("button2.Image");
		this.button2.Location = new System.Drawing.Point(493, 100);
		this.button2.Name = "button2";
		this.button2.Size = new System.Drawing.Size(23, 22);
		this.button2.TabIndex = 10;
		this.button2.UseVisualStyleBackColor = true;
		this.button2.Click += new System.EventHandler(button2_Click);
		this.groupControl1.Controls.Add(this.textEdit4);
		this.groupControl1.Controls.Add(this.labelControl5);
		this.groupControl1.Controls.Add(this.textEdit5);
		this.groupControl1.Controls.Add(this.labelControl6);
		this.groupControl1.Controls.Add(this.checkEdit6);
		this.groupControl1.Controls.Add(this.textEdit3);
		this.groupControl1.Controls.Add(this.button3);
		this.groupControl1.Controls.Add(this.labelControl4);
		this.groupControl1.Controls.Add(this.textEdit1);
		this.groupControl1.Controls.Add(this.labelControl1);
		this.groupControl1.Controls.Add(this.textEdit2);
		this.groupControl1.Controls.Add(this.button2);
		this.groupControl1.Controls.Add(this.button1);
		this.groupControl1.Controls.Add(this.labelControl2);
		this.groupControl1.Location = new System.Drawing.Point(13, 13);
		this.groupControl1.Name = "groupControl1";
		this.groupControl1.Size = new System.Drawing.Size(538, 298);
		this.groupControl1.TabIndex = 11;
		this.groupControl1.Text = "Eingabe der Quell- und Zielordner";
		this.textEdit4.Location = new System.Drawing.Point(12, 267);
		this.textEdit4.Name = "textEdit4";
		this.textEdit4.Size = new System.Drawing.Size(482, 20);
		this.textEdit4.TabIndex = 18;
		this.textEdit4.ToolTip = "Geben Sie hier den Pfad ein, in den eventuelle entschlüsselte PDF-Dateien gespeichert werden sollen.";
		this.labelControl5.Location = new System.Drawing.Point(12, 248);
		this.labelControl5.Name = "labelControl5";
		this.labelControl5.Size = new System.Drawing.Size(175, 13);
		this.labelControl5.TabIndex = 17;
		this.labelControl5.Text = "Ordner der PDF-Dateien (Zielordner)";
		this.textEdit5.Location = new System.Drawing.Point(13, 222);
		this.textEdit5.Name = "textEdit5";
		this.textEdit5.Size = new System.Drawing.Size(482, 20);
		this.textEdit5.TabIndex = 16;
		this.textEdit5.ToolTip = "Geben Sie hier den Pfad ein, den Ihr Verwaltungsprogramm für die XML-Dateien erwartet. (Importverzeichnis)";
		this.labelControl6.Location = new System.Drawing.Point(12, 203);
		this.labelControl6.Name = "labelControl6";
		this.labelControl6.Size = new System.Drawing.Size(252, 13);
		this.labelControl6.TabIndex = 15;
		this.labelControl6.Text = "Ordner der entschlüsselten XML-Dateien (Zielordner)";
		this.checkEdit6.Location = new System.Drawing.Point(6, 175);
		this.checkEdit6.Name = "checkEdit6";
		this.checkEdit6.Properties.Caption = "Dateien zwischenspeichern";
		this.checkEdit6.Size = new System.Drawing.Size(173, 20);
		toolTipTitleItem1.Text = "XML- bzw PDF- Dateien zwischenspeichern";
		toolTipItem1.LeftIndent = 6;
		toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
		toolTipTitleItem2.LeftIndent = 6;
		toolTipTitleItem2.Text = "Die im Programmfenster angezeigten Dateien, sind also die, die im Zwischenordner gespeichert sind.\r\nGelöscht wird nur im Zwischenordner.";
		superToolTip1.Items.Add(toolTipTitleItem1);
		superToolTip1.Items.Add(toolTipItem1);
		superToolTip1.Items.Add(toolTipTitleItem2);
		this.checkEdit6.SuperTip = superToolTip1;
		this.checkEdit6.TabIndex = 14;
		this.checkEdit6.CheckStateChanged += new System.EventHandler(checkEdit6_CheckStateChanged);
		this.textEdit3.Location = new System.Drawing.Point(4, 148);
		this.textEdit3.Name = "textEdit3";
		this.textEdit3.Size = new System.Drawing.Size(482, 20);
		this.textEdit3.TabIndex = 12;
		this.textEdit3.ToolTip = "Geben Sie hier den Pfad ein, in den eventuelle entschlüsselte PDF-Dateien gespeichert werden sollen.";
		this.button3.Image = (System.Drawing.Image)resources.GetObject("button3.Image");
		this.button3.Location = new System.Drawing.Point(492, 145);
		this.button3.Name = "button3";
		this.button3.Size = new System.Drawing.Size(23, 22);
		this.button3.TabIndex = 13;
		this.button3.UseVisualStyleBackColor = true;
		this.button3.Click += new System.EventHandler(button3_Click);
		this.labelControl4.Location = new System.Drawing.Point(4, 129);
		this.labelControl4.Name = "labelControl4";
		this.labelControl4.Size = new System.Drawing.Size(175, 13);
		this.labelControl4.TabIndex = 11;
		this.labelControl4.Text = "Ordner der PDF-Dateien (Zielordner)";
		this.groupControl2.Controls.Add(this.checkEdit5);
		this.groupControl2.Controls.Add(this.checkEdit4);
		this.groupControl2.Controls.Add(this.labelControl3);
		this.groupControl2.Controls.Add(this.spinEdit1);
		this.groupControl2.Controls.Add(this.checkEdit3);
		this.groupControl2.Controls.Add(this.checkEdit2);
		this.groupControl2.Controls.Add(this.checkEdit1);
		this.groupControl2.Location = new System.Drawing.Point(13, 338);
		this.groupControl2.Name = "groupControl2";
		this.groupControl2.Size = new System.Drawing.Size(538, 143);
		this.groupControl2.TabIndex = 12;
		this.groupControl2.Text = "Verhalten ";
		this.checkEdit5.Location = new System.Drawing.Point(263, 104);
		this.checkEdit5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.checkEdit5.Name = "checkEdit5";
		this.checkEdit5.Properties.Caption = "Dateien vor dem Löschen sichern";
		this.checkEdit5.Size = new System.Drawing.Size(232, 20);
		this.checkEdit5.TabIndex = 6;
		this.checkEdit5.ToolTip = "Bei Aktivierung, wird vor dem Löschen einer Datei, diese im Unterverzeichnis BAK gesichert ";
		this.checkEdit5.Visible = false;
		this.checkEdit5.Click += new System.EventHandler(Check_Sichern);
		this.checkEdit4.Location = new System.Drawing.Point(5, 104);
		this.checkEdit4.Name = "checkEdit4";
		this.checkEdit4.Properties.Caption = "minimiert in Taskleiste nach Programmstart";
		this.checkEdit4.Size = new System.Drawing.Size(202, 20);
		this.checkEdit4.TabIndex = 5;
		this.checkEdit4.CheckedChanged += new System.EventHandler(checkEdit4_CheckedChanged);
		this.labelControl3.Location = new System.Drawing.Point(327, 72);
		this.labelControl3.Name = "labelControl3";
		this.labelControl3.Size = new System.Drawing.Size(75, 13);
		this.labelControl3.TabIndex = 4;
		this.labelControl3.Text = "Minuten suchen";
		this.spinEdit1.EditValue = new decimal(new int[] { 30, 0, 0, 0 });
		this.spinEdit1.Location = new System.Drawing.Point(266, 67);
		this.spinEdit1.Name = "spinEdit1";
		this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
		{
			new DevExpress.XtraEditors.Controls.EditorButton()
		});
		this.spinEdit1.Properties.IsFloatValue = false;
		this.spinEdit1.Properties.Mask.EditMask = "N00";
		this.spinEdit1.Properties.MaxValue = new decimal(new int[] { 120, 0, 0, 0 });
		this.spinEdit1.Properties.MinValue = new decimal(new int[] { 15, 0, 0, 0 });
		this.spinEdit1.Size = new System.Drawing.Size(50, 20);
		this.spinEdit1.TabIndex = 3;
		this.checkEdit3.Enabled = false;
		this.checkEdit3.Location = new System.Drawing.Point(5, 68);
		this.checkEdit3.Name = "checkEdit3";
		this.checkEdit3.Properties.Caption = "Nach XML-Dateien, automatisch alle";
		this.checkEdit3.Size = new System.Drawing.Size(202, 20);
		this.checkEdit3.TabIndex = 2;
		this.checkEdit3.ToolTip = "Es wird regelmäßig in den eingestellten Zeitabständen nach neuen XML-Dateien gesucht.";
		this.checkEdit3.CheckedChanged += new System.EventHandler(checkEdit3_CheckedChanged);
		this.checkEdit2.Location = new System.Drawing.Point(5, 32);
		this.checkEdit2.Name = "checkEdit2";
		this.checkEdit2.Properties.Caption = "gelöschte XML/PDF Dateien vorher sichern";
		this.checkEdit2.Size = new System.Drawing.Size(232, 20);
		this.checkEdit2.TabIndex = 1;
		this.checkEdit2.ToolTip = "Alle XML-Dateien, die Sie im Contol-Fenster löschen, werden in einem Verzeichnis gesichert, wenn Sie die Checkbox aktivieren.";
		this.checkEdit2.CheckedChanged += new System.EventHandler(checkEdit2_CheckedChanged);
		this.checkEdit1.Location = new System.Drawing.Point(263, 32);
		this.checkEdit1.Name = "checkEdit1";
		this.checkEdit1.Properties.Caption = "löschen aller eMails?";
		this.checkEdit1.Size = new System.Drawing.Size(146, 20);
		this.checkEdit1.TabIndex = 0;
		this.checkEdit1.ToolTip = "Beim aktivieren dieses Kontrollkästchens, werden nicht nur die Mails, die XML-Dateien beinhalten gelöscht, sondern auch alle anderen Mails!";
		this.checkEdit1.CheckedChanged += new System.EventHandler(checkEdit1_CheckedChanged);
		this.c1SizerLight1.SetAutoResize(this, false);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoSize = true;
		base.ClientSize = new System.Drawing.Size(595, 551);
		base.ControlBox = false;
		base.Controls.Add(this.groupControl2);
		base.Controls.Add(this.groupControl1);
		base.Controls.Add(this.btnOK);
		base.IconOptions.ShowIcon = false;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "Optionen";
		base.ShowInTaskbar = false;
		base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Optionen";
		base.TopMost = true;
		base.Load += new System.EventHandler(Optionen_Load);
		((System.ComponentModel.ISupportInitialize)this.c1SizerLight1).EndInit();
		this.textEdit1.Properties.EndInit();
		this.textEdit2.Properties.EndInit();
		((System.ComponentModel.ISupportInitialize)this.groupControl1).EndInit();
		this.groupControl1.ResumeLayout(false);
		this.groupControl1.PerformLayout();
		this.textEdit4.Properties.EndInit();
		this.textEdit5.Properties.EndInit();
		this.checkEdit6.Properties.EndInit();
		this.textEdit3.Properties.EndInit();
		((System.ComponentModel.ISupportInitialize)this.groupControl2).EndInit();
		this.groupControl2.ResumeLayout(false);
		this.groupControl2.PerformLayout();
		this.checkEdit5.Properties.EndInit();
		this.checkEdit4.Properties.EndInit();
		this.spinEdit1.Properties.EndInit();
		this.checkEdit3.Properties.EndInit();
		this.checkEdit2.Properties.EndInit();
		this.checkEdit1.Properties.EndInit();
		base.ResumeLayout(false);
	}
}
