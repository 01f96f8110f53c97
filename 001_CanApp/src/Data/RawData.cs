/*
 * Shows a byte array as hex text under a caller-chosen group title. setData skips the first two
 * bytes.
 */
using System.Windows.Forms;

namespace CanApp.Data
{
    public partial class RawData : UserControl
    {
        public RawData(string title)
        {
            InitializeComponent();
            groupBox1.Text = title;
        }

        public void setData(byte[] payload)
        {
            string dataStr = "";
            bool first = true;
            // Starts at index 2, so {0x41,0x0C,0x1A,0xF8} gives "0x1a , 0xf8 " because each byte
            // keeps its trailing space. Two bytes or fewer give empty text.
            for (int i = 2; i < payload.Length; i++)
            {
                if (!first)
                {
                    dataStr += ", ";
                }
                else
                {
                    first = false;
                }
                dataStr += ("0x" + string.Format("{0:x2} ", (payload[i] & 0xff)));
            }
            textBox1.Text = dataStr;
        }
    }
}
