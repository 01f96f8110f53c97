using System.Linq;
using System.Windows.Forms;
using CanApp;
using CanApp.DataMgmt;
using Xunit;

namespace CanApp.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartListsDevicesProtocolsSpeedsVehiclesAndRemembersTheVehicle()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                Assert.True(2 == TestEnv.Get<ComboBox>(main, "deviceCB").Items.Count, TestEnv.Log(main));
                Assert.Equal(10, TestEnv.Get<ComboBox>(main, "protocolCB").Items.Count);
                Assert.Equal("CAN 500 kbit/s (500000)", TestEnv.Get<ComboBox>(main, "commSpeedCB").Text);
                Assert.Contains("ISO15765_FRAME_PAD", main.txMsgFlagsLB.CheckedItems.Cast<string>());
                ComboBox vehicleCB = TestEnv.Get<ComboBox>(main, "vehicleCB");
                Assert.Equal(3, vehicleCB.Items.Count);
                Assert.Equal("ISO 15765 11-bit car", vehicleCB.Text);
                Assert.Equal(2, main.ecuCLB.CheckedItems.Count);
                Assert.Equal("O2 Sensor Circuit Slow Response (Bank 1 Sensor 1)", main.compositeObd.obdcodes["P0133"]);

                vehicleCB.SelectedItem = "K-line car";
                Assert.Equal(1, main.ecuCLB.Items.Count);
                PreferencesFileAccess prefs = new PreferencesFileAccess(main, "preferences.xml");
                prefs.load();
                Assert.Equal("K-line car", prefs.preferences[PreferencesFileAccess.VEHICLE].value);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public unsafe void HelpersComputeChecksumFlagsAndErrorText()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                byte* data = stackalloc byte[] { 0x68, 0x6A, 0xF1, 0x01, 0x00, 0xC4 };
                Assert.Equal(0xC4, CanMain.getChecksum(data, 0, 5));
                Assert.Equal((0x6A + 0xF1) & 0xFF, CanMain.getChecksum(data, 1, 2));

                CheckedListBox lb = new CheckedListBox();
                CanFlags[] flags = { new CanFlags(0x100, "A", false), new CanFlags(0x40, "B", false), new CanFlags(0x200, "C", false) };
                foreach (CanFlags f in flags) lb.Items.Add(f.name);
                lb.SetItemChecked(0, true);
                lb.SetItemChecked(2, true);
                Assert.Equal(0x300u, CanMain.getSelectedFlags(flags, lb));

                Assert.Equal(4, CanMain.getMaskedMsg(6).DataSize);
                Assert.Equal(1, CanMain.getMaskedMsg(3).DataSize);

                string err;
                Assert.True(main.errTest(0, out err));
                Assert.False(main.errTest(3, out err));
                Assert.StartsWith("ERR_INVALID_PROTOCOL_ID", err);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void CanLoggerRowsFitTheirTextAndClosingWhileListeningStopsTheListener()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                TestEnv.Click(main, "canLoggerBT_Click");
                DataListForm logger = Application.OpenForms.OfType<DataListForm>().Single();
                TestEnv.Click(logger, "startBT_Click");
                DataGridView grid = TestEnv.Get<DataGridView>(logger, "tracedata");
                Assert.True(TestEnv.WaitFor(() => grid.Rows.Count > 0 && grid.Rows[0].Cells[2].Value != null));
                // Mono paints a cell's text only in a row 4 pixels taller than its line.
                Assert.True(grid.Rows[0].Height - 4 >= TextRenderer.MeasureText("00", grid.RowsDefaultCellStyle.Font).Height);

                logger.Close();
                TestEnv.Pump(500);
                Assert.Contains("CAN Msg Listener Thread stopped.\r\nPassThruDisconnect(", TestEnv.Log(main));
                Assert.Equal(-1, main.getProtocol());
            }
            finally
            {
                main.Close();
            }
        }
    }
}
