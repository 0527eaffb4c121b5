using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdetia.common
{
    /// <summary>
    /// 窗体缩放：记录控件初始位置、大小和字号，窗体大小改变时按比例缩放
    /// </summary>
    class AutoSizeFormClass
    {
        private Size formSize = Size.Empty;
        private Dictionary<Control, Rectangle> controlBounds = new Dictionary<Control, Rectangle>();
        private Dictionary<Control, float> controlFontSizes = new Dictionary<Control, float>();

        public void controllInitializeSize(Form form)
        {
            formSize = form.ClientSize;
            controlBounds.Clear();
            controlFontSizes.Clear();
            addControls(form);
        }

        private void addControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                controlBounds[control] = control.Bounds;
                controlFontSizes[control] = control.Font.Size;
                addControls(control);
            }
        }

        public void controlAutoSize(Form form)
        {
            if (formSize.Width == 0 || formSize.Height == 0 || form.ClientSize.Width == 0 || form.ClientSize.Height == 0)
            {
                return;
            }
            float wScale = (float)form.ClientSize.Width / formSize.Width;
            float hScale = (float)form.ClientSize.Height / formSize.Height;
            foreach (KeyValuePair<Control, Rectangle> item in controlBounds)
            {
                Control control = item.Key;
                Rectangle bounds = item.Value;
                if (control.IsDisposed)
                {
                    continue;
                }
                control.Bounds = new Rectangle((int)(bounds.X * wScale), (int)(bounds.Y * hScale), (int)(bounds.Width * wScale), (int)(bounds.Height * hScale));
                control.Font = new Font(control.Font.FontFamily, controlFontSizes[control] * System.Math.Min(wScale, hScale), control.Font.Style, control.Font.Unit, control.Font.GdiCharSet);
            }
        }
    }
}
