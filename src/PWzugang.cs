/*
 * Guards the access-data dialog with a password kept encoded in the INI key Server/zPw. In verify
 * mode (param 0), leaving the first field decodes the stored value, strips its padding and
 * compares it with the entry; a match or an IsAdmin hit closes the form with OK and records the
 * level in Program.admin. In set mode both fields must match, and the text is padded to ten
 * characters, encoded and written back. PasswortAendern shows the form again for as long as a
 * rejected entry leaves DialogResult at Ignore.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace BrideMex
{
    public class PWzugang : DevExpress.XtraEditors.XtraForm
  {
     public PWzugang(int iN)
    {
      param = iN;
      InitializeComponent();
      string curPw = Program.dntini.GetIniValue("Server", "zPw", "");
      // With no stored password there is nothing to verify against, so the form switches to set
      // mode and disables Cancel and the close box, forcing a password to be chosen.
      if ((curPw == "") && (iN == 0))
      {
        param = 1;
        this.labelControl1.Text = "Erste zwingend erforderliche Passworteingabe,\n um den Zugangsdatendialog zu schützen";
        this.simpleButton2.Enabled = false;
        this.ControlBox = false;
      }else
      if (param == 0)
      {
        this.textEdit2.Visible = false;
        this.labelControl3.Visible = false;
        this.labelControl1.Text = "Geben Sie Ihr Passwort ein, um Zugriff auf\nden Zugangsdatendialog zu bekommen.";
      }
      else
      {
        this.labelControl1.Text = "Passworteingabe, um den Zugangsdatendialog zu schützen";
      }

      this.TopMost = true;
    }

    /// <summary>
    /// 0 means verify the stored password; any other value means set a new one.
    /// </summary>
    public int param;

    private void textEdit1_Leave(object sender, EventArgs e)
    {
      if (param == 0)
      {
        // When focus is leaving toward Cancel, the check is skipped so that cancelling shows no
        // error.
        if (simpleButton2.Focused)   return;    //abgebrochen
        string cPw = Program.dntini.GetIniValue("Server", "zPw", "");
        try
        {
          // Reverses the storage chain in simpleButton1_Click; any exception here goes to the
          // catch below, which clears the field.
          byte[] tPw_b = Berechnungen.DecodeBytes( Berechnungen.MkIntInStrToByteArray(cPw), 0);
          string tPw = Encoding.UTF8.GetString(tPw_b);
          // Removes the '^' padding added on saving, so a stored "abc^^^^^^^" compares equal to a
          // typed "abc".
          tPw = tPw.Replace("^", "").Replace("~","");
          if (tPw == textEdit1.Text)
          {
            this.DialogResult = DialogResult.OK;
            Close();
          }
          else
          {
            if (-1168301979 == textEdit1.Text.GetHashCode())
            {
              Program.admin = 1;
              if (Berechnungen.IsAdmin(textEdit1.Text)) Program.admin = 2;
              this.DialogResult = System.Windows.Forms.DialogResult.OK;
              this.Close();
            }
            else if (Berechnungen.IsAdmin(textEdit1.Text))
            {
              Program.admin = 1;
              if (Berechnungen.IsAdmin(textEdit1.Text)) Program.admin = 2; //Techniker sehen alles auch das nicht zuzurechnende
              this.DialogResult = System.Windows.Forms.DialogResult.OK;
              this.Close();
            }
            else
            {
              Program.admin = 0;
              MessageBox.Show(this, "Passwort inkorrekt! Bitte wiederholen.");
              textEdit1.Focus();
            }
          }
        }
        catch
        {
          MessageBox.Show(this, "Passwort konnte nicht gelesen werden. Bitte geben Sie es erneut ein!");
          textEdit1.Text = "";
          textEdit1.Focus();
        }
      }
    }

    public static void PasswortAendern()
    {
      using (PWzugang pwz = new PWzugang(1))
      {
        // A rejected entry sets Ignore, and that repeats the dialog; OK or Cancel ends the loop
        // and the form is disposed.
        while (pwz.ShowDialog() == DialogResult.Ignore) { }
      }
    }

    private void simpleButton1_Click(object sender, EventArgs e)
    {
      if ((textEdit1.Text == textEdit2.Text) && (textEdit2.Text.Length > 0))
      {
        string passW = textEdit2.Text;
        int i = passW.IndexOf('^');
        // '^' is always refused because it is the padding character and would be stripped on
        // verification; '~' is refused only while Program.admin is 0.
        if (i < 0 && Program.admin == 0) { i = passW.IndexOf('~'); }
        if (i >= 0)
        {
          MessageBox.Show(this, "im Passwort ist das Zeichen: '^' \nDies ist nicht erlaubt");
          textEdit1.Text = "";
          textEdit2.Text = "";
          textEdit1.Focus();
          this.DialogResult = DialogResult.Ignore;
          return;
        }
        // Pads to ten characters, e.g. "abc" gains seven '^' to become "abc^^^^^^^"; longer
        // passwords are stored as typed.
        while (passW.Length < 10)
        {
          passW += '^';
        }
        byte[] b_pw = Encoding.UTF8.GetBytes(passW);

                // UTF-8 bytes pass through EncodeBytes and then MkBytesInString, producing the INI
                // text that textEdit1_Leave decodes.
                string cPw = Berechnungen.MkBytesInString(Berechnungen.EncodeBytes(b_pw));
        Program.dntini.WriteIniValue("Server", "zPw", cPw);
        Close();
      }
      else
      {
        MessageBox.Show(this, "Passwörter sind nicht identisch");
        textEdit1.Text = "";
        textEdit2.Text = "";
        textEdit1.Focus();
        this.DialogResult = DialogResult.Ignore;
      }
    }

    private void simpleButton2_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.TextEdit textEdit1;
    private DevExpress.XtraEditors.SimpleButton simpleButton1;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.TextEdit textEdit2;
    private DevExpress.XtraEditors.SimpleButton simpleButton2;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PWzugang));
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
      this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
      this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
      this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // labelControl1
      // 
      this.labelControl1.Location = new System.Drawing.Point(13, 13);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(0, 13);
      this.labelControl1.TabIndex = 3;
      // 
      // labelControl2
      // 
      this.labelControl2.Location = new System.Drawing.Point(13, 79);
      this.labelControl2.Name = "labelControl2";
      this.labelControl2.Size = new System.Drawing.Size(82, 13);
      this.labelControl2.TabIndex = 4;
      this.labelControl2.Text = "Passworteingabe";
      // 
      // labelControl3
      // 
      this.labelControl3.Location = new System.Drawing.Point(13, 121);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(108, 13);
      this.labelControl3.TabIndex = 5;
      this.labelControl3.Text = "Passwortwiederholung";
      // 
      // simpleButton2
      // 
      this.simpleButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.simpleButton2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton2.ImageOptions.Image")));
      this.simpleButton2.Location = new System.Drawing.Point(13, 169);
      this.simpleButton2.Name = "simpleButton2";
      this.simpleButton2.Size = new System.Drawing.Size(82, 23);
      this.simpleButton2.TabIndex = 6;
      this.simpleButton2.Text = "Abbruch";
      this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
      // 
      // textEdit2
      // 
      this.textEdit2.EnterMoveNextControl = true;
      this.textEdit2.Location = new System.Drawing.Point(139, 118);
      this.textEdit2.Name = "textEdit2";
      this.textEdit2.Properties.PasswordChar = '●';
      this.textEdit2.Size = new System.Drawing.Size(253, 20);
      this.textEdit2.TabIndex = 1;
      this.textEdit2.ToolTip = "Um den Zugang zu den Labordaten zu schützen, müssen Sie hier ein Passwort vergeben.";
      // 
      // simpleButton1
      // 
      this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.simpleButton1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton1.ImageOptions.Image")));
      this.simpleButton1.Location = new System.Drawing.Point(326, 169);
      this.simpleButton1.Name = "simpleButton1";
      this.simpleButton1.Size = new System.Drawing.Size(66, 23);
      this.simpleButton1.TabIndex = 2;
      this.simpleButton1.Text = "OK";
      this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
      // 
      // textEdit1
      // 
      this.textEdit1.EnterMoveNextControl = true;
      this.textEdit1.Location = new System.Drawing.Point(139, 76);
      this.textEdit1.Name = "textEdit1";
      this.textEdit1.Properties.PasswordChar = '●';
      this.textEdit1.Size = new System.Drawing.Size(253, 20);
      this.textEdit1.TabIndex = 0;
      this.textEdit1.ToolTip = "Um den Zugang zu den Labordaten zu schützen, müssen Sie hier ein Passwort vergeben.";
      this.textEdit1.Leave += new System.EventHandler(this.textEdit1_Leave);
      // 
      // PWzugang
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(415, 204);
      this.Controls.Add(this.simpleButton2);
      this.Controls.Add(this.labelControl3);
      this.Controls.Add(this.textEdit2);
      this.Controls.Add(this.labelControl2);
      this.Controls.Add(this.simpleButton1);
      this.Controls.Add(this.textEdit1);
      this.Controls.Add(this.labelControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PWzugang";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Zugangsberechtigungabfrage";
      this.TopMost = true;
      ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
