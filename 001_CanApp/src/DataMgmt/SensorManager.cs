/*
 * Provides a three-level editor for PID group definitions: a group grid, a PID grid for the
 * selected group, and a sensor grid for the selected PID. Each grid row keeps a reference to its
 * model object in a hidden Item column. Selecting a row reloads the child grid from that object.
 * Validating a row writes its cells back into the object, creating and appending a new one when
 * the row has none. Child grids are locked while a parent row is entered or validated, and are
 * unlocked once that row resolves to a model object. Cell edits and confirmed deletions set a
 * dirty flag, which Save clears and which closing the form checks before offering to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CanApp.DataMgmt.XmlClass;

namespace CanApp.DataMgmt
{
    /// <summary>
    /// The form holds the three grids and the loaded group list. It reads units.xml and
    /// pidgroups.xml when it is constructed, and writes groups back only through
    /// pidGroupFileAccess.save.
    /// </summary>
    public class SensorManager : Form
    {
        /// <summary>
        /// This is the owning main window; it is only passed on to the two file access objects.
        /// </summary>
        CanMain parent;
        /// <summary>
        /// Any cell edit start or confirmed row deletion sets this flag, and a save clears it.
        /// FormClosing asks to save only while it is true.
        /// </summary>
        bool dirty = false;

        /// <summary>
        /// This is the model list shown in pidGroupDgv. The row index of the group grid is used as
        /// an index into this list, so grid rows and list entries must stay in the same order.
        /// </summary>
        List<XmlClass.pidgroup> pidGroups;
        PidGroupFileAccess pidGroupFileAccess;
        UnitsFileAccess unitsFileAccess;

        /// <summary>
        /// This is the plot color combo entry that means no color. It is the first combo item, and
        /// it is also the text stored into a sensor whose color cell is empty. On reload its
        /// trimmed form is not blank, so it is shown as-is and still matches the combo item.
        /// </summary>
        String noColor = " None ";

        /// <summary>
        /// InitializeComponent never assigns this, so Dispose skips disposing it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The sensor grid is validated by column position. The order passed to Columns.AddRange
        /// (name 0, unit 1, offset 2, byte count 3, bits 4–5, scaling 6–7, presentation and zones
        /// 8–15, color 16, item 17) must match sensorDataDgv_CellValidating.
        /// </summary>
        DataGridView sensorDataDgv;
        DataGridView pidListDgv;
        Label label1;
        Label label2;
        Button saveButton;
        DataGridView pidGroupDgv;
        Label label3;
        Button closeButton;
        DataGridViewTextBoxColumn groupId;
        DataGridViewTextBoxColumn groupName;
        /// <summary>
        /// This hidden column holds the pidgroup object behind each group row. It is null for a row
        /// that has not yet been completed with an ID and a name.
        /// </summary>
        DataGridViewTextBoxColumn pidGroupItem;
        DataGridViewTextBoxColumn pid;
        DataGridViewTextBoxColumn name;
        DataGridViewCheckBoxColumn canPlot;
        /// <summary>
        /// This hidden column holds the pidlist object behind each PID row, or null until the row
        /// is completed.
        /// </summary>
        DataGridViewTextBoxColumn pidItem;
        DataGridViewTextBoxColumn sensorName;
        DataGridViewComboBoxColumn sensorUnits;
        DataGridViewTextBoxColumn sensorOffset;
        DataGridViewTextBoxColumn sensorBytecount;
        DataGridViewTextBoxColumn sensorStartBit;
        DataGridViewTextBoxColumn sensorEndBit;
        DataGridViewTextBoxColumn sensorScaleoffset;
        DataGridViewTextBoxColumn sensorScalefactor;
        DataGridViewTextBoxColumn sensorPresentation_min;
        DataGridViewTextBoxColumn sensorPresentation_max;
        DataGridViewTextBoxColumn sensorRed_zone_min;
        DataGridViewTextBoxColumn sensorRed_zone_max;
        DataGridViewTextBoxColumn sensorYellow_zone_min;
        DataGridViewTextBoxColumn sensorYellow_zone_max;
        DataGridViewTextBoxColumn sensorBlue_zone_min;
        DataGridViewTextBoxColumn sensorBlue_zone_max;
        DataGridViewComboBoxColumn sensorPlotColor;
        /// <summary>
        /// This hidden column holds the sensordata object behind each sensor row, or null until an
        /// offset is entered.
        /// </summary>
        DataGridViewTextBoxColumn sensorItem;

        /// <summary>
        /// These plot colors are offered in the color combo by their Color.Name, so Color.Red
        /// appears as "Red". They follow noColor in this order.
        /// </summary>
        private static Color[] colors = new[] 
		{
			Color.Red, Color.Orange, Color.Green, Color.Blue, Color.Magenta, 
			Color.Brown, Color.Olive,Color.Violet, Color.YellowGreen, Color.LimeGreen, Color.Aqua, Color.Crimson, 
			Color.DarkOrange, Color.Firebrick, Color.HotPink, Color.Indigo, Color.Lavender, Color.MediumOrchid, Color.Navy, 
			Color.PaleGreen, Color.Peru, Color.RosyBrown, Color.SandyBrown, Color.SeaGreen, Color.SkyBlue, 
			Color.Teal, Color.Tomato, Color.Turquoise
		};

        /// <summary>
        /// Both XML files are loaded before the form is built. initUnits and initPlotColors need
        /// the combo columns that InitializeComponent creates. refreshData runs last so the group
        /// grid is filled only after every grid and column exists.
        /// </summary>
        public SensorManager(CanMain parent)
        {
            this.parent = parent;
            unitsFileAccess = new UnitsFileAccess(parent, "units.xml");
            unitsFileAccess.load();
            pidGroupFileAccess = new PidGroupFileAccess(this.parent, "pidgroups.xml");
            pidGroupFileAccess.load();
            pidGroups = pidGroupFileAccess.pidgrouplist;

            InitializeComponent();

            initUnits();
            initPlotColors();

            refreshData();
        }

        /// <summary>
        /// This rebuilds the group grid from pidGroups, one row per group in list order. That keeps
        /// each row index equal to its list index, which refreshSensorTable relies on.
        /// </summary>
        private void refreshData()
        {
            // start at top
            pidGroupDgv.Rows.Clear();
            DataGridViewRowCollection rows = pidGroupDgv.Rows;
            foreach (pidgroup p in pidGroups)
            {
                // Add(1) appends one blank row and returns its index; the row is then filled cell
                // by cell.
                int ix = rows.Add(1);
                DataGridViewRow row = rows[ix];
                DataGridViewCellCollection cells = row.Cells;
                // store reference to the group data item
                cells["pidGroupItem"].Value = p;
                cells["groupId"].Value = p.id;
                cells["groupName"].Value = p.name;
            }
        }

        /// <summary>
        /// This adds noColor first and then each entry of colors. It does not clear Items first, so
        /// a second call would list every color twice.
        /// </summary>
        private void initPlotColors()
        {
            sensorPlotColor.Items.Add(noColor);
            for (int i = 0; i < colors.Length; i++)
            {
                sensorPlotColor.Items.Add(colors[i].Name);
            }
        }

        /// <summary>
        /// This replaces the unit combo items with the name of every unit loaded from units.xml.
        /// </summary>
        private void initUnits()
        {
            sensorUnits.Items.Clear();
            foreach (unititem ut in unitsFileAccess.unitslist)
            {
                sensorUnits.Items.Add(ut.name);
            }
        }

        /// <summary>
        /// This runs whenever a group row gains focus. Both child grids are emptied and locked. The
        /// PID grid is then filled from that row's group, and the sensor grid from the group's
        /// first PID.
        /// </summary>
        private void pidGroupDgv_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            pidListDgv.Enabled = true;
            sensorDataDgv.Enabled = true;
            pidListDgv.ReadOnly = true;
            sensorDataDgv.ReadOnly = true;

            pidListDgv.Rows.Clear();
            sensorDataDgv.Rows.Clear();


            DataGridView dgv = (DataGridView)sender;
            int rowIx = e.RowIndex;
            DataGridViewRowCollection rows = pidGroupDgv.Rows;

            // The blank new-row placeholder also falls within Rows.Count. Its item cell is empty,
            // so the null check below leaves both child grids empty.
            if (rowIx < rows.Count)
            {
                DataGridViewRow row = rows[rowIx];
                DataGridViewCellCollection cells = row.Cells;

                // get the group data item
                XmlClass.pidgroup group = (XmlClass.pidgroup)cells["pidGroupItem"].Value;
                if (group != null)
                {
                    XmlClass.pidgroup gp = (XmlClass.pidgroup)cells["pidGroupItem"].Value;

                    List<pidgroup.pidlist> pids = gp.pids;

                    // load the PIDs table from the selected group data item
                    DataGridViewRowCollection pidRows = pidListDgv.Rows;
                    foreach (pidgroup.pidlist pl in pids)
                    {
                        int ix = pidRows.Add(1);
                        DataGridViewRow plRow = pidRows[ix];
                        DataGridViewCellCollection plCells = plRow.Cells;
                        plCells["pidItem"].Value = pl;
                        plCells["pid"].Value = pl.pid;
                        plCells["name"].Value = pl.name;
                        plCells["canPlot"].Value = pl.canPlot;
                    }

                    // Index 0 selects the group's first PID, and the entered row index is passed
                    // directly as the group index. If the group has no PIDs, the checks in
                    // refreshSensorTable find no pid text and add no sensor rows.
                    refreshSensorTable(pidListDgv, 0, rowIx);
                    // The PID grid is unlocked only when the entered row has a group object.
                    pidListDgv.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Only the Group ID column (index 0) is checked. A non-empty value must parse as an
        /// unsigned 32-bit number: "12" passes, while "-1" or "0x0C" shows a message and keeps the
        /// cell in edit. Empty text passes here and is handled by the row check.
        /// </summary>
        private void pidGroupDgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // Validation is skipped while the grid is not visible.
            if (dgv.Visible)
            {
                int row = e.RowIndex;
                int col = e.ColumnIndex;
                DataGridViewTextBoxCell cell = dgv[col, row] as DataGridViewTextBoxCell;
                if (cell != null)
                {
                    if (col == 0)
                    {
                        String value = e.FormattedValue.ToString();
                        if (value.Length > 0)
                        {
                            try
                            {
                                Convert.ToUInt32(value);
                            }
                            catch
                            {
                                MessageBox.Show("'" + value + "' is invalid - cell must contain a numeric value");
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is wired to both RowValidated and CellEndEdit, so it runs after each finished cell
        /// edit as well as when the row is left. The PID grid is locked first and is reopened only
        /// if the row ends up with a group object.
        /// </summary>
        private void pidGroupDgv_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            pidListDgv.ReadOnly = true;
            sensorDataDgv.ReadOnly = true;

            DataGridView dgv = (DataGridView)sender;
            if (dgv.Visible)
            {
                int row = e.RowIndex;
                DataGridViewRowCollection rows = dgv.Rows;
                if (row < rows.Count)
                {
                    DataGridViewRow pidRow = rows[row];
                    DataGridViewCellCollection pidCells = pidRow.Cells;
                    // Both the ID and the name must be non-empty text before a group object is
                    // created or updated. A half-filled row gets no object, so it cannot own PIDs.
                    if (pidCells["groupId"].Value != null && pidCells["groupName"].Value != null &&
                        pidCells["groupId"].Value.ToString().Length > 0 && pidCells["groupName"].Value.ToString().Length > 0)
                    {
                        // find/create a group data item, in case it's a new line
                        XmlClass.pidgroup group = (XmlClass.pidgroup)pidCells["pidGroupItem"].Value;
                        if (group == null)
                        {
                            group = new XmlClass.pidgroup();
                            // make sure there is a sensor data list to add the sensordata too
                            group.pids = new List<pidgroup.pidlist>();   // no sensor data
                            // The new group goes to the end of pidGroups, matching its row at the
                            // end of the grid. This keeps each row index equal to its list index.
                            pidGroups.Add(group);
                            pidCells["pidGroupItem"].Value = group;
                        }

                        // update the new or existing group data item
                        group.name = (String)pidCells["groupName"].Value;
                        // The ID cell value is stored as text via ToString, while the name is cast
                        // directly to String.
                        group.id = pidCells["groupId"].Value.ToString();

                        // make the sensor list active
                        pidListDgv.ReadOnly = false;
                    }
                }
            }
        }

        /// <summary>
        /// This hands the key event and the row-deleting handler to Utils.deleteRows, since
        /// AllowUserToDeleteRows is turned off for this grid.
        /// </summary>
        private void pidGroupDgv_KeyDown(object sender, KeyEventArgs e)
        {
            Utils.deleteRows(pidGroupDgv, e, pidGroupDgv_UserDeletingRow);
        }

        /// <summary>
        /// A row without a group object is deleted without a prompt. For any other row, answering
        /// No cancels the deletion. Answering Yes removes the group, and with it all of its PIDs
        /// and sensors, from pidGroups.
        /// </summary>
        private void pidGroupDgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridViewRow row = e.Row;
            DataGridViewCellCollection cells = row.Cells;

            XmlClass.pidgroup group = (XmlClass.pidgroup)cells["pidGroupItem"].Value;
            if (group != null)
            {
                // confirm deletion
                if (MessageBox.Show("Do you want to delete '" +
                    cells["groupName"].Value.ToString() + "'?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Marking the data changed makes closing the form offer to save the removal.
                    dirty = true;
                    pidGroups.Remove(group);
                }
            }
        }

        /// <summary>
        /// The owning group is taken from the group grid's current cell row, so this assumes that
        /// row is the group whose PIDs are listed.
        /// </summary>
        private void pidListDgv_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int pidIx = e.RowIndex;
            int parentGroupIx = pidGroupDgv.CurrentCellAddress.Y;
            refreshSensorTable(sender, pidIx, parentGroupIx);
        }

        /// <summary>
        /// This empties and locks the sensor grid, then reloads it from
        /// pidGroups[pidGroupIx].pids[pidIx], indexing the model by grid row positions. Nothing is
        /// filled when the PID row has no pid text or an index is out of range. For example,
        /// entering the blank new row at index 3 of a group with 3 PIDs leaves the grid empty.
        /// </summary>
        private void refreshSensorTable(Object sender, int pidIx, int pidGroupIx)
        {
            sensorDataDgv.ReadOnly = true;
            sensorDataDgv.Rows.Clear();

            DataGridView dgv = (DataGridView)sender;
            DataGridViewRowCollection pidListRows = pidListDgv.Rows;

            // make sure there is a selected row
            if (pidIx < pidListRows.Count)
            {
                // get the current row
                DataGridViewRow row = pidListRows[pidIx];
                DataGridViewCellCollection cells = row.Cells;
                String pid = (String)cells["pid"].Value;
                // pid is null for the blank new row and for a row whose PID cell was never filled.
                // The remaining checks keep both indexes inside the model lists.
                if (pid != null && pidGroupIx >= 0 && pidGroupIx < pidGroups.Count && pidIx < pidGroups[pidGroupIx].pids.Count)
                {
                    // get the corresponding pid list item
                    pidgroup.pidlist pl = pidGroups[pidGroupIx].pids[pidIx];

                    // load sensor data table from selected PID list item
                    List<pidgroup.pidlist.sensordata> sensors = pl.sensors;
                    DataGridViewRowCollection sensorRows = sensorDataDgv.Rows;
                    foreach (pidgroup.pidlist.sensordata sensor in sensors)
                    {
                        int ix = sensorRows.Add(1);
                        DataGridViewRow snRow = sensorRows[ix];
                        DataGridViewCellCollection snCells = snRow.Cells;

                        // create reference to its data item
                        snCells["sensorItem"].Value = sensor;
                        // then fill in the row fields
                        snCells["sensorName"].Value = sensor.name;
                        snCells["sensorUnits"].Value = sensor.unit;
                        // Offsets are shown as lower-case hex with at least two digits and a 0x
                        // prefix, so 10 shows as 0x0a and 300 as 0x12c.
                        snCells["sensorOffset"].Value = "0x" + sensor.offset.ToString("x2");
                        snCells["sensorBytecount"].Value = sensor.count;
                        snCells["sensorStartBit"].Value = sensor.startbit;
                        snCells["sensorEndBit"].Value = sensor.endbit;
                        snCells["sensorScaleoffset"].Value = sensor.scaleoffset;
                        snCells["sensorScalefactor"].Value = sensor.scalefactor;
                        snCells["sensorPresentation_min"].Value = sensor.presentation_min;
                        snCells["sensorPresentation_max"].Value = sensor.presentation_max;
                        snCells["sensorRed_zone_min"].Value = sensor.red_zone_min;
                        snCells["sensorRed_zone_max"].Value = sensor.red_zone_max;
                        snCells["sensorYellow_zone_min"].Value = sensor.yellow_zone_min;
                        snCells["sensorYellow_zone_max"].Value = sensor.yellow_zone_max;
                        snCells["sensorBlue_zone_min"].Value = sensor.blue_zone_min;
                        snCells["sensorBlue_zone_max"].Value = sensor.blue_zone_max;

                        // test for null in the sensor data itself (we want the no-color entry to show)
                        if (sensor.plotColor == null || sensor.plotColor.Trim().Length == 0)
                        {
                            snCells["sensorPlotColor"].Value = noColor;
                        }
                        else
                        {
                            snCells["sensorPlotColor"].Value = sensor.plotColor;
                        }
                    }
                    // The sensor grid is unlocked only after the PID row has resolved to a model
                    // item.
                    sensorDataDgv.ReadOnly = false;
                }
            }
        }

        ///
        /// Only allow valid hex values to go in the PID column
        /// 
        private void pidListDgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Visible)
            {
                int row = e.RowIndex;
                int col = e.ColumnIndex;

                // The PID column is validated; the name and Can Plot columns are not.
                if (col == 0)       // Item ID column
                {
                    DataGridViewTextBoxCell cell = dgv[col, row] as DataGridViewTextBoxCell;
                    if (cell != null)
                    {
                        // Any exception from Utils.hexParse rejects the entry and keeps the cell
                        // in edit. Empty text passes and is left to the row check.
                        String value = e.FormattedValue.ToString();
                        if (value.Length > 0)
                        {
                            try
                            {
                                Utils.hexParse(value);
                            }
                            catch
                            {
                                MessageBox.Show("'" + value + "' is invalid - cell must contain hex value in the form '0xNN'");
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is also wired to CellEndEdit. A row whose PID and name are both filled, under a
        /// current group row that has a group object, is turned into or written back to a pidlist.
        /// A new item goes to the end of pidGroups[parentGroupIx].pids, keeping the PID grid's row
        /// order aligned with that list.
        /// </summary>
        private void pidListDgv_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // sensor list inactive until this is all filled in
            sensorDataDgv.ReadOnly = true;

            DataGridView dgv = (DataGridView)sender;
            if (dgv.Visible)
            {
                if (pidGroupDgv.CurrentRow != null)
                {
                    // The group is found twice from the same current row: its object for the null
                    // check, and its index for the append below.
                    int parentGroupIx = pidGroupDgv.CurrentCellAddress.Y;
                    XmlClass.pidgroup parentGroup = (XmlClass.pidgroup)pidGroupDgv.CurrentRow.Cells["pidGroupItem"].Value;

                    if (parentGroup != null)
                    {
                        int pidIx = e.RowIndex;
                        DataGridViewRowCollection rows = dgv.Rows;
                        if (pidIx < rows.Count)
                        {
                            DataGridViewRow pidRow = rows[pidIx];
                            DataGridViewCellCollection pidCells = pidRow.Cells;

                            // verify that the key data in the row is filled in
                            if (pidCells["pid"].Value != null && pidCells["name"].Value != null &&
                                pidCells["pid"].Value.ToString().Length > 0 && pidCells["name"].Value.ToString().Length > 0)
                            {
                                // find/create a pid list item, in case it's a new line
                                if (parentGroupIx >= 0 && parentGroupIx < pidGroups.Count)
                                {
                                    pidgroup.pidlist pIt = (pidgroup.pidlist)pidCells["pidItem"].Value;
                                    if (pIt == null)
                                    {
                                        pIt = new pidgroup.pidlist();
                                        // make sure there is a sensor data list to add the sensordata too
                                        pIt.sensors = new List<pidgroup.pidlist.sensordata>();   // no sensor data
                                        pidGroups[parentGroupIx].pids.Add(pIt);
                                        pidCells["pidItem"].Value = pIt;
                                    }

                                    // update the new or existing pid list item
                                    pIt.name = (String)pidCells["name"].Value;
                                    pIt.pid = (String)pidCells["pid"].Value;
                                    // Convert.ToBoolean turns a check box that was never touched
                                    // (null) into false.
                                    pIt.canPlot = Convert.ToBoolean(pidCells["canPlot"].Value);

                                    // make sure the sensor list is active
                                    sensorDataDgv.ReadOnly = false;

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This hands the key event and the row-deleting handler to Utils.deleteRows, since this
        /// grid disallows built-in row deletion.
        /// </summary>
        private void pidListDgv_KeyDown(object sender, KeyEventArgs e)
        {
            Utils.deleteRows(pidListDgv, e, pidListDgv_UserDeletingRow);
        }

        /// <summary>
        /// The group grid's current row is treated as the owner of the PID being deleted. A PID row
        /// without an object is deleted without a prompt. If the current group row has no object, a
        /// message is shown but the deletion is not cancelled.
        /// </summary>
        private void pidListDgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            XmlClass.pidgroup parentGroup = (XmlClass.pidgroup)pidGroupDgv.CurrentRow.Cells["pidGroupItem"].Value;
            if (parentGroup != null)
            {
                DataGridViewRow row = e.Row;
                DataGridViewCellCollection cells = row.Cells;
                pidgroup.pidlist pIt = (pidgroup.pidlist)cells["pidItem"].Value;
                if (pIt != null)
                {
                    // confirm deletion
                    if (MessageBox.Show("Do you want to delete [" + cells["pid"].Value.ToString() + "] '" +
                        cells["name"].Value.ToString() + "'?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        dirty = true;
                        parentGroup.pids.Remove(pIt);
                    }
                }
            }
            else
            {
                MessageBox.Show("No current PID Group selected.");
            }
        }

        ///
        /// Only allow valid hex values to go in the Addr Offset column
        /// 
        private void sensorDataDgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Visible)
            {
                int row = e.RowIndex;
                int col = e.ColumnIndex;

                // Column indexes follow the AddRange order: 2 is the address offset, 3 the byte
                // count, and 6 to 15 the scale, presentation and zone values. The name, unit,
                // start bit, end bit and color columns are not checked.
                if (col == 2)       // offset column
                {
                    DataGridViewTextBoxCell cell = dgv[col, row] as DataGridViewTextBoxCell;
                    if (cell != null)
                    {
                        String value = e.FormattedValue.ToString();
                        if (value.Length > 0)
                        {
                            try
                            {
                                Utils.hexParse(value);
                            }
                            catch
                            {
                                MessageBox.Show("'" + value + "' is invalid - cell must contain hex value in the form '0xNN'");
                                e.Cancel = true;
                            }
                        }
                    }
                }
                else if (col == 3 || (col >= 6 && col <= 15))     // byte count, scaling and zone columns
                {
                    String value = e.FormattedValue.ToString();
                    if (value.Length > 0)
                    {
                        try
                        {
                            // The byte count must be an unsigned 32-bit integer, so "2" passes and
                            // "2.5" fails. The other columns go through Utils.getDouble, and an
                            // exception from either call rejects the entry.
                            if (col == 3) Convert.ToUInt32(value); else Utils.getDouble(value);
                        }
                        catch
                        {
                            MessageBox.Show("'" + value + "' is invalid - cell must contain a numeric value");
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is also wired to CellEndEdit. A sensor row needs only a filled address offset to be
        /// turned into or written back to a sensordata, which is appended to the current PID's
        /// sensor list when new. Every other cell is copied as it stands.
        /// </summary>
        private void sensorDataDgv_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Visible)
            {
                if (pidListDgv.CurrentRow != null)
                {
                    pidgroup.pidlist pidItem = (pidgroup.pidlist)pidListDgv.CurrentRow.Cells["pidItem"].Value;

                    if (pidItem != null)
                    {
                        // make sure there is a sensor data list to add the sensordata too (even if empty)
                        List<pidgroup.pidlist.sensordata> sensors = pidItem.sensors;
                        // The PID's sensor list may be null, so an empty list is attached before
                        // any append.
                        if (sensors == null)
                        {
                            sensors = new List<pidgroup.pidlist.sensordata>();
                            pidItem.sensors = sensors;
                        }

                        int sensorIx = e.RowIndex;
                        DataGridViewRowCollection rows = dgv.Rows;
                        if (sensorIx < rows.Count)
                        {
                            DataGridViewRow sensRow = rows[sensorIx];
                            DataGridViewCellCollection sensCells = sensRow.Cells;

                            // verify that the key data in the row is filled in
                            if (sensCells["sensorOffset"].Value != null &&
                                sensCells["sensorOffset"].Value.ToString().Length > 0)
                            {
                                // find/create a sensor data item, in case it's a new line
                                pidgroup.pidlist.sensordata sn = (pidgroup.pidlist.sensordata)sensCells["sensorItem"].Value;
                                if (sn == null)
                                {
                                    sn = new pidgroup.pidlist.sensordata();
                                    sensors.Add(sn);
                                    sensCells["sensorItem"].Value = sn;
                                }

                                // update the new or existing sensor data item
                                sn.name = (String)sensCells["sensorName"].Value;
                                sn.unit = (String)sensCells["sensorUnits"].Value;
                                // The offset text is parsed back from its hex form with
                                // Utils.hexParse.
                                sn.offset = Utils.hexParse((String)sensCells["sensorOffset"].Value);
                                sn.count = Convert.ToUInt32(sensCells["sensorBytecount"].Value);
                                // Start and end bits are stored as the cell text, with no numeric
                                // check anywhere on this form.
                                sn.startbit = (String)sensCells["sensorStartBit"].Value;
                                sn.endbit = (String)sensCells["sensorEndBit"].Value;

                                sn.scaleoffset = Utils.getDouble(sensCells["sensorScaleoffset"].Value);
                                sn.scalefactor = Utils.getDouble(sensCells["sensorScalefactor"].Value);

                                sn.presentation_min = Utils.getDouble(sensCells["sensorPresentation_min"].Value);
                                sn.presentation_max = Utils.getDouble(sensCells["sensorPresentation_max"].Value);
                                sn.red_zone_min = Utils.getDouble(sensCells["sensorRed_zone_min"].Value);
                                sn.red_zone_max = Utils.getDouble(sensCells["sensorRed_zone_max"].Value);
                                sn.yellow_zone_min = Utils.getDouble(sensCells["sensorYellow_zone_min"].Value);
                                sn.yellow_zone_max = Utils.getDouble(sensCells["sensorYellow_zone_max"].Value);
                                sn.blue_zone_min = Utils.getDouble(sensCells["sensorBlue_zone_min"].Value);
                                sn.blue_zone_max = Utils.getDouble(sensCells["sensorBlue_zone_max"].Value);

                                // A color cell with no value stores noColor, so the sensor keeps
                                // the padded no-color text rather than null.
                                if (sensCells["sensorPlotColor"].Value != null)
                                {
                                    sn.plotColor = sensCells["sensorPlotColor"].Value.ToString();
                                }
                                else
                                {
                                    sn.plotColor = noColor;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This hands the key event and the row-deleting handler to Utils.deleteRows, since this
        /// grid disallows built-in row deletion.
        /// </summary>
        private void sensorDataDgv_KeyDown(object sender, KeyEventArgs e)
        {
            Utils.deleteRows(sensorDataDgv, e, sensorDataDgv_UserDeletingRow);
        }

        /// <summary>
        /// The PID grid's current row is treated as the owner, and a Yes answer removes the sensor
        /// object from that PID's list. A sensor row without an object is deleted without a prompt.
        /// A missing PID object only shows a message and does not cancel the deletion.
        /// </summary>
        private void sensorDataDgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            pidgroup.pidlist parentItem = (pidgroup.pidlist)pidListDgv.CurrentRow.Cells["pidItem"].Value;
            if (parentItem != null)
            {
                DataGridViewRow curRow = e.Row;
                DataGridViewCellCollection curRowCells = curRow.Cells;
                pidgroup.pidlist.sensordata snItem = (pidgroup.pidlist.sensordata)curRowCells["sensorItem"].Value;

                if (snItem != null)
                {
                    DataGridViewRow cRow = e.Row;
                    DataGridViewCellCollection cCells = cRow.Cells;

                    // confirm deletion
                    if (MessageBox.Show("Do you want to delete '" +
                        cCells["sensorName"].Value + "'?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        parentItem.sensors.Remove(snItem);
                        dirty = true;
                    }
                }
            }
            else
            {
                MessageBox.Show("No current PID selected.");
            }
        }

        /// <summary>
        /// Starting an edit in any of the three grids counts as a change, even if the value ends up
        /// the same.
        /// </summary>
        private void pidGroupDgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dirty = true;
        }

        private void pidListDgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dirty = true;
        }

        private void sensorDataDgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dirty = true;
        }

        /// <summary>
        /// This writes the groups through pidGroupFileAccess and clears the dirty flag, so closing
        /// the form no longer prompts.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            pidGroupFileAccess.save();
            dirty = false;
        }

        /// <summary>
        /// With unsaved changes, Yes saves and then closes, No closes without saving, and Cancel
        /// keeps the form open by cancelling the close.
        /// </summary>
        private void SensorManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (dirty)
            {
                // confirm
                DialogResult result = MessageBox.Show("Do you want to save updated data?", "Confirm", MessageBoxButtons.YesNoCancel);
                switch (result)
                {
                    case DialogResult.Yes:
                        {
                            pidGroupFileAccess.save();
                            dirty = false;
                        }
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        {
                            e.Cancel = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Close raises FormClosing, so the unsaved-changes prompt also applies to this button.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// This releases the designer components, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds the controls, columns and event wiring. Each grid's CellEndEdit is routed to
        /// its RowValidated handler as well, and each grid's hidden Item column is its last column.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SensorManager));
            this.sensorDataDgv = new DataGridView();
            this.sensorName = new DataGridViewTextBoxColumn();
            this.sensorUnits = new DataGridViewComboBoxColumn();
            this.sensorOffset = new DataGridViewTextBoxColumn();
            this.sensorBytecount = new DataGridViewTextBoxColumn();
            this.sensorStartBit = new DataGridViewTextBoxColumn();
            this.sensorEndBit = new DataGridViewTextBoxColumn();
            this.sensorScaleoffset = new DataGridViewTextBoxColumn();
            this.sensorScalefactor = new DataGridViewTextBoxColumn();
            this.sensorPresentation_min = new DataGridViewTextBoxColumn();
            this.sensorPresentation_max = new DataGridViewTextBoxColumn();
            this.sensorRed_zone_min = new DataGridViewTextBoxColumn();
            this.sensorRed_zone_max = new DataGridViewTextBoxColumn();
            this.sensorYellow_zone_min = new DataGridViewTextBoxColumn();
            this.sensorYellow_zone_max = new DataGridViewTextBoxColumn();
            this.sensorBlue_zone_min = new DataGridViewTextBoxColumn();
            this.sensorBlue_zone_max = new DataGridViewTextBoxColumn();
            this.sensorPlotColor = new DataGridViewComboBoxColumn();
            this.sensorItem = new DataGridViewTextBoxColumn();
            this.pidListDgv = new DataGridView();
            this.pid = new DataGridViewTextBoxColumn();
            this.name = new DataGridViewTextBoxColumn();
            this.canPlot = new DataGridViewCheckBoxColumn();
            this.pidItem = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.label2 = new Label();
            this.saveButton = new Button();
            this.pidGroupDgv = new DataGridView();
            this.groupId = new DataGridViewTextBoxColumn();
            this.groupName = new DataGridViewTextBoxColumn();
            this.pidGroupItem = new DataGridViewTextBoxColumn();
            this.label3 = new Label();
            this.closeButton = new Button();
            ((ISupportInitialize)(this.sensorDataDgv)).BeginInit();
            ((ISupportInitialize)(this.pidListDgv)).BeginInit();
            ((ISupportInitialize)(this.pidGroupDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // sensorDataDgv
            // 
            this.sensorDataDgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.sensorDataDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sensorDataDgv.Columns.AddRange(new DataGridViewColumn[] {
                this.sensorName,
                this.sensorUnits,
                this.sensorOffset,
                this.sensorBytecount,
                this.sensorStartBit,
                this.sensorEndBit,
                this.sensorScaleoffset,
                this.sensorScalefactor,
                this.sensorPresentation_min,
                this.sensorPresentation_max,
                this.sensorRed_zone_min,
                this.sensorRed_zone_max,
                this.sensorYellow_zone_min,
                this.sensorYellow_zone_max,
                this.sensorBlue_zone_min,
                this.sensorBlue_zone_max,
                this.sensorPlotColor,
                this.sensorItem});
            this.sensorDataDgv.Location = new Point(15, 270);
            this.sensorDataDgv.Name = "sensorDataDgv";
            this.sensorDataDgv.Size = new Size(908, 141);
            this.sensorDataDgv.TabIndex = 3;
            this.sensorDataDgv.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.sensorDataDgv_UserDeletingRow);
            this.sensorDataDgv.AllowUserToDeleteRows = false;  // Mono raises no UserDeletingRow: Utils.deleteRows asks it
            this.sensorDataDgv.KeyDown += new KeyEventHandler(this.sensorDataDgv_KeyDown);
            this.sensorDataDgv.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.sensorDataDgv_CellBeginEdit);
            this.sensorDataDgv.CellValidating += new DataGridViewCellValidatingEventHandler(this.sensorDataDgv_CellValidating);
            this.sensorDataDgv.RowValidated += new DataGridViewCellEventHandler(this.sensorDataDgv_RowValidated);
            this.sensorDataDgv.CellEndEdit += new DataGridViewCellEventHandler(this.sensorDataDgv_RowValidated);  // Mono never raises RowValidated
            // 
            // sensorName
            // 
            this.sensorName.HeaderText = "Name";
            this.sensorName.Name = "sensorName";
            this.sensorName.Width = 140;
            // 
            // sensorUnits
            // 
            this.sensorUnits.HeaderText = "Unit";
            this.sensorUnits.Name = "sensorUnits";
            this.sensorUnits.Resizable = DataGridViewTriState.True;
            this.sensorUnits.SortMode = DataGridViewColumnSortMode.Automatic;
            this.sensorUnits.Width = 60;
            // 
            // sensorOffset
            // 
            this.sensorOffset.HeaderText = "Address Offset [Hex]";
            this.sensorOffset.Name = "sensorOffset";
            this.sensorOffset.Width = 50;
            // 
            // sensorBytecount
            // 
            this.sensorBytecount.HeaderText = "Byte Count";
            this.sensorBytecount.Name = "sensorBytecount";
            this.sensorBytecount.Width = 40;
            // 
            // sensorStartBit
            // 
            this.sensorStartBit.HeaderText = "Start Bit";
            this.sensorStartBit.Name = "sensorStartBit";
            this.sensorStartBit.Width = 30;
            // 
            // sensorEndBit
            // 
            this.sensorEndBit.HeaderText = "End Bit";
            this.sensorEndBit.Name = "sensorEndBit";
            this.sensorEndBit.Width = 30;
            // 
            // sensorScaleoffset
            // 
            this.sensorScaleoffset.HeaderText = "Scale Offset";
            this.sensorScaleoffset.Name = "sensorScaleoffset";
            this.sensorScaleoffset.Width = 40;
            // 
            // sensorScalefactor
            // 
            this.sensorScalefactor.HeaderText = "Scale Factor";
            this.sensorScalefactor.Name = "sensorScalefactor";
            this.sensorScalefactor.Width = 40;
            // 
            // sensorPresentation_min
            // 
            this.sensorPresentation_min.HeaderText = "Pres. Min";
            this.sensorPresentation_min.Name = "sensorPresentation_min";
            this.sensorPresentation_min.Width = 40;
            // 
            // sensorPresentation_max
            // 
            this.sensorPresentation_max.HeaderText = "Pres. Max";
            this.sensorPresentation_max.Name = "sensorPresentation_max";
            this.sensorPresentation_max.Width = 40;
            // 
            // sensorRed_zone_min
            // 
            this.sensorRed_zone_min.HeaderText = "Red Zone Min";
            this.sensorRed_zone_min.Name = "sensorRed_zone_min";
            this.sensorRed_zone_min.Width = 40;
            // 
            // sensorRed_zone_max
            // 
            this.sensorRed_zone_max.HeaderText = "Red Zone Max";
            this.sensorRed_zone_max.Name = "sensorRed_zone_max";
            this.sensorRed_zone_max.Width = 40;
            // 
            // sensorYellow_zone_min
            // 
            this.sensorYellow_zone_min.HeaderText = "Yellow Zone Min";
            this.sensorYellow_zone_min.Name = "sensorYellow_zone_min";
            this.sensorYellow_zone_min.Width = 40;
            // 
            // sensorYellow_zone_max
            // 
            this.sensorYellow_zone_max.HeaderText = "Yellow Zone Max";
            this.sensorYellow_zone_max.Name = "sensorYellow_zone_max";
            this.sensorYellow_zone_max.Width = 40;
            // 
            // sensorBlue_zone_min
            // 
            this.sensorBlue_zone_min.HeaderText = "Blue Zone Min";
            this.sensorBlue_zone_min.Name = "sensorBlue_zone_min";
            this.sensorBlue_zone_min.Width = 40;
            // 
            // sensorBlue_zone_max
            // 
            this.sensorBlue_zone_max.HeaderText = "Blue Zone Max";
            this.sensorBlue_zone_max.Name = "sensorBlue_zone_max";
            this.sensorBlue_zone_max.Width = 40;
            // 
            // sensorPlotColor
            // 
            this.sensorPlotColor.HeaderText = "Plot Color";
            this.sensorPlotColor.Name = "sensorPlotColor";
            this.sensorPlotColor.Width = 98;
            // 
            // sensorItem
            // 
            this.sensorItem.HeaderText = "Item";
            this.sensorItem.Name = "sensorItem";
            this.sensorItem.Visible = false;
            // 
            // pidListDgv
            // 
            this.pidListDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.pidListDgv.Columns.AddRange(new DataGridViewColumn[] {
                this.pid,
                this.name,
                this.canPlot,
                this.pidItem});
            this.pidListDgv.Location = new Point(377, 17);
            this.pidListDgv.Name = "pidListDgv";
            this.pidListDgv.Size = new Size(410, 234);
            this.pidListDgv.TabIndex = 2;
            this.pidListDgv.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.pidListDgv_UserDeletingRow);
            this.pidListDgv.AllowUserToDeleteRows = false;  // Mono raises no UserDeletingRow: Utils.deleteRows asks it
            this.pidListDgv.KeyDown += new KeyEventHandler(this.pidListDgv_KeyDown);
            this.pidListDgv.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.pidListDgv_CellBeginEdit);
            this.pidListDgv.RowEnter += new DataGridViewCellEventHandler(this.pidListDgv_RowEnter);
            this.pidListDgv.CellValidating += new DataGridViewCellValidatingEventHandler(this.pidListDgv_CellValidating);
            this.pidListDgv.RowValidated += new DataGridViewCellEventHandler(this.pidListDgv_RowValidated);
            this.pidListDgv.CellEndEdit += new DataGridViewCellEventHandler(this.pidListDgv_RowValidated);  // Mono never raises RowValidated
            // 
            // pid
            // 
            this.pid.HeaderText = "Item ID [Hex]";
            this.pid.Name = "pid";
            this.pid.Width = 60;
            // 
            // name
            // 
            this.name.HeaderText = "Name";
            this.name.Name = "name";
            this.name.Width = 250;
            // 
            // canPlot
            // 
            this.canPlot.HeaderText = "Can Plot";
            this.canPlot.Name = "canPlot";
            this.canPlot.Width = 40;
            // 
            // pidItem
            // 
            this.pidItem.HeaderText = "Item";
            this.pidItem.Name = "pidItem";
            this.pidItem.Visible = false;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(374, 1);
            this.label1.Name = "label1";
            this.label1.Size = new Size(160, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Item ID (PID, TID, Address  etc.)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 254);
            this.label2.Name = "label2";
            this.label2.Size = new Size(30, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Data";
            // 
            // saveButton
            // 
            this.saveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.saveButton.Location = new Point(793, 17);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(127, 23);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // pidGroupDgv
            // 
            this.pidGroupDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.pidGroupDgv.Columns.AddRange(new DataGridViewColumn[] {
                this.groupId,
                this.groupName,
                this.pidGroupItem});
            this.pidGroupDgv.Location = new Point(15, 17);
            this.pidGroupDgv.Name = "pidGroupDgv";
            this.pidGroupDgv.Size = new Size(350, 234);
            this.pidGroupDgv.TabIndex = 1;
            this.pidGroupDgv.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.pidGroupDgv_UserDeletingRow);
            this.pidGroupDgv.AllowUserToDeleteRows = false;  // Mono raises no UserDeletingRow: Utils.deleteRows asks it
            this.pidGroupDgv.KeyDown += new KeyEventHandler(this.pidGroupDgv_KeyDown);
            this.pidGroupDgv.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.pidGroupDgv_CellBeginEdit);
            this.pidGroupDgv.RowEnter += new DataGridViewCellEventHandler(this.pidGroupDgv_RowEnter);
            this.pidGroupDgv.CellValidating += new DataGridViewCellValidatingEventHandler(this.pidGroupDgv_CellValidating);
            this.pidGroupDgv.RowValidated += new DataGridViewCellEventHandler(this.pidGroupDgv_RowValidated);
            this.pidGroupDgv.CellEndEdit += new DataGridViewCellEventHandler(this.pidGroupDgv_RowValidated);  // Mono never raises RowValidated
            // 
            // groupId
            // 
            this.groupId.HeaderText = "Group ID";
            this.groupId.Name = "groupId";
            this.groupId.Width = 40;
            // 
            // groupName
            // 
            this.groupName.HeaderText = "Name";
            this.groupName.Name = "groupName";
            this.groupName.Width = 250;
            // 
            // pidGroupItem
            // 
            this.pidGroupItem.HeaderText = "Item";
            this.pidGroupItem.Name = "pidGroupItem";
            this.pidGroupItem.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 1);
            this.label3.Name = "label3";
            this.label3.Size = new Size(57, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "PID Group";
            // 
            // closeButton
            // 
            this.closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.closeButton.Location = new Point(793, 46);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(127, 23);
            this.closeButton.TabIndex = 37;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // SensorManager
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(932, 423);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pidGroupDgv);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sensorDataDgv);
            this.Controls.Add(this.pidListDgv);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(940, 450);
            this.Name = "SensorManager";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SensorManager";
            this.FormClosing += new FormClosingEventHandler(this.SensorManager_FormClosing);
            ((ISupportInitialize)(this.sensorDataDgv)).EndInit();
            ((ISupportInitialize)(this.pidListDgv)).EndInit();
            ((ISupportInitialize)(this.pidGroupDgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
