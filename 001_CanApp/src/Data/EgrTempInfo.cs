using System.Windows.Forms;

namespace CanApp.Data
{
    public partial class EgrTempInfo : UserControl
    {
        public EgrTempInfo(string heading)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates groupBox1.
            groupBox1.Text = heading;
        }

        //7E A 41 24 9E 46 9D 6B 28 **All Sensors Supported**
        //7E A 41 24 80 9E 8E 66 A0 **Sensor data incorrect example below**
        //7E A 41 24 9E 46 9D 65 A6 **Sensor data if pulled out of car while engine running**
        public void setData(byte[] payload)
        {
            //Check bit values
            this.a0CB.Checked = (payload[0] & 0x1) != 0;
            // Bits 0-3 mark sensors 0-3 as supported; bits 4-7 mark wide range for the same
            // sensors, in the same order.
            this.a1CB.Checked = (payload[0] & 0x2) != 0;
            this.a2CB.Checked = (payload[0] & 0x4) != 0;
            this.a3CB.Checked = (payload[0] & 0x8) != 0;
            this.a4CB.Checked = (payload[0] & 0x10) != 0;
            this.a5CB.Checked = (payload[0] & 0x20) != 0;
            this.a6CB.Checked = (payload[0] & 0x40) != 0;
            this.a7CB.Checked = (payload[0] & 0x80) != 0;
            //Wide range supported? Multiply by 4
            int multValue10 = this.a4CB.Checked ? 4 : 1;
            // These read the checkboxes set above, so bit decoding must stay first.
            int multValue11 = this.a5CB.Checked ? 4 : 1;
            int multValue12 = this.a6CB.Checked ? 4 : 1;
            int multValue13 = this.a7CB.Checked ? 4 : 1;

            //fill in text fields
            this.val0TF.Text = this.a0CB.Checked ? (payload[1] * multValue10 - 40).ToString() : "N/A";
            // Raw 70 gives 30, or 240 with wide range. payload[1..4] is read only when its bit is
            // set.
            this.val1TF.Text = this.a1CB.Checked ? (payload[2] * multValue11 - 40).ToString() : "N/A";
            this.val2TF.Text = this.a2CB.Checked ? (payload[3] * multValue12 - 40).ToString() : "N/A";
            this.val3TF.Text = this.a3CB.Checked ? (payload[4] * multValue13 - 40).ToString() : "N/A";

        }
    }
}
