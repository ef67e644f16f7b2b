// Stand-in for DevExpress.Utils, DevExpress.Data, DevExpress.UserSkins and DevExpress.LookAndFeel
// (not served by any registry here): the members the program calls, on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private readonly Control owner;
        private HorzAlignment hAlignment;

        internal TextOptions(Control owner) { this.owner = owner; }

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set
            {
                hAlignment = value;
                if (owner is ButtonBase b)
                    b.TextAlign = value == HorzAlignment.Near ? ContentAlignment.MiddleLeft
                        : value == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            }
        }
    }

    public class AppearanceObject
    {
        private readonly Control owner;

        internal AppearanceObject(Control owner)
        {
            this.owner = owner;
            Options = new AppearanceOptions();
            TextOptions = new TextOptions(owner);
        }

        public AppearanceOptions Options { get; }

        public TextOptions TextOptions { get; }

        public Color BackColor
        {
            get { return owner.BackColor; }
            set { owner.BackColor = value; }
        }
    }

    public class ToolTipItem
    {
        public int LeftIndent { get; set; }

        public string Text { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    /// <summary>A tooltip of several items; shown as their texts, one a line.</summary>
    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        public override string ToString()
        {
            return string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text));
        }
    }

    /// <summary>The one tooltip component that shows the editors' ToolTip and SuperTip.</summary>
    internal static class ToolTips
    {
        private static readonly ToolTip tip = new ToolTip();

        internal static string Get(Control c) { return tip.GetToolTip(c); }

        internal static void Set(Control c, string text) { tip.SetToolTip(c, text); }
    }

    /// <summary>A small window that shows a caption until it is closed.</summary>
    public class WaitDialogForm : Form
    {
        public WaitDialogForm(string caption, string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(260, 50);
            Controls.Add(new Label { Text = caption, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Show();
            Refresh();
        }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.UserSkins
{
    /// <summary>The skins are not drawn here: registering them has nothing to do.</summary>
    public static class BonusSkins
    {
        public static void Register()
        {
        }
    }
}

namespace DevExpress.LookAndFeel
{
    // The program imports this namespace and uses nothing of it.
    internal static class LookAndFeelNamespace
    {
    }
}
