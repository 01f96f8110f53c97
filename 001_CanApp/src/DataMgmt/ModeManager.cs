/*
 * Edits the list of modes in a grid and saves it back to modes.xml. The constructor loads modes
 * and PID groups through their file-access objects. refreshData then fills the PID group choices
 * and adds one row per mode, keeping each mode object in a hidden column. CellValidating checks
 * IDs, and modesDgv_RowValidated copies finished rows back into their mode objects. Deletions pass
 * through modesDgv_UserDeletingRow. The dirty flag decides whether closing asks to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CanApp.DataMgmt;

namespace CanApp.DataMgmt
{
    public partial class ModeManager : Form
    {
        private CanMain parent;
        private ModeFileAccess modeFileAccess;
        private PidGroupFileAccess pidGroupFileAccess;
        /// <summary>
        /// Rows hold references to these mode objects. New rows add to this list, and deleted rows
        /// are removed from it.
        /// </summary>
        private List<XmlClass.modeitem> modegroups;
        /// <summary>
        /// PID groups are only read here, to fill the combo column. Nothing in this form saves
        /// them.
        /// </summary>
        private List<XmlClass.pidgroup> pidgrouplist;
        /// <summary>
        /// Set when an edit starts or a row is deleted, and cleared on save. FormClosing checks it.
        /// </summary>
        private bool dirty = false;

        public ModeManager(CanMain parent)
        {
            this.parent = parent;
            InitializeComponent();

            modeFileAccess = new ModeFileAccess(this.parent, "modes.xml");
            modeFileAccess.load();
            modegroups = modeFileAccess.modegroups;

            pidGroupFileAccess = new PidGroupFileAccess(this.parent, "pidgroups.xml");
            pidGroupFileAccess.load();
            pidgrouplist = pidGroupFileAccess.pidgrouplist;

            refreshData();
        }

        private void refreshData()
        {
            // Combo items are rebuilt before rows are filled, so each PID group string assigned
            // below matches an item of the column.
            modePidGroup.Items.Clear();
            foreach (XmlClass.pidgroup pidGrp in pidgrouplist)
            {
                modePidGroup.Items.Add(formatPidGrpStr(pidGrp));
            }

            DataGridViewRowCollection rows = modesDgv.Rows;
            rows.Clear();

            foreach (XmlClass.modeitem mode in modegroups)
            {
                int rowindex = rows.Add(1);
                DataGridViewRow row = rows[rowindex];
                DataGridViewCellCollection cells = row.Cells;
                // The hidden modeItem cell links the row to its mode object. RowValidated updates
                // that object in place, and UserDeletingRow removes it.
                cells["modeItem"].Value = mode;
                cells["modeId"].Value = mode.mode;
                // IDs of loaded modes cannot be edited; only new rows take an ID.
                cells["modeId"].ReadOnly = true;
                cells["modeName"].Value = mode.name;
                cells["modeSecured"].Value = mode.secured;
                // A secured mode's checkbox is locked so it cannot be unsecured here, while an
                // unsecured one can still be checked.
                cells["modeSecured"].ReadOnly = mode.secured;
                foreach (XmlClass.pidgroup pidGrp in pidgrouplist)
                {
                    // A group id that does not parse stays -1, so it matches only a mode whose
                    // pidgroupid is -1. A mode with no matching group leaves the cell empty.
                    int pidGrpId = -1;
                    try
                    {
                        pidGrpId = Convert.ToInt32(pidGrp.id);
                    }
                    catch (Exception ex) { }

                    if (pidGrpId == mode.pidgroupid)
                    {
                        cells["modePidGroup"].Value = formatPidGrpStr(pidGrp);
                    }
                }
            }
        }

        /// <summary>
        /// Produces "id name": id "3" and name "Engine" give "3 Engine". RowValidated reads the id
        /// back as the text before the first space.
        /// </summary>
        private static string formatPidGrpStr(XmlClass.pidgroup pidGrp)
        {
            return pidGrp.id + " " + pidGrp.name;
        }

        private void modesDgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Visible)
            {
                int rowindex = e.RowIndex;
                int colindex = e.ColumnIndex;

                DataGridViewTextBoxCell cell = dgv[colindex, rowindex] as DataGridViewTextBoxCell;
                if (cell != null)
                {
                    // Only the ID column is checked. An empty value passes, and text that
                    // Utils.hexParse rejects cancels the edit so the cell stays open.
                    if (colindex == 0) // Id
                    {
                        string strVal = e.FormattedValue.ToString();
                        if (strVal.Length > 0)
                        {
                            try
                            {
                                Utils.hexParse(strVal);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("'" + strVal + "' is invalid - cell must contain a hex value");
                                e.Cancel = true;
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on both RowValidated and CellEndEdit, so the same row may be copied several times.
        /// Each run overwrites every field from the cells.
        /// </summary>
        private void modesDgv_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Visible)
            {
                int rowindex = e.RowIndex;
                DataGridViewRowCollection rows = dgv.Rows;
                if (rowindex < rows.Count)
                {
                    DataGridViewRow row = rows[rowindex];
                    DataGridViewCellCollection cells = row.Cells;
                    // A row is copied only once both ID and name are filled; until then a new row
                    // has no mode object.
                    if (cells["modeId"].Value != null
                        && cells["modeName"].Value != null
                        && cells["modeId"].Value.ToString().Length > 0
                        && cells["modeName"].Value.ToString().Length > 0)
                    {
                        XmlClass.modeitem mode = (XmlClass.modeitem)cells["modeItem"].Value;
                        // The first complete pass over a new row creates its mode, adds it to
                        // modegroups and stores it in the hidden cell, so later passes update that
                        // same object.
                        if (mode == null)
                        {
                            mode = new XmlClass.modeitem();
                            modegroups.Add(mode);
                            cells["modeItem"].Value = mode;
                        }
                        // Stored as "0x" plus at least two uppercase hex digits: a parsed value of
                        // 26 becomes "0x1A", and 5 becomes "0x05".
                        mode.mode = "0x" + Utils.hexParse(cells["modeId"].Value.ToString()).ToString("x2").ToUpper();
                        mode.name = cells["modeName"].Value.ToString();
                        if (cells["modeSecured"].Value != null && cells["modeSecured"].Value.ToString().Length > 0)
                        {
                            mode.secured = (bool)cells["modeSecured"].Value;
                        }
                        else
                        {
                            mode.secured = false;
                        }
                        // Takes the id before the first space, so "3 Engine" gives 3. With no
                        // space the whole text is converted, and an empty choice stores 0.
                        if (cells["modePidGroup"].Value != null && cells["modePidGroup"].Value.ToString().Length > 0)
                        {
                            string pidgrp = cells["modePidGroup"].Value.ToString();
                            int ix = pidgrp.IndexOf(' ');
                            if (ix > 0)
                            {
                                pidgrp = pidgrp.Substring(0, ix);
                            }
                            mode.pidgroupid = Convert.ToInt32(pidgrp);
                        }
                        else
                        {
                            mode.pidgroupid = 0;
                        }
                    }
                }
            }
        }

        private void modesDgv_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses go through Utils.deleteRows with this form's delete handler, so the
            // secured and confirmation checks below apply to them too.
            Utils.deleteRows(modesDgv, e, modesDgv_UserDeletingRow);
        }

        private void modesDgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridViewRow row = e.Row;
            DataGridViewCellCollection cells = row.Cells;
            XmlClass.modeitem mode = (XmlClass.modeitem)cells["modeItem"].Value;

            // A row without a mode object was never completed, so it goes without a prompt and
            // modegroups is left unchanged.
            if (mode != null)
            {
                if (Convert.ToBoolean(cells["modeSecured"].Value))
                {
                    MessageBox.Show("You are not permitted to delete a secured record.",
                        "Access Denied",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    e.Cancel = true;
                }
                else
                {
                    string m = cells["modeId"].Value.ToString();
                    // No is the default button. Only Yes removes the mode from modegroups and
                    // marks the data dirty.
                    if (MessageBox.Show("Do you want to delete '" + m + "'?",
                        "Confirm",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        dirty = true;
                        modegroups.Remove(mode);
                    }
                }
            }
        }

        private void modesDgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Any edit start marks the form dirty, even if the value ends up unchanged.
            dirty = true;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            modeFileAccess.save();
            dirty = false;
        }

        private void ModeManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (dirty)
            {
                DialogResult res = MessageBox.Show("Do you want to save updated data?", "Confirm", MessageBoxButtons.YesNoCancel);

                // Yes saves and lets the form close, No closes without saving, and Cancel keeps
                // the form open.
                switch (res)
                {
                    case DialogResult.Yes:
                        modeFileAccess.save();
                        dirty = false;
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
