/*
 * Shows which of eight positions are flagged in byte 0 of a payload, with one disabled checkbox
 * per bit.
 */
using System;
using System.Windows.Forms;

namespace CanApp.Data
{
  public partial class OxygenSensorsPresent2 : UserControl
  {
    public OxygenSensorsPresent2( string heading )
    {
      InitializeComponent();
      groupBox1.Text = heading;
    }

    public void setData( Byte[] payload )
    {
      // Only payload[0] is read, bit 0x01 up to 0x80 in order; e.g. 0x05 ticks a0CB and a2CB.
      this.a0CB.Checked = ( payload[ 0 ] & 0x01 ) != 0x0;
      this.a1CB.Checked = ( payload[ 0 ] & 0x02 ) != 0x0;
      this.a2CB.Checked = ( payload[ 0 ] & 0x04 ) != 0x0;
      this.a3CB.Checked = ( payload[ 0 ] & 0x08 ) != 0x0;
      this.a4CB.Checked = ( payload[ 0 ] & 0x10 ) != 0x0;
      this.a5CB.Checked = ( payload[ 0 ] & 0x20 ) != 0x0;
      this.a6CB.Checked = ( payload[ 0 ] & 0x40 ) != 0x0;
      this.a7CB.Checked = ( payload[ 0 ] & 0x80 ) != 0x0;
    }
  }
}
