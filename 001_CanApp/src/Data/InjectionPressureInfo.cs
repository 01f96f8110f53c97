/*
 * Shows up to four injection pressure readings from a byte payload: the low four bits of the first
 * byte mark which readings are present, and each present reading is a big-endian 16-bit value
 * times ten, else "N/A".
 */
using System.Windows.Forms;


namespace CanApp.Data
{
    public partial class InjectionPressureInfo : UserControl
    {
        public InjectionPressureInfo(string heading)
        {
            InitializeComponent();
            groupBox1.Text = heading;
        }

        public void setData(byte[] payload)
        {

            a0CB.Checked = (payload[0] & 0x01) != 0;
            a1CB.Checked = (payload[0] & 0x02) != 0;
            a2CB.Checked = (payload[0] & 0x04) != 0;
            a3CB.Checked = (payload[0] & 0x08) != 0;

            // Bytes are read only when the flag is set, so the payload must reach byte 8 only if
            // bit 3 is set. Example: bytes 0x01 and 0x2C give 300, shown as "3000".
            val0TF.Text = a0CB.Checked ? ((payload[1] << 8 | payload[2])*10).ToString() : "N/A";
            val1TF.Text = a1CB.Checked ? ((payload[3] << 8 | payload[4])*10).ToString() : "N/A";
            val2TF.Text = a2CB.Checked ? ((payload[5] << 8 | payload[6])*10).ToString() : "N/A";
            val3TF.Text = a3CB.Checked ? ((payload[7] << 8 | payload[8])*10).ToString() : "N/A";
        }
    }
}
