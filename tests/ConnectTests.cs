using System.IO;
using System.Linq;
using System.Windows.Forms;
using CanApp;
using Xunit;

namespace CanApp.Tests
{
    public class ConnectTests
    {
        static object connect(CanMain main, int protocolId)
        {
            return TestEnv.Call(main, "connect", Protocols.protocols.First(p => p.id == protocolId));
        }

        [Fact]
        public void ConnectingLogsVersionsInitAndVoltageAndAFailureIsReported()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                TestEnv.Get<ComboBox>(main, "commSpeedCB").SelectedIndex = 0; // 10400
                Assert.NotNull(connect(main, 4));
                Assert.Equal(4, main.getProtocol());
                string log = TestEnv.Log(main);
                Assert.Contains("Firmware: ", log);
                Assert.Contains("Fast init response", log);
                Assert.Contains("Battery voltage: 12.", log);
                TestEnv.Call(main, "disconnect");

                Assert.NotNull(connect(main, 3));
                Assert.Contains("Five baud init: key bytes 0x08 0x08", TestEnv.Log(main));
                TestEnv.Call(main, "disconnect");

                // J1850 is refused by the device; K-line at 500 kbit/s too: reported and the device closed again.
                Assert.Null(connect(main, 1));
                Assert.Contains("Connect on J1850VPW failed: ERR_INVALID_PROTOCOL_ID", TestEnv.Log(main));
                main.testerAddrCB.Text = "F1";
                Assert.Null(connect(main, 4));
                Assert.Contains("Invalid tester address 'F1'", TestEnv.Log(main));
                main.testerAddrCB.Text = "0xF1";
                TestEnv.Get<ComboBox>(main, "commSpeedCB").SelectedIndex = 3; // 500000
                Assert.Null(connect(main, 3));
                Assert.Contains("Connect on ISO9141 failed: ERR_INVALID_BAUDRATE", TestEnv.Log(main));
                Assert.Equal(-1, main.getProtocol());

                Assert.NotNull(connect(main, 6));
                Assert.False(main.is29bit);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void CanLoggerShowsTheLatestFramePerIdAndWritesTheLogFile()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                TestEnv.Get<CheckBox>(main, "logFileCB").Checked = true;
                TestEnv.Click(main, "canLoggerBT_Click");
                DataListForm logger = Application.OpenForms.OfType<DataListForm>().Single();
                TestEnv.Click(logger, "startBT_Click");
                DataGridView grid = TestEnv.Get<DataGridView>(logger, "tracedata");
                Assert.True(TestEnv.WaitFor(() => grid.Rows.Cast<DataGridViewRow>().Count(r => r.Cells[2].Value != null) >= 3));
                string[] ids = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[2].Value != null).Select(r => (string)r.Cells[2].Value).ToArray();
                Assert.Equal(ids.Length, ids.Distinct().Count());
                Assert.Contains("00 00 00 c9 ", ids);

                TestEnv.Get<TextBox>(logger, "textBox1").Text = "my comment";
                TestEnv.Click(logger, "addTxtBT_Click");
                TestEnv.Click(logger, "stopBT_Click");

                // Test mode makes its own frames, ids 0 to 5, without the device.
                TestEnv.Get<CheckBox>(logger, "testCB").Checked = true;
                TestEnv.Click(logger, "startBT_Click");
                Assert.True(TestEnv.WaitFor(() => grid.Rows.Cast<DataGridViewRow>().Any(r => "01 02 03".Equals(r.Cells[3].Value))));
                TestEnv.Click(logger, "stopBT_Click");
                logger.Close();
                TestEnv.Pump(100);
                Assert.Equal(-1, main.getProtocol());

                string file = Directory.GetFiles(CanMain.DATA_FILE_DIR, "CanLog_*.asc").Single();
                string text = File.ReadAllText(file);
                Assert.Contains("00000c9", text.Replace(" ", ""));
                Assert.Contains("Comment: 0 my comment", text);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
