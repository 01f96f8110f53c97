/*
 * Drives the main window's editors through their own event handlers and grid edits, then checks
 * both the message boxes they raise and what they saved. Each test opens an editor with whileOpen
 * and acts inside it. It then reopens the editor, or loads the XML file through the matching
 * FileAccess class, to see that the save reached disk. Cells are edited with type, which runs the
 * form's CellValidating through BeginEdit and EndEdit, and rows are deleted with pressDelete,
 * which reaches the grid's own Delete key handling. A MessageBoxCloser collects each box text in
 * order and answers with its current answer, so counting its texts at the end proves no unexpected
 * box appeared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using CanApp;
using CanApp.DataMgmt;
using CanApp.DataMgmt.XmlClass;
using Xunit;

namespace CanApp.Tests
{
    // The main window's editors (Edit menu, PID group button), each opened, edited and saved the way a user does.
    public class EditorTests
    {
        // Opens a modal editor through the main window's handler and runs act on it once it shows; closes it after if act did not.
        static void whileOpen<T>(CanMain main, string handler, Action<T> act) where T : Form
        {
            // The first lambda matches only forms of type T, which is what lets the second one
            // cast.
            TestEnv.WhileOpen(f => f is T, f => act((T)f), main, handler);
        }

        // Types a text into a grid cell and leaves it as a user does; false when the form's CellValidating refused it (the edit is then undone).
        static bool type(DataGridView dgv, int row, string column, string text)
        {
            // The target cell must be made current first, because BeginEdit and EndEdit act on the
            // current cell only.
            dgv.CurrentCell = dgv[column, row];
            // BeginEdit(true) selects the existing text, so setting Text replaces the whole value;
            // the assert fails if the cell cannot be edited.
            Assert.True(dgv.BeginEdit(true));
            dgv.EditingControl.Text = text;
            // EndEdit commits the value and raises CellValidating; it returns false when a handler
            // sets Cancel, which leaves the grid still in edit mode.
            if (dgv.EndEdit()) return true;
            // CancelEdit restores the old value and the second EndEdit leaves edit mode, so later
            // reads see the value from before the refused edit.
            dgv.CancelEdit();
            dgv.EndEdit();
            return false;
        }

        static void pressDelete(DataGridView dgv)
        {
            // OnKeyDown is protected, so it is invoked through reflection on Control; the virtual
            // call reaches DataGridView's override, which is how a Delete key reaches the grid's
            // row deletion and the form's handlers for it.
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(dgv, new object[] { new KeyEventArgs(Keys.Delete) });
        }

        static int rowOf(DataGridView dgv, string column, string value)
        {
            // First throws if no row holds value; value.Equals compares against the cell's object,
            // so a string matches only a string cell and never the new row's null.
            return dgv.Rows.Cast<DataGridViewRow>().First(r => value.Equals(r.Cells[column].Value)).Index;
        }

        [Fact]
        public void SensorManagerSavesASensorAndReportsABadPidHexValue()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                using (var boxes = new TestEnv.MessageBoxCloser(DialogResult.No))
                {
                    whileOpen<SensorManager>(main, "sensorsMI_Click", f =>
                    {
                        DataGridView pids = TestEnv.Get<DataGridView>(f, "pidListDgv"), sensors = TestEnv.Get<DataGridView>(f, "sensorDataDgv");
                        // The row is found by its value, not by index, so the test does not depend
                        // on the row order in the file.
                        int rpm = rowOf(pids, "pid", "0x0C");
                        // A non-hex id is refused: type returns false, exactly one box has been
                        // shown, and the cell is back at its old value.
                        Assert.False(type(pids, rpm, "pid", "0xZZ"));
                        Assert.Contains("'0xZZ' is invalid - cell must contain hex value in the form '0xNN'", boxes.texts.Single());
                        Assert.Equal("0x0C", pids["pid", rpm].Value);

                        // The scale factor is compared as a double, so the sensor grid holds
                        // numbers, not strings.
                        Assert.Equal(0.25, sensors["sensorScalefactor", 0].Value);
                        Assert.True(type(sensors, 0, "sensorScalefactor", "0.5"));
                        // A new sensor's byte count must be a number.
                        int newSensor = sensors.Rows.Count - 1;
                        Assert.True(type(sensors, newSensor, "sensorOffset", "0x02"));
                        Assert.False(type(sensors, newSensor, "sensorBytecount", "two"));
                        Assert.Contains("'two' is invalid - cell must contain a numeric value", boxes.texts[1]);

                        // A new PID, id first (Mono then enters its row again), named after Can Plot is ticked.
                        int added = pids.Rows.Count - 1;
                        Assert.True(type(pids, added, "pid", "0xE0"));
                        // Calls the form's RowEnter handler for the added row directly, as Mono
                        // does after the id is typed.
                        TestEnv.Call(f, "pidListDgv_RowEnter", pids, new DataGridViewCellEventArgs(0, added));
                        // Can Plot is set on the cell value directly, without edit mode, before
                        // the name is typed.
                        pids["canPlot", added].Value = true;
                        Assert.True(type(pids, added, "name", "New PID"));
                        TestEnv.Click(f, "saveButton_Click");
                        TestEnv.Click(f, "closeButton_Click");
                    });
                    // Only the two validation messages appeared; saving and closing raised no box.
                    Assert.Equal(2, boxes.texts.Count);

                    whileOpen<SensorManager>(main, "sensorsMI_Click", f =>
                    {
                        DataGridView pids = TestEnv.Get<DataGridView>(f, "pidListDgv");
                        // The 0x0C row is made current before the sensor grid is read back, as it
                        // was when its scale factor was edited.
                        pids.CurrentCell = pids["name", rowOf(pids, "pid", "0x0C")];
                        Assert.Equal(0.5, TestEnv.Get<DataGridView>(f, "sensorDataDgv")["sensorScalefactor", 0].Value);
                        // canPlot was saved and is read back as a bool.
                        Assert.Equal(true, pids["canPlot", rowOf(pids, "name", "New PID")].Value);

                        // Deleting a whole PID group, and nothing else, is offered for saving on closing.
                        boxes.answer = DialogResult.Yes;
                        DataGridView groups = TestEnv.Get<DataGridView>(f, "pidGroupDgv");
                        groups.CurrentCell = groups["groupName", rowOf(groups, "groupName", "SSM addresses")];
                        pressDelete(groups);
                    });
                    // The last box is the save question raised by closing; answered Yes, it writes
                    // pidgroups.xml.
                    Assert.Contains("Do you want to save updated data?", boxes.texts.Last());
                }
                // Reading the file afresh, not the editor's state, proves that the deletion
                // reached disk.
                PidGroupFileAccess file = new PidGroupFileAccess(main, "pidgroups.xml");
                file.load();
                Assert.DoesNotContain(file.pidgrouplist, g => g.name == "SSM addresses");
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ModeManagerSavesANameAndRefusesToDeleteASecuredMode()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                using (var boxes = new TestEnv.MessageBoxCloser(DialogResult.No))
                {
                    whileOpen<ModeManager>(main, "modesMI_Click", f =>
                    {
                        DataGridView modes = TestEnv.Get<DataGridView>(f, "modesDgv");
                        // The name of mode 0x05 is changed and saved at once, before any of the
                        // deletions below.
                        Assert.True(type(modes, rowOf(modes, "modeId", "0x05"), "modeName", "Oxygen sensor test results"));
                        TestEnv.Click(f, "saveButton_Click");

                        // The Delete key: a secured mode stays, another one goes once confirmed.
                        modes.CurrentCell = modes["modeName", rowOf(modes, "modeId", "0x01")];
                        pressDelete(modes);
                        // Delete on the secured 0x01 row gives only a refusal box, with no
                        // question, so texts holds exactly one entry.
                        Assert.Contains("You are not permitted to delete a secured record.", boxes.texts.Single());
                        boxes.answer = DialogResult.Yes;
                        int added = modes.Rows.Count - 1;  // a new mode, its Secured box never clicked
                        Assert.True(type(modes, added, "modeId", "0x30"));
                        Assert.True(type(modes, added, "modeName", "New mode"));
                        // The just-typed 0x30 row is asked about and, answered Yes, deleted before
                        // the save.
                        pressDelete(modes);
                        Assert.Contains("Do you want to delete '0x30'?", boxes.texts[1]);
                        modes.CurrentCell = modes["modeName", rowOf(modes, "modeId", "0x08")];
                        // 0x08 is an existing row that is not secured, so it is asked about and
                        // deleted too.
                        pressDelete(modes);
                        Assert.Contains("Do you want to delete '0x08'?", boxes.texts[2]);
                        // A new mode whose id is corrected after its row was taken.
                        added = modes.Rows.Count - 1;
                        Assert.True(type(modes, added, "modeId", "0x31"));
                        Assert.True(type(modes, added, "modeName", "Corrected mode"));
                        // The id is changed from 0x31 to 0x32 after the row exists; the reload
                        // finds the name under 0x32.
                        Assert.True(type(modes, added, "modeId", "0x32"));
                        TestEnv.Click(f, "saveButton_Click");
                        TestEnv.Click(f, "closeButton_Click");
                    });
                    // Three boxes: the secured refusal and two delete confirmations; saving and
                    // closing added none.
                    Assert.Equal(3, boxes.texts.Count);

                    whileOpen<ModeManager>(main, "modesMI_Click", f =>
                    {
                        DataGridView modes = TestEnv.Get<DataGridView>(f, "modesDgv");
                        Assert.Equal("Oxygen sensor test results", modes["modeName", rowOf(modes, "modeId", "0x05")].Value);
                        // Counts only stored rows; the grid's new row at the end is left out.
                        Assert.Equal(14, modes.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                        Assert.Equal("Corrected mode", modes["modeName", rowOf(modes, "modeId", "0x32")].Value);
                        // The secured mode survived the Delete key and appears exactly once after
                        // the save.
                        Assert.Equal(1, modes.Rows.Cast<DataGridViewRow>().Count(r => "0x01".Equals(r.Cells["modeId"].Value)));
                    });
                }
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void CommSpeedManagerSavesASpeedAndTheMainWindowReloadsItsList()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                using (var boxes = new TestEnv.MessageBoxCloser(DialogResult.No))
                {
                    whileOpen<CommSpeedManager>(main, "commSpeedsMI_Click", f =>
                    {
                        DataGridView speeds = TestEnv.Get<DataGridView>(f, "comspeedsDgv");
                        int row = rowOf(speeds, "speedName", "CAN 250 kbit/s");
                        // A non-numeric speed value is refused with a single box.
                        Assert.False(type(speeds, row, "speedValue", "fast"));
                        Assert.Contains("'fast' is invalid - cell must contain a numeric value", boxes.texts.Single());

                        // Only the name changes; the speed value keeps its number.
                        Assert.True(type(speeds, row, "speedName", "CAN 250k"));
                        TestEnv.Click(f, "saveButton_Click");
                        TestEnv.Click(f, "closeButton_Click");
                    });
                    // Exactly one box: saving and closing raised none.
                    Assert.Single(boxes.texts);
                }
                ComboBox speedCB = TestEnv.Get<ComboBox>(main, "commSpeedCB");
                // The main window's combo box was reloaded from the saved list; each item reads as
                // the name followed by the value in brackets.
                Assert.Contains("CAN 250k (250000)", speedCB.Items.Cast<string>());
                // The selected entry is a different speed and stays selected across the reload.
                Assert.Equal("CAN 500 kbit/s (500000)", speedCB.Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ParametersManagerSavesDescriptionAndProtocolsAndRefusesToDeleteASecuredParameter()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                using (var boxes = new TestEnv.MessageBoxCloser(DialogResult.No))
                {
                    whileOpen<ParametersManager>(main, "parametersMI_Click", f =>
                    {
                        DataGridView prms = TestEnv.Get<DataGridView>(f, "paramsDgv");
                        // Both indexes are taken before anything is typed; added is the grid's new
                        // row.
                        int row = rowOf(prms, "parameterName", "NODE_ADDRESS"), added = prms.Rows.Count - 1;
                        // A new parameter gets its description and protocols before its min and max.
                        Assert.True(type(prms, added, "parameterId", "0x40"));
                        Assert.True(type(prms, added, "parameterName", "NEW_PARAM"));
                        // Double clicks on the description and protocols cells open TextEditor and ProtocolsEditor.
                        Timer dialogs = new Timer { Interval = 50 };
                        dialogs.Tick += delegate
                        {
                            // ToArray copies the list first, because PerformClick closes the form
                            // and changes Application.OpenForms.
                            foreach (TextEditor te in Application.OpenForms.OfType<TextEditor>().Where(d => d.Visible).ToArray())
                            {
                                TestEnv.Get<TextBox>(te, "textBox").Text = "Physical address of the tester";
                                TestEnv.Get<Button>(te, "okButton").PerformClick();
                            }
                            foreach (ProtocolsEditor pe in Application.OpenForms.OfType<ProtocolsEditor>().Where(d => d.Visible).ToArray())
                            {
                                // Item 0 is ticked on top of what the row already holds; for
                                // NODE_ADDRESS that gives J1850VPW,J1850PWM.
                                TestEnv.Get<CheckedListBox>(pe, "protocolsCLB").SetItemChecked(0, true);  // J1850VPW
                                TestEnv.Get<Button>(pe, "okButton").PerformClick();
                            }
                        };
                        dialogs.Start();
                        // Both rows get the same description and the same tick, the existing row
                        // first.
                        foreach (int r in new[] { row, added })
                        {
                            TestEnv.Call(f, "paramsDgv_CellDoubleClick", prms, new DataGridViewCellEventArgs(prms.Columns["parameterDescription"].Index, r));
                            TestEnv.Call(f, "paramsDgv_CellDoubleClick", prms, new DataGridViewCellEventArgs(prms.Columns["parameterProtocols"].Index, r));
                        }
                        // The timer is disposed once both rows are handled, so it answers no later
                        // dialog.
                        dialogs.Dispose();
                        Assert.True(type(prms, added, "parameterMin", "0x00"));
                        Assert.True(type(prms, added, "parameterMax", "0xff"));
                        // The id is corrected from 0x40 to 0x41 after min and max are set; the
                        // saved file holds 0x41.
                        Assert.True(type(prms, added, "parameterId", "0x41"));
                        Assert.Equal("J1850VPW,J1850PWM", prms["parameterProtocols", row].Value);
                        TestEnv.Click(f, "saveButton_Click");

                        // The handler is called directly with its own event args, so the test can
                        // read Cancel afterwards.
                        var delete = new DataGridViewRowCancelEventArgs(prms.Rows[rowOf(prms, "parameterName", "DATA_RATE")]);
                        TestEnv.Call(f, "paramsDgv_UserDeletingRow", prms, delete);
                        // A secured parameter is kept: Cancel is set, and the refusal is the only
                        // box so far.
                        Assert.True(delete.Cancel);
                        Assert.Contains("You are not permitted to delete a secured record.", boxes.texts.Single());

                        // A new row with id, min and max but no name can be deleted.
                        int nameless = prms.Rows.Count - 1;
                        Assert.True(type(prms, nameless, "parameterId", "0x42"));
                        Assert.True(type(prms, nameless, "parameterMin", "0x00"));
                        Assert.True(type(prms, nameless, "parameterMax", "0x01"));
                        boxes.answer = DialogResult.Yes;
                        pressDelete(prms);
                        // The confirmation quotes the row's name, which was never typed.
                        Assert.Contains("Do you want to delete ''?", boxes.texts[1]);
                        TestEnv.Click(f, "closeButton_Click");
                    });
                    // Exactly one more box followed the delete confirmation before the editor
                    // closed.
                    Assert.Equal(3, boxes.texts.Count);
                }
                ParametersFileAccess file = new ParametersFileAccess(main);
                file.load();
                Assert.Equal(36, file.paramlist.Count);
                parameteritem p = file.paramlist.Single(x => x.name == "NODE_ADDRESS");
                Assert.Equal("Physical address of the tester", p.description);
                // Protocols are saved as the ids from the Protocols table: 1 for J1850VPW and 2
                // for J1850PWM.
                Assert.Equal(new[] { 1, 2 }, p.protocols);
                parameteritem n = file.paramlist.Single(x => x.name == "NEW_PARAM");
                // The new parameter got its text from the same timer, so its description equals
                // that of NODE_ADDRESS.
                Assert.Equal(p.description, n.description);
                Assert.Equal(new[] { 1 }, n.protocols);
                Assert.Equal(0x41u, n.id);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void PidgroupSelectorAddsAGroupWithItsModeToTheVehicleAndReportsAnEmptySelection()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                // The vehicle is chosen first, so the list holds that vehicle's groups and the
                // selector adds to it.
                TestEnv.Get<ComboBox>(main, "vehicleCB").SelectedItem = "K-line car";
                ListBox groups = TestEnv.Get<ListBox>(main, "pidgroupLB");
                // No group is selected, so the selector starts without one.
                Assert.Equal(-1, groups.SelectedIndex);
                using (var boxes = new TestEnv.MessageBoxCloser())
                {
                    whileOpen<PidgroupSelector>(main, "pidgroupBT_Click", f =>
                    {
                        // OK with nothing selected only reports it and leaves the selector open,
                        // so it can still be used below.
                        TestEnv.Click(f, "okButton_Click");
                        Assert.Contains("No item selected.", boxes.texts.Single());

                        TestEnv.Get<ListBox>(f, "pidGroupLB").SelectedItem = "1:SAE J1979 PIDs";
                        ComboBox modeCB = TestEnv.Get<ComboBox>(f, "modeCB");
                        // Picks the mode whose text starts with "0x06 "; FindIndex gives -1 if
                        // none matches, which would leave no mode selected.
                        modeCB.SelectedIndex = modeCB.Items.Cast<string>().ToList().FindIndex(m => m.StartsWith("0x06 "));
                        TestEnv.Click(f, "okButton_Click");
                    });
                    // Only the empty-selection report was shown; the valid OK raised no box.
                    Assert.Single(boxes.texts);
                }
                // The new entry reads as id:name followed by the mode in brackets.
                Assert.Contains("1:SAE J1979 PIDs (0x06)", groups.Items.Cast<string>());
                Assert.Equal(5, groups.Items.Count);

                // Reloading vehicles.xml shows that the group and its mode were saved, not only
                // listed.
                VehicleFileAccess file = new VehicleFileAccess(main, "vehicles.xml");
                file.load();
                List<vehicle.pidgroup> saved = file.vehicles.Single(v => v.name == "K-line car").pidgroups;
                Assert.Contains(saved, g => g.id == "1" && g.name == "SAE J1979 PIDs" && g.mode == "0x06");
            }
            finally
            {
                main.Close();
            }
        }
    }
}
