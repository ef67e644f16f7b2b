/*
 * Dialog that offers a new program version. OK downloads the program file into the Updates
 * subfolder of the startup folder and closes with DialogResult.OK, whatever the download returned.
 * Abbruch closes with Cancel, and the caller decides what follows from the result.
 */
using System;
using System.Windows.Forms;

namespace BrideMex
{
  /// <summary>
  /// Meldet eine neue Programmversion; OK lädt sie und startet sie.
  /// </summary>
  public class Update : DevExpress.XtraEditors.XtraForm
  {
    public Update()
    {
      InitializeComponent();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      HttpClient h = new HttpClient();
      h.downloadHTTP("http://updates.example/PrxPRG", "DTO-Dcc.exe", Application.StartupPath + @"\Updates\DTO-Dcc.exe", 1);
      this.DialogResult = DialogResult.OK;
      Close();
    }

    private void btnAbbruch_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnAbbruch;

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
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.btnOK = new DevExpress.XtraEditors.SimpleButton();
      this.btnAbbruch = new DevExpress.XtraEditors.SimpleButton();
      this.SuspendLayout();
      // 
      // labelControl1
      // 
      this.labelControl1.Location = new System.Drawing.Point(13, 13);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(300, 26);
      this.labelControl1.TabIndex = 0;
      this.labelControl1.Text = "Eine neue Programmversion ist verfügbar.\nMöchten Sie sie jetzt laden und installieren?";
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(246, 60);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnAbbruch
      // 
      this.btnAbbruch.Location = new System.Drawing.Point(13, 60);
      this.btnAbbruch.Name = "btnAbbruch";
      this.btnAbbruch.Size = new System.Drawing.Size(75, 23);
      this.btnAbbruch.TabIndex = 2;
      this.btnAbbruch.Text = "Abbruch";
      this.btnAbbruch.Click += new System.EventHandler(this.btnAbbruch_Click);
      // 
      // Update
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(334, 95);
      this.Controls.Add(this.btnAbbruch);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.labelControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Update";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Programmaktualisierung";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
