// Stand-in for C1.Win.C1Sizer.C1SizerLight (not served by any registry here): the forms only
// switch its automatic resizing off, so it keeps the settings and resizes nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Sizer
{
    public class C1SizerLight : Component, ISupportInitialize
    {
        public C1SizerLight(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; }

        public bool ResizeFonts { get; set; }

        public void SetAutoResize(Form form, bool autoResize)
        {
            Enabled = autoResize;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
