/*
 * Opens a main window on a fresh copy of the data files and checks its startup lists and default
 * choices. It then checks that picking another vehicle narrows the ECU list and is saved to
 * preferences.xml. Last, it checks that a second window finds the OBD code file beside the program
 * once the file is gone from the data folder.
 */
using System.IO;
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
            // The code file is moved next to the built assembly, and the finally block deletes it
            // so it does not outlive the test.
            string beside = Path.Combine(Path.GetDirectoryName(typeof(CanMain).Assembly.Location), "obdcodes.txt");
            try
            {
                // The log text is the failure message, so a device list of the wrong size shows
                // what startup reported.
                Assert.True(2 == TestEnv.Get<ComboBox>(main, "deviceCB").Items.Count, TestEnv.Log(main));
                Assert.Equal(10, TestEnv.Get<ComboBox>(main, "protocolCB").Items.Count);
                Assert.Equal("CAN 500 kbit/s (500000)", TestEnv.Get<ComboBox>(main, "commSpeedCB").Text);
                Assert.Contains("ISO15765_FRAME_PAD", main.txMsgFlagsLB.CheckedItems.Cast<string>());
                ComboBox vehicleCB = TestEnv.Get<ComboBox>(main, "vehicleCB");
                Assert.Equal(3, vehicleCB.Items.Count);
                Assert.Equal("ISO 15765 11-bit car", vehicleCB.Text);
                Assert.Equal(2, main.ecuCLB.CheckedItems.Count);

                vehicleCB.SelectedItem = "K-line car";
                Assert.Equal(1, main.ecuCLB.Items.Count);
                // Reading the file back from disk checks what the selection change wrote, not the
                // window's in-memory state.
                PreferencesFileAccess prefs = new PreferencesFileAccess(main, "preferences.xml");
                prefs.load();
                Assert.Equal("K-line car", prefs.preferences[PreferencesFileAccess.VEHICLE].value);

                // Without a code file in the data folder the one beside the program is read.
                File.Move(CanMain.DATA_FILE_DIR + "obdcodes.txt", beside);
                using (CanMain second = new CanMain())
                {
                    Assert.Equal("O2 Sensor Circuit Slow Response (Bank 1 Sensor 1)", second.compositeObd.obdcodes["P0133"]);
                }
            }
            finally
            {
                File.Delete(beside);
                main.Close();
            }
        }
    }
}
