// Stand-in for DevExpress.XtraGrid and DevExpress.XtraBars.Alerter (not served by any registry
// here): a grid on DataGridView that shows its DataSource's rows in the view's visible columns,
// ordered by the view's SortInfo, and an alert window. Called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Unlike DevExpress, whose GridControl is its own control drawn by MainView, this GridControl
    /// is a DataGridView, so the grids get DataGridView's columns, rows and events.
    /// </summary>
    public class GridControl : DataGridView
    {
        private object dataSource;
        private bool dirty;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public BaseView MainView { get; set; }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource is IBindingList old) old.ListChanged -= DataSource_ListChanged;
                dataSource = value;
                if (dataSource is IBindingList neu) neu.ListChanged += DataSource_ListChanged;
                RefreshData();
            }
        }

        private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (!dirty && IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(RefreshData));
            }
            dirty = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (dirty) RefreshData();
        }

        /// <summary>Builds the columns from the view and the rows from the data source.</summary>
        public void RefreshData()
        {
            dirty = false;
            GridView view = MainView as GridView;
            if (view == null) return;
            Rows.Clear();
            Columns.Clear();
            // Visible and VisibleIndex are independent here, and a column shows only when Visible
            // is true; in DevExpress, setting either one also updates the other.
            foreach (GridColumn c in view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = c.Name ?? c.FieldName,
                    HeaderText = c.Caption,
                    Width = c.Width,
                    Tag = c,
                    SortMode = DataGridViewColumnSortMode.Automatic
                });
            }
            if (dataSource == null) return;
            IList list = ListBindingHelper.GetList(dataSource) as IList;
            if (list == null) return;
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(dataSource);
            IEnumerable<object> items = list.Cast<object>();
            IOrderedEnumerable<object> sorted = null;
            foreach (GridColumnSortInfo si in view.SortInfo)
            {
                PropertyDescriptor pd = props.Find(si.Column.FieldName, true);
                if (pd == null || si.SortOrder == ColumnSortOrder.None) continue;
                Func<object, object> key = o => pd.GetValue(o);
                bool desc = si.SortOrder == ColumnSortOrder.Descending;
                if (sorted == null) sorted = desc ? items.OrderByDescending(key, Comparer<object>.Default) : items.OrderBy(key, Comparer<object>.Default);
                else sorted = desc ? sorted.ThenByDescending(key, Comparer<object>.Default) : sorted.ThenBy(key, Comparer<object>.Default);
            }
            foreach (object item in sorted ?? items)
            {
                object[] values = new object[Columns.Count];
                for (int i = 0; i < Columns.Count; i++)
                {
                    PropertyDescriptor pd = props.Find(((GridColumn)Columns[i].Tag).FieldName, true);
                    values[i] = pd == null ? null : pd.GetValue(item);
                }
                int r = Rows.Add(values);
                Rows[r].Tag = item;
            }
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            // DoubleClick is raised here only for a double click on a data cell, whereas the
            // DevExpress view raises it for a double click anywhere in the view, headers included.
            if (e.RowIndex >= 0) (MainView as GridView)?.RaiseDoubleClick(e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            GridControl?.RefreshData();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        /// <summary>
        /// This value is only stored and no group panel is ever drawn, whereas DevExpress shows one
        /// above the column headers while it is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridView : BaseView
    {
        public List<GridColumn> Columns { get; } = new List<GridColumn>();

        public List<GridColumnSortInfo> SortInfo { get; } = new List<GridColumnSortInfo>();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        /// <summary>
        /// This value is only stored, because this stub has no customization form for these bounds
        /// to place.
        /// </summary>
        public Rectangle CustomizationFormBounds { get; set; }

        public event EventHandler DoubleClick;

        internal void RaiseDoubleClick(EventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }

        /// <summary>The data item of the selected row, or null.</summary>
        public object GetFocusedRow()
        {
            return GridControl?.CurrentRow?.Tag;
        }

        /// <summary>Writes the columns' widths and order, as they stand in the grid.</summary>
        public void SaveLayoutToXml(string path)
        {
            XElement layout = new XElement("Layout");
            foreach (GridColumn c in Columns)
            {
                DataGridViewColumn shown = GridControl == null ? null : GridControl.Columns.Cast<DataGridViewColumn>().FirstOrDefault(d => d.Tag == c);
                if (shown != null)
                {
                    c.Width = shown.Width;
                    c.VisibleIndex = shown.DisplayIndex;
                }
                layout.Add(new XElement("Column", new XAttribute("Name", c.Name ?? c.FieldName),
                    new XAttribute("Width", c.Width), new XAttribute("VisibleIndex", c.VisibleIndex)));
            }
            layout.Save(path);
        }

        /// <summary>Takes the columns' widths and order from a file that SaveLayoutToXml wrote.</summary>
        public void RestoreLayoutFromXml(string path)
        {
            foreach (XElement e in XDocument.Load(path).Root.Elements("Column"))
            {
                GridColumn c = Columns.FirstOrDefault(x => (x.Name ?? x.FieldName) == (string)e.Attribute("Name"));
                if (c == null) continue;
                c.Width = (int)e.Attribute("Width");
                c.VisibleIndex = (int)e.Attribute("VisibleIndex");
            }
            GridControl?.RefreshData();
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        /// <summary>
        /// This value is only stored and every cell stays read-only here, while a DevExpress column
        /// lets its cells be edited when this is true and the view allows editing.
        /// </summary>
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumn
    {
        public string Caption { get; set; }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; } = -1;

        public int Width { get; set; } = 75;
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }

        public ColumnSortOrder SortOrder { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    // The program imports this namespace and uses nothing of it.
    internal static class LayoutViewInfoNamespace
    {
    }
}

namespace DevExpress.XtraGrid.Views.Layout.Events
{
    // The program imports this namespace and uses nothing of it.
    internal static class LayoutEventsNamespace
    {
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public class AlertClickEventArgs : EventArgs
    {
    }

    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);

    /// <summary>Pops a small window with a caption and a text; a click on it raises AlertClick.</summary>
    public class AlertControl : Component
    {
        public event AlertClickEventHandler AlertClick;

        public void Show(Form owner, string caption, string text)
        {
            Form alert = new Form
            {
                Text = caption,
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                StartPosition = FormStartPosition.Manual,
                ShowInTaskbar = false,
                TopMost = true,
                ClientSize = new Size(250, 60)
            };
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            alert.Location = new Point(area.Right - alert.Width - 10, area.Bottom - alert.Height - 10);
            Label label = new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            label.Click += (s, e) =>
            {
                AlertClick?.Invoke(this, new AlertClickEventArgs());
                alert.Close();
            };
            alert.Controls.Add(label);
            Timer timer = new Timer { Interval = 7000 };
            timer.Tick += (s, e) =>
            {
                timer.Dispose();
                alert.Close();
            };
            timer.Start();
            alert.Show();
        }
    }
}
