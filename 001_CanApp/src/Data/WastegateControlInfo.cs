/*
 * Shows a wastegate payload in a titled panel. The low four bits of byte 0 tick the read-only
 * check boxes, bytes 1 to 4 become whole percentages, and each text box shows its value only when
 * its box is ticked, otherwise "N/A".
 */
using System;
using System.Windows.Forms;


namespace CanApp.Data
{
    public partial class WastegateControlInfo : UserControl
    {
        public WastegateControlInfo(string heading)
        {
            InitializeComponent();
            groupBox1.Text = heading;
        }

        /// <summary>
        /// The payload must hold at least six bytes, or indexing throws IndexOutOfRangeException.
        /// </summary>
        public void setData(byte[] payload)
        {

            a0CB.Checked = (payload[0] & 0x01) != 0;
            a1CB.Checked = (payload[0] & 0x02) != 0;
            a2CB.Checked = (payload[0] & 0x04) != 0;
            a3CB.Checked = (payload[0] & 0x08) != 0;

            // Integer math truncates: 255 gives 100, and 128 gives 12800 / 255 = 50.
            int valCmdA = payload[1] * 100 / 255;
            int valActualA = payload[2] * 100 / 255;
            int valCmdB = payload[3] * 100 / 255;
            int valActualB = payload[4] * 100 / 255;

            byte status = payload[5];
            string statusA = getStatusStr(status);
            // Shifting right by two moves bits 2 and 3 into the low pair that getStatusStr masks.
            string statusB = getStatusStr((byte)(status>>2));

            val0TF.Text = a0CB.Checked ? String.Format("{0:d} ", valCmdA) : "N/A";
            val1TF.Text = a1CB.Checked ? String.Format("{0:d} ", valActualA) : "N/A"; ;
            val2TF.Text = a2CB.Checked ? String.Format("{0:d} ", valCmdB) : "N/A"; ;
            val3TF.Text = a3CB.Checked ? String.Format("{0:d} ", valActualB) : "N/A"; ;
        }

        private static string getStatusStr(byte status)
        {
            switch (status & 3)
            {
                case 1: return "Open Loop";
                case 2: return "Closed Loop";
                case 3: return "Fault present";
                default: return "N/A";
            }
        }
    }
}
