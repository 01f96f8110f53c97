/*
 * Exercises connecting from the main window against the test device: a protocol the device
 * refuses, K-line connects that log firmware, init and battery voltage, and a malformed tester
 * address. The second test runs the CAN logger, first on device traffic and then in its test mode.
 * It checks the grid, the shutdown log and the .asc file the logger writes. Both tests create
 * their main window through TestEnv and close it in finally, so a failed assertion still tears the
 * window down.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CanApp;
using CanApp.Obd2;
using Xunit;

namespace CanApp.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectingLogsVersionsInitAndVoltageAndAFailureIsReported()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                // J1850 is refused by the device: reported, no window, and the device closed again for the next connect.
                TestEnv.Get<ComboBox>(main, "protocolCB").SelectedIndex = 0;
                // Index 0 is J1850VPW; the refused connect must leave no Obd2Form open.
                TestEnv.Click(main, "obd2BT_Click");
                Assert.Contains("Connect on J1850VPW failed: ERR_INVALID_PROTOCOL_ID", TestEnv.Log(main));
                Assert.Empty(Application.OpenForms.OfType<Obd2Form>());

                // The window is closed at once; only the log written while connecting is checked.
                Obd2WindowTests.open(main, "K-line car", 3, 0).Close();  // 4 ISO14230 at 10400
                string log = TestEnv.Log(main);
                Assert.Contains("Firmware: ", log);
                Assert.Contains("Fast init response", log);
                // The prefix "12." accepts any reading with 12 before the decimal point.
                Assert.Contains("Battery voltage: 12.", log);

                // A different device is chosen before the ISO9141 connect, whose init logs its key
                // bytes.
                TestEnv.Get<ComboBox>(main, "deviceCB").SelectedItem = "Volvo UWA020 (88890020)";
                Obd2WindowTests.open(main, "K-line car", 2, 0).Close();  // 3 ISO9141
                Assert.Contains("Five baud init: key bytes 0x08 0x08", TestEnv.Log(main));

                // The tester address box is given a value the logger refuses; starting it reports
                // this and opens no DataListForm.
                main.testerAddrCB.Text = "F1";
                TestEnv.Click(main, "canLoggerBT_Click");
                Assert.Contains("Invalid tester address 'F1'", TestEnv.Log(main));
                Assert.Empty(Application.OpenForms.OfType<DataListForm>());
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
                // The log file option is set before the logger starts, so the .asc file exists for
                // the checks at the end.
                TestEnv.Get<CheckBox>(main, "logFileCB").Checked = true;
                TestEnv.Click(main, "canLoggerBT_Click");
                DataListForm logger = Application.OpenForms.OfType<DataListForm>().Single();
                TestEnv.Click(logger, "startBT_Click");
                DataGridView grid = TestEnv.Get<DataGridView>(logger, "tracedata");
                // Waits until at least three rows show an id in column 2.
                Assert.True(TestEnv.WaitFor(() => grid.Rows.Cast<DataGridViewRow>().Count(r => r.Cells[2].Value != null) >= 3));
                string[] ids = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[2].Value != null).Select(r => (string)r.Cells[2].Value).ToArray();
                // No id appears twice, so each id keeps a single row that is updated with its
                // latest frame.
                Assert.Equal(ids.Length, ids.Distinct().Count());
                // Ids are shown as four hex bytes, each followed by a space.
                Assert.Contains("00 00 00 c9 ", ids);

                TestEnv.Get<TextBox>(logger, "textBox1").Text = "my comment";
                TestEnv.Click(logger, "addTxtBT_Click");
                TestEnv.Click(logger, "stopBT_Click");

                // Test mode makes its own frames, ids 0 to 5, without the device; closing while it runs stops the listener first.
                TestEnv.Get<CheckBox>(logger, "testCB").Checked = true;
                TestEnv.Click(logger, "startBT_Click");
                // Column 3 shows the data bytes; a row reading "01 02 03" proves that test frames
                // reached the grid.
                Assert.True(TestEnv.WaitFor(() => grid.Rows.Cast<DataGridViewRow>().Any(r => "01 02 03".Equals(r.Cells[3].Value))));
                // Mono paints a cell's text only in a row 4 pixels taller than its line.
                Assert.True(grid.Rows[0].Height - 4 >= TextRenderer.MeasureText("00", grid.RowsDefaultCellStyle.Font).Height);
                logger.Close();
                // Pumps messages for 500 ms so the listener thread's stop line and the disconnect
                // reach the log.
                TestEnv.Pump(500);
                Assert.Contains("CAN Msg Listener Thread stopped.\r\nPassThruDisconnect(", TestEnv.Log(main));
                // getProtocol gives -1 once the logger has disconnected.
                Assert.Equal(-1, main.getProtocol());

                // Single fails unless exactly one CanLog_*.asc file was written in the data
                // directory.
                string file = Directory.GetFiles(CanMain.DATA_FILE_DIR, "CanLog_*.asc").Single();
                string text = File.ReadAllText(file);
                // All spaces are removed before matching, so the file's column spacing around the
                // id does not matter.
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
