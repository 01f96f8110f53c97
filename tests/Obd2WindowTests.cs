/*
 * Drives the OBD-II window through its private click handlers, each test on a new main window and
 * data copy. The tests cover vehicle data, freeze frames and plots, DTCs, vehicle information,
 * SSM, the Test tab, the Config tab's sender and filter sets. The helper open sets vehicle,
 * protocol, speed and the 29-bit flag on the main window before pressing its OBD-II button.
 * Replies are handled through window messages, so checks wait with WaitFor or Pump instead of
 * reading right after a click. Each test ends by closing the OBD-II window, and the main window is
 * closed in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CanApp;
using CanApp.Data;
using CanApp.DataMgmt;
using CanApp.Obd2;
using Xunit;

namespace CanApp.Tests
{
    public class Obd2WindowTests
    {
        // Opens the OBD-II window the way the main window's button does, on a vehicle and protocol.
        internal static Obd2Form open(CanMain main, string vehicle, int protocolIndex, int speedIndex, bool is29bit = false)
        {
            TestEnv.Get<ComboBox>(main, "vehicleCB").SelectedItem = vehicle;
            TestEnv.Get<ComboBox>(main, "protocolCB").SelectedIndex = protocolIndex;
            TestEnv.Get<ComboBox>(main, "commSpeedCB").SelectedIndex = speedIndex;
            // Connection flag item 2 is set from is29bit either way, so it does not keep an
            // earlier value.
            TestEnv.Get<CheckedListBox>(main, "connFlagsCLB").SetItemChecked(2, is29bit);
            // ToArray copies the list first because closing a form changes OpenForms while it is
            // being enumerated. Closing leftovers lets Single below find exactly the window the
            // button opens; Single throws if there is none or more than one.
            foreach (Obd2Form left in Application.OpenForms.OfType<Obd2Form>().ToArray()) left.Close();
            TestEnv.Click(main, "obd2BT_Click");
            Obd2Form obd = Application.OpenForms.OfType<Obd2Form>().Single();
            TestEnv.Pump(200);
            return obd;
        }

        /// <summary>
        /// Each group holds 32 boxes, so pid % 32 picks the box. For example, group 2 with PID 0x42
        /// gives cbArr[66 % 32] = cbArr[2]. The caller must pass the group that holds the PID,
        /// because the group is not derived from it.
        /// </summary>
        static PidCheckBox pidBox(Obd2Form obd, int group, int pid)
        {
            return obd.vehicleDataPanel.pidGroups[group].cbArr[pid % 32];
        }

        /// <summary>
        /// Builds a pass-thru message as a receiver would get it, copying the given bytes into Data
        /// one by one. DataSize is the number of bytes passed.
        /// </summary>
        static unsafe PASSTHRU_MSG received(params byte[] data)
        {
            PASSTHRU_MSG msg = new PASSTHRU_MSG { ProtocolID = 6, DataSize = data.Length };
            for (int i = 0; i < data.Length; i++) msg.Data[i] = data[i];
            return msg;
        }

        /// <summary>
        /// Finds the one SimpleData table on a result panel and its private grid. Single throws
        /// when there is none or more than one, so callers wait until a table exists first.
        /// </summary>
        static DataGridView simpleGrid(ResultPanel panel)
        {
            SimpleData data = (SimpleData)panel.Controls.Cast<Control>().Single(c => c is SimpleData);
            return TestEnv.Get<DataGridView>(data, "dataGridView1");
        }

        [Fact]
        public void VehicleDataSnapshotFreezeFrameAndClosing()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                Obd2Form obd = open(main, "ISO 15765 11-bit car", 5, 3);

                TestEnv.Click(obd.vehicleDataPanel, "getPidsButton_Click");
                // The wait ends once group 2's PID 0x42 is enabled. The next two checks show that
                // a supported and an unsupported PID of group 0 are told apart.
                Assert.True(TestEnv.WaitFor(() => pidBox(obd, 2, 0x42).Enabled));
                Assert.True(pidBox(obd, 0, 0x0C).Enabled);
                Assert.False(pidBox(obd, 0, 0x0A).Enabled);

                pidBox(obd, 0, 0x01).Checked = true;
                pidBox(obd, 0, 0x0C).Checked = true;
                // Groups 7 + 7 and 7 + 7 + 1 are reached by index, so cbArr[0] and cbArr[1] are
                // positions within those groups, not PIDs.
                obd.vehicleDataPanel.pidGroups[7 + 7].cbArr[0].Checked = true;  // 22 10 01
                PidCheckBox ssmBox = obd.vehicleDataPanel.pidGroups[7 + 7 + 1].cbArr[1];  // SSM A8 address 0x000008
                ssmBox.Checked = true;
                TestEnv.Click(obd.vehicleDataPanel, "viewDataBT_Click");
                // The condition allows three or more rows, because the rows fill in as replies are
                // handled.
                Assert.True(TestEnv.WaitFor(() => obd.resultPanel.Controls.OfType<SimpleData>().Any() && simpleGrid(obd.resultPanel).Rows.Count >= 3));
                // The MonitorStatus control and the three names show that every checked kind of
                // read reached the Snapshot tab.
                Assert.True(obd.resultPanel.Controls.OfType<MonitorStatus>().Any());
                string[] names = simpleGrid(obd.resultPanel).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                Assert.Contains("Engine RPM", names);
                Assert.Contains("Engine oil temperature", names);
                Assert.Contains("Coolant temperature", names);

                // The Snapshot tab's "Clear" empties it; the next Get Data shows its results there again.
                using (new TestEnv.MessageBoxCloser(DialogResult.OK))
                {
                    // The closer answers any message box the clear step opens with OK; without it
                    // a modal box would block the test thread.
                    TestEnv.Get<Button>(obd, "clearSnapshotBT").PerformClick();
                    Assert.True(TestEnv.WaitFor(() => obd.resultPanel.Controls.Count == 0));
                }
                TestEnv.Click(obd.vehicleDataPanel, "viewDataBT_Click");
                Assert.True(TestEnv.WaitFor(() => obd.resultPanel.Controls.OfType<SimpleData>().Any() && simpleGrid(obd.resultPanel).Rows.Count >= 3));

                // A chained assignment unchecks three boxes at once, leaving only 0x0C (Engine
                // RPM) checked for the freeze-frame steps.
                pidBox(obd, 0, 0x01).Checked = obd.vehicleDataPanel.pidGroups[7 + 7].cbArr[0].Checked = ssmBox.Checked = false;
                TestEnv.Click(obd.vehicleDataPanel, "getFfPidsButton_Click");
                // Nothing is waited on between the two freeze-frame clicks except a fixed 500 ms
                // pump.
                TestEnv.Pump(500);
                TestEnv.Click(obd.vehicleDataPanel, "getFfDataButton_Click");
                Assert.True(TestEnv.WaitFor(() => obd.freezeFramePanel.Controls.OfType<SimpleData>().Any()));
                Assert.Equal("Engine RPM", simpleGrid(obd.freezeFramePanel).Rows[0].Cells[0].Value);

                // An SSM read right after it goes to a new table on the Snapshot tab, not to the Freeze Frame tab's.
                pidBox(obd, 0, 0x0C).Checked = false;
                ssmBox.Checked = true;
                TestEnv.Click(obd.vehicleDataPanel, "viewDataBT_Click");
                Assert.True(TestEnv.WaitFor(() => obd.resultPanel.Controls.OfType<SimpleData>().Count() == 2));
                // Last() is the table added by this read, since the first one still holds the
                // earlier results.
                DataGridView ssmRows = TestEnv.Get<DataGridView>(obd.resultPanel.Controls.OfType<SimpleData>().Last(), "dataGridView1");
                Assert.True(TestEnv.WaitFor(() => ssmRows.Rows.Count == 1));
                Assert.Equal("Coolant temperature", ssmRows.Rows[0].Cells[0].Value);
                // A single row shows the freeze-frame table did not grow from the SSM reply.
                Assert.Single(simpleGrid(obd.freezeFramePanel).Rows);

                obd.Close();
                TestEnv.Pump(200);
                // After closing, -1 from getProtocol and the "Filter 1 Deactivated." log line are
                // what show the window undid its connection setup.
                Assert.Equal(-1, main.getProtocol());
                Assert.Contains("Filter 1 Deactivated.", TestEnv.Log(main));
            }
            finally
            {
                main.Close();
            }
        }
    
        [Fact]
        public void DtcsVehicleInformationSsmAndANegativeResponse()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                // The 29-bit flag is set to match the truck's 29-bit ids, seen in the header 18 DA
                // F1 10 used below.
                Obd2Form obd = open(main, "ISO 15765 29-bit truck", 5, 3, true);
                DataGridView dtcs = TestEnv.Get<DataGridView>(obd.dtcPanel, "dtcDGV");
                TestEnv.Click(obd.dtcPanel, "storedDtcsBT_Click");
                Assert.True(TestEnv.WaitFor(() => dtcs.Rows.Count >= 2));
                // Column 1 holds the code and column 2 its description, the same text the main
                // window test reads from the OBD code file.
                Assert.Equal("P0133", dtcs.Rows[0].Cells[1].Value);
                Assert.Equal("O2 Sensor Circuit Slow Response (Bank 1 Sensor 1)", dtcs.Rows[0].Cells[2].Value);
                using (new TestEnv.MessageBoxCloser(DialogResult.OK))
                {
                    // Clearing is answered with OK and given 300 ms before the stored list is read
                    // again.
                    TestEnv.Click(obd.dtcPanel, "clearDtcsBT_Click");
                    TestEnv.Pump(300);
                }
                TestEnv.Click(obd.dtcPanel, "storedDtcsBT_Click");
                Assert.True(TestEnv.WaitFor(() => dtcs.Rows.Count == 1 && "No DTCs".Equals(dtcs.Rows[0].Cells[2].Value)));
                TestEnv.Click(obd.dtcPanel, "permanentDtcsBT_Click");
                // The stored list now shows a single "No DTCs" row, while the permanent list still
                // reports P0133.
                Assert.True(TestEnv.WaitFor(() => dtcs.Rows.Count > 0 && "P0133".Equals(dtcs.Rows[0].Cells[1].Value)));

                DataGridView info = TestEnv.Get<DataGridView>(obd.vehicleInfoPanel, "vehicleInfoDGV");
                TestEnv.Click(obd.vehicleInfoPanel, "getVehicleInfoButton_Click");
                Assert.True(TestEnv.WaitFor(() => info.Rows.Count > 3));
                // Column 2 holds the values, which are searched regardless of row order.
                string[] values = info.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).ToArray();
                Assert.Contains("1SIMCANAPP0000001", values);
                Assert.Contains("922a5553", values);

                TestEnv.Click(obd.ssmPanel, "ssmInitBT_Click");
                // The ECU id text box is the wait condition; the capability list is checked once
                // it matches.
                Assert.True(TestEnv.WaitFor(() => TestEnv.Get<TextBox>(obd.ssmPanel, "ecuIdTB").Text == "0xa21011"));
                Assert.Equal("7 Engine Load", TestEnv.Get<ListBox>(obd.ssmPanel, "capabilitiesLB").Items[0]);

                // The Test tab feeds a negative response as if it were received: it is explained.
                obd.setTab(8);
                TestPanel test = TestEnv.Get<TestPanel>(obd, "testPanel");
                TestEnv.Get<TextBox>(test, "headerTB").Text = "18 DA F1 10";
                // 7F is a negative response; 01 is the rejected service and 12 the code the box
                // text names.
                TestEnv.Get<TextBox>(test, "payloadTB").Text = "7F 01 12";
                // One closer serves all three receives, so texts keeps boxes in order: index 0
                // from the negative response and index 1 from the thread case.
                using (TestEnv.MessageBoxCloser boxes = new TestEnv.MessageBoxCloser())
                {
                    TestEnv.Click(test, "receiveBT_Click");
                    Assert.True(TestEnv.WaitFor(() => boxes.texts.Any()));
                    Assert.Contains("Sub Function Not Supported", boxes.texts[0]);

                    // A reply of no configured mode (a session control answer) goes on to the optional responses.
                    TestEnv.Get<TextBox>(test, "payloadTB").Text = "50 03";
                    TestEnv.Click(test, "receiveBT_Click");
                    TestEnv.Pump(300);
                    // There is still only one text after 50 03, so that reply opened no box.
                    Assert.Single(boxes.texts);

                    // A message whose handling throws, received on the receiver thread: shown, and the thread goes on.
                    Exception escaped = null;
                    // receiveMessage runs on a plain thread, not the UI thread, as a receiver
                    // would call it; escaped records anything that leaves it.
                    Thread receiver = new Thread(() =>
                    {
                        // 41 FF 00 is a mode 01 reply for PID 0xFF, which the expected box text
                        // reports as not configured.
                        try { obd.receiveMessage(1, received(0x18, 0xDA, 0xF1, 0x10, 0x41, 0xFF, 0x00)); }
                        catch (Exception ex) { escaped = ex; }
                    });
                    receiver.Start();
                    // WaitFor pumps messages while waiting; a plain Join would block the UI thread
                    // that any Invoke from the receiver needs.
                    Assert.True(TestEnv.WaitFor(() => !receiver.IsAlive));
                    Assert.Null(escaped);
                    Assert.Contains("Received PID '0xff' is not configured.", boxes.texts[1]);
                }
                obd.Close();
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ConfigTabSendsToTheChosenEcu()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                Obd2Form obd = open(main, "ISO 15765 29-bit truck", 5, 3, true);
                ComboBox sender = TestEnv.Get<ComboBox>(TestEnv.Get<ConfigPanel>(obd, "configPanel"), "senderCB");
                sender.SelectedItem = "0x18da10f1 Engine";
                // The Text check confirms the entry was actually selected.
                Assert.Equal("0x18da10f1 Engine", sender.Text);
                TestEnv.Click(obd.vehicleDataPanel, "getPidsButton_Click");
                // PID 0x0C becoming enabled shows that supported-PID requests still get answered
                // with the chosen sender.
                Assert.True(TestEnv.WaitFor(() => pidBox(obd, 0, 0x0C).Enabled));
                obd.Close();
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void KLinePlotPollsTheCheckedPids()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                main.checksumCB.Checked = true;  // the application adds and checks the checksums, not the device
                Obd2Form obd = open(main, "K-line car", 3, 0);
                TestEnv.Click(obd.vehicleDataPanel, "getPidsButton_Click");
                Assert.True(TestEnv.WaitFor(() => pidBox(obd, 2, 0x42).Enabled));
                pidBox(obd, 0, 0x0C).Checked = true;
                // The poll interval is set before startPlot_Click is invoked.
                TestEnv.Get<NumericUpDown>(obd.vehicleDataPanel, "pollUpDown").Value = 200;
                TestEnv.Click(obd.vehicleDataPanel, "startPlot_Click");
                FlowLayoutPanel plots = TestEnv.Get<FlowLayoutPanel>(obd, "plotFLP");
                // Exactly one plot control appears for the one checked PID.
                Assert.True(TestEnv.WaitFor(() => plots.Controls.Count == 1));

                // EGR temperatures A to D (25, 50, 75 and 12.5 %) plotted in their own colours.
                obd.parseData(new byte[] { 0x41, 0x6B, 0x0F, 0x40, 0x80, 0xC0, 0x20 });
                // The green and blue lines must be adjacent in the log, separated by \r\n.
                Assert.Contains("Plotting Color [Green] y=50\r\nPlotting Color [Blue] y=75", TestEnv.Log(main));

                TestEnv.Click(obd.vehicleDataPanel, "stopPlot_Click");
                Assert.False(obd.isPlotting());
                // The added-point line shows that polling fed the plot before it was stopped.
                Assert.Contains("Added point(s) Engine RPM.", TestEnv.Log(main));

                // A chart saved with the long JPEG extension is a JPEG file.
                string jpeg = Path.Combine(CanMain.DATA_FILE_DIR, "chart.jpeg");
                TestEnv.FileDialog(plots.Controls[0], "button1_Click", jpeg);
                // 0xFF 0xD8 is the JPEG start-of-image marker, so only the first two bytes are
                // compared.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(jpeg).Take(2));
                TestEnv.Click(obd.ssmPanel, "ssmInitBT_Click");
                // On this K-line setup the SSM capability list is expected to hold 14 items.
                Assert.True(TestEnv.WaitFor(() => TestEnv.Get<ListBox>(obd.ssmPanel, "capabilitiesLB").Items.Count == 14));
                obd.Close();
            }
            finally
            {
                main.Close();
            }
        }
    
        [Fact]
        public void FiltersAddRemoveRangesAndPredefinedSets()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                Obd2Form obd = open(main, "ISO 15765 11-bit car", 5, 3);
                FilterPanel panel = TestEnv.Get<FilterPanel>(obd, "filterPanel");
                DataGridView filters = TestEnv.Get<DataGridView>(panel, "filterDGV");
                DataGridView sets = TestEnv.Get<DataGridView>(panel, "filterSetDGW");
                // Counts data rows only, leaving out the grid's trailing new row.
                System.Func<int> count = () => filters.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
                Assert.Equal(8, count());

                // Save... names a set of the 8 defaults, Save List As... writes it, Delete removes it, Load... reads it back, Use starts it again.
                TestEnv.WhileOpen(f => f is TextEditor, f =>
                {
                    TestEnv.Get<TextBox>(f, "textBox").Text = "OBD 11-bit";
                    TestEnv.Get<Button>(f, "okButton").PerformClick();
                }, panel, "saveFilterSet_Click");
                Assert.Equal("OBD 11-bit", sets.Rows[0].Cells[0].Value);
                string file = System.IO.Path.Combine(CanMain.DATA_FILE_DIR, "filtersets.xml");
                TestEnv.FileDialog(panel, "saveFiltersAsButton_Click", file);
                sets.Rows[0].Selected = true;
                TestEnv.Click(panel, "deleteFilterSetButton_Click");
                Assert.Equal(0, sets.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                // With the set deleted and every filter removed, the 8 rows after Use can only
                // come from the saved file.
                panel.removeAllFilters();
                Assert.Equal(0, count());
                TestEnv.FileDialog(panel, "loadFilterSet_Click", file);
                sets.ClearSelection();
                sets.Rows[0].Selected = true;
                TestEnv.Click(panel, "useFilterSetButton_Click");
                Assert.Equal(8, count());
                // Column 3 holds the pattern as spaced hex bytes, with a trailing space.
                Assert.Equal("00 00 07 e8 ", filters.Rows[0].Cells[3].Value);

                // A block filter over the range 0x00-0x02 of the response ids; removing the selected rows.
                TestEnv.Get<ComboBox>(panel, "filterTypeCB").SelectedIndex = 2;
                TestEnv.Get<ComboBox>(panel, "startRangeCB").SelectedIndex = 1;
                TestEnv.Get<ComboBox>(panel, "endRangeCB").SelectedItem = "0x02";
                TestEnv.Get<ComboBox>(panel, "filterPatternCB").Text = "0x7E8";
                // The range 0x00-0x02 over 0x7E8 adds three rows, going from 8 to 11. The last row
                // is 0x7E8 + 2 = 0x7EA, at index 10.
                TestEnv.Click(panel, "addFilterBT_Click");
                Assert.Equal(11, count());
                Assert.Equal("Block", filters.Rows[10].Cells[1].Value);
                Assert.Equal("00 00 07 ea ", filters.Rows[10].Cells[3].Value);
                filters.ClearSelection();
                filters.Rows[10].Selected = true;
                using (new TestEnv.MessageBoxCloser(DialogResult.Yes))
                {
                    // Yes answers the removal prompt; only the selected row 10 goes, leaving 10
                    // rows.
                    TestEnv.Click(panel, "removeFilterBT_Click");
                }
                Assert.Equal(10, count());
                obd.Close();
            }
            finally
            {
                main.Close();
            }
        }
    }
}
