/*
 * A tooltip bound to one control when it is constructed, shown even while its form is inactive.
 */
using System.Windows.Forms;

namespace CanApp
{
    class CustomToolTip : ToolTip
    {
        public CustomToolTip(Control ctrl, string text)
            :base()
        {
            ShowAlways = true;
            AutoPopDelay = 15000;

            SetToolTip(ctrl, text);
        }
    }
}
