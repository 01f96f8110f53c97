/*
 * Shows one payload in a panel. The low four bits of byte 0 tick four read-only checkboxes. Each
 * ticked bit lets the matching byte, 1 to 4, show as a whole-number percent; otherwise its box
 * reads N/A.
 */
using System.Windows.Forms;

namespace CanApp.Data
{
  public partial class DieselIntakeInfo : UserControl
  {
    public DieselIntakeInfo( string heading )
    {
      InitializeComponent();
      groupBox1.Text = heading;
    }
    public void setData( byte[] payload )
    {
      this.a0CB.Checked = ( payload[ 0 ] & 0x01 ) != 0x0;
      this.a1CB.Checked = ( payload[ 0 ] & 0x02 ) != 0x0;
      this.a2CB.Checked = ( payload[ 0 ] & 0x04 ) != 0x0;
      this.a3CB.Checked = ( payload[ 0 ] & 0x08 ) != 0x0;
      // Integer math scales 0..255 to 0..100 and truncates, e.g. 128*100/255 = 12800/255 = 50. A
      // byte is read only when its bit is set.
      this.val0TF.Text = a0CB.Checked ? ( payload[ 1 ] * 100 / 255 ).ToString() : "N/A";
      this.val1TF.Text = a1CB.Checked ? ( payload[ 2 ] * 100 / 255 ).ToString() : "N/A";
      this.val2TF.Text = a2CB.Checked ? ( payload[ 3 ] * 100 / 255 ).ToString() : "N/A";
      this.val3TF.Text = a3CB.Checked ? ( payload[ 4 ] * 100 / 255 ).ToString() : "N/A";
    }
  }
}
