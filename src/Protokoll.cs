/*
 * Shows a log either as a parsed grid or as raw lines. Mode 1 reads DTReceive.log, turns each
 * non-empty line into an XProtokoll row and binds the rows to the grid with a saved column layout.
 * Mode 3 lists the file passed in, and any other mode lists DTReceive.log raw. Errors are kept in
 * except and shown when the alert is clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BrideMex
{
  public class Protokoll : DevExpress.XtraEditors.XtraForm
  {
    public Protokoll(int w, string datei)
    {

      vDateiName = datei;
      leer = false;
      except = "";
      protArt = w;
      InitializeComponent();

      // Both controls fill the form, so hiding one decides which view is seen.
      if (w == 1) { //xml
        this.listBoxControl1.Visible = false;
      }
      else {
        this.gridControl1.Visible = false;
      }

      if (w == 3)
      {
        this.Text = datei;
      }

      string fName = @".\DTReceive.log";
      if (w == 1)
      {
        if (Berechnungen.CheckDatei(fName) == false)
        {
          // The form cannot close during construction, so leer is set and Protokoll_Load closes
          // it.
          alertControl1.Show(this, "Protokoll", "Die Protokolldatei ist leer");
          leer = true;
          return;
        }
        else
        try
        {
          // A missing or unreadable layout file leaves the designer layout in place.
          this.gridView1.RestoreLayoutFromXml(@".\Protokoll.xml");
        }
        catch
        {
        }

      }
      
      FileStream fs = null;
      try
      {
        if (w == 3) { fName = vDateiName; listBoxControl1.HorizontalScrollbar = true;  }

        // FileShare.ReadWrite lets the log be read while another writer still has it open.
        fs = new FileStream(fName, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
        StreamReader sr = new StreamReader(fs);
        sr.BaseStream.Seek(0, SeekOrigin.Begin);
        string zeile = " ";
        XProtokoll elem = new XProtokoll();
        while (zeile != null)
        {
          zeile = sr.ReadLine();
          if (zeile == null) break;
          if (w == 1)
          {
            // Blank lines are dropped only in grid mode; the list keeps them.
            if (zeile.Length == 0) continue;
            // Fields are split at ';' and handed to XProtokoll, whose properties feed the grid
            // columns.
            elem = new XProtokoll(Berechnungen.TeileMultpStrings(zeile, ';', true));
            this.protokollBindingSource.Add(elem);
          }
          else
          {
            listBoxControl1.Items.Add(zeile);
          }
        }
        sr.Close();
        fs.Close();
      }
      catch (Exception ex)
      {
        except = ex.ToString();
        alertControl1.Show(this, "Protokoll", "Fehler beim Anzeigen des Protokolls evtl. Dateifehler!");
        if (fs != null) fs.Close();
      }

    }

    private void Protokoll_Load(object sender, EventArgs e) {

      if (leer) this.Close();
    }

    private bool leer;
    private int protArt;
    private string except;
    private string vDateiName;

    private void Protokoll_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (!leer )
      {
        // The layout is saved only when a grid was shown, pairing with the restore in the
        // constructor.
        if (protArt == 1) this.gridView1.SaveLayoutToXml(@".\Protokoll.xml");
      }
    }

    private void alertControl1_AlertClick(object sender, DevExpress.XtraBars.Alerter.AlertClickEventArgs e)
    {
      // Because except is cleared, a second click on an alert shows nothing.
      if (except.Length > 2) MessageBox.Show(except);
      except = "";
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.BindingSource protokollBindingSource;
    private DevExpress.XtraGrid.GridControl gridControl1;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private DevExpress.XtraGrid.Columns.GridColumn colsDatum;
    private DevExpress.XtraGrid.Columns.GridColumn colpfad;
    private DevExpress.XtraGrid.Columns.GridColumn colsender;
    private DevExpress.XtraGrid.Columns.GridColumn coldateiName;
    private DevExpress.XtraGrid.Columns.GridColumn colempfangen;
    private DevExpress.XtraGrid.Columns.GridColumn colok;
    private DevExpress.XtraEditors.ListBoxControl listBoxControl1;
    private DevExpress.XtraBars.Alerter.AlertControl alertControl1;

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
      this.protokollBindingSource = new System.Windows.Forms.BindingSource();
      this.gridControl1 = new DevExpress.XtraGrid.GridControl();
      this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colsDatum = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colpfad = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colsender = new DevExpress.XtraGrid.Columns.GridColumn();
      this.coldateiName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colempfangen = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colok = new DevExpress.XtraGrid.Columns.GridColumn();
      this.listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
      this.alertControl1 = new DevExpress.XtraBars.Alerter.AlertControl();
      ((System.ComponentModel.ISupportInitialize)(this.protokollBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
      this.SuspendLayout();
      // 
      // protokollBindingSource
      // 
      this.protokollBindingSource.DataSource = typeof(XProtokoll);
      // 
      // gridControl1
      // 
      this.gridControl1.DataSource = this.protokollBindingSource;
      this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControl1.Location = new System.Drawing.Point(0, 0);
      this.gridControl1.MainView = this.gridView1;
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.Size = new System.Drawing.Size(1004, 505);
      this.gridControl1.TabIndex = 0;
      this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
      // 
      // gridView1
      // 
      this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colsDatum,
            this.colpfad,
            this.colsender,
            this.coldateiName,
            this.colempfangen,
            this.colok});
      this.gridView1.CustomizationFormBounds = new System.Drawing.Rectangle(838, 475, 216, 199);
      this.gridView1.GridControl = this.gridControl1;
      this.gridView1.Name = "gridView1";
      this.gridView1.OptionsView.ShowGroupPanel = false;
      this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colsDatum, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colempfangen, DevExpress.Data.ColumnSortOrder.Ascending)});
      // 
      // colsDatum
      // 
      this.colsDatum.Caption = "Event-Datum";
      this.colsDatum.FieldName = "sDatum";
      this.colsDatum.Name = "colsDatum";
      this.colsDatum.OptionsColumn.AllowEdit = false;
      this.colsDatum.Visible = true;
      this.colsDatum.VisibleIndex = 0;
      this.colsDatum.Width = 135;
      // 
      // colpfad
      // 
      this.colpfad.Caption = "Pfad";
      this.colpfad.FieldName = "pfad";
      this.colpfad.Name = "colpfad";
      this.colpfad.OptionsColumn.AllowEdit = false;
      this.colpfad.Visible = true;
      this.colpfad.VisibleIndex = 1;
      this.colpfad.Width = 360;
      // 
      // colsender
      // 
      this.colsender.Caption = "von Labor";
      this.colsender.FieldName = "sender";
      this.colsender.Name = "colsender";
      this.colsender.OptionsColumn.AllowEdit = false;
      this.colsender.Visible = true;
      this.colsender.VisibleIndex = 3;
      this.colsender.Width = 264;
      // 
      // coldateiName
      // 
      this.coldateiName.Caption = "Datei";
      this.coldateiName.FieldName = "dateiName";
      this.coldateiName.Name = "coldateiName";
      this.coldateiName.OptionsColumn.AllowEdit = false;
      this.coldateiName.Visible = true;
      this.coldateiName.VisibleIndex = 2;
      this.coldateiName.Width = 330;
      // 
      // colempfangen
      // 
      this.colempfangen.Caption = "Aktion";
      this.colempfangen.FieldName = "empfangen";
      this.colempfangen.Name = "colempfangen";
      this.colempfangen.OptionsColumn.AllowEdit = false;
      this.colempfangen.Visible = true;
      this.colempfangen.VisibleIndex = 4;
      this.colempfangen.Width = 127;
      // 
      // colok
      // 
      this.colok.Caption = "Ergebnis";
      this.colok.FieldName = "ok";
      this.colok.Name = "colok";
      this.colok.OptionsColumn.AllowEdit = false;
      this.colok.Visible = true;
      this.colok.VisibleIndex = 5;
      this.colok.Width = 85;
      // 
      // listBoxControl1
      // 
      this.listBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listBoxControl1.Location = new System.Drawing.Point(0, 0);
      this.listBoxControl1.Name = "listBoxControl1";
      this.listBoxControl1.Size = new System.Drawing.Size(1004, 505);
      this.listBoxControl1.TabIndex = 1;
      // 
      // alertControl1
      // 
      this.alertControl1.AlertClick += new DevExpress.XtraBars.Alerter.AlertClickEventHandler(this.alertControl1_AlertClick);
      // 
      // Protokoll
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1004, 505);
      this.Controls.Add(this.gridControl1);
      this.Controls.Add(this.listBoxControl1);
      this.Name = "Protokoll";
      this.Text = "Protokoll";
      this.TopMost = true;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Protokoll_FormClosed);
      this.Load += new System.EventHandler(this.Protokoll_Load);
      ((System.ComponentModel.ISupportInitialize)(this.protokollBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
      this.ResumeLayout(false);
    }

  }
}
