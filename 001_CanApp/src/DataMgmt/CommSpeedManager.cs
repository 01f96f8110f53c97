/*
 * Edits the communication speed list loaded through CommspeedFileAccess in a grid whose hidden
 * first column holds each row's commspeed object. Edits reach that object after each finished cell
 * edit or row validation, new complete rows create and append a new object, and confirmed
 * deletions remove it from the list. A dirty flag, set on any edit start or deletion, drives the
 * save prompt when the form closes; Save writes the whole list and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CanApp.DataMgmt
{
    public class CommSpeedManager : Form
    {
        private System.Windows.Forms.DataGridView comspeedsDgv;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn speedItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn speedName;
        private System.Windows.Forms.DataGridViewTextBoxColumn speedValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn commspeedDefaultval;
        private System.ComponentModel.IContainer components = null;

        private CanMain parent;
        private CommspeedFileAccess commspeedFileAccess;

        /// <summary>
        /// True once any cell edit starts or a row is deleted, even if no value ends up changing;
        /// cleared only after a save.
        /// </summary>
        private Boolean dirty = false;

        public CommSpeedManager(CanMain parent, String filename)
        {
            this.parent = parent;
            // The grid must exist before refreshData fills it, and load must run before
            // refreshData so the rows reflect the file.
            InitializeComponent();
            commspeedFileAccess = new CommspeedFileAccess(this.parent, filename);
            commspeedFileAccess.load();
            refreshData();
        }

        private void refreshData()
        {
            DataGridViewRowCollection rows = this.comspeedsDgv.Rows;
            // Clears the rows before rebuilding, so calling this again gives one row per list
            // entry with no duplicates.
            rows.Clear();
            foreach (XmlClass.commspeed commspeed in this.commspeedFileAccess.commspeeds)
            {
                Int32 idx = rows.Add(1);
                DataGridViewRow row = rows[idx];
                DataGridViewCellCollection cells = row.Cells;
                // Keeps the object itself in the hidden column so later edits update it in place.
                cells["speedItem"].Value = commspeed;
                cells["speedName"].Value = commspeed.name;
                cells["speedValue"].Value = commspeed.bps.ToString();
                cells["commspeedDefaultval"].Value = commspeed.defaultval;
            }
        }

        private void comspeedsDgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // Returns early while the grid is hidden, so no check runs then.
            if (!dgv.Visible)
            {
                return;
            }
            Int32 rowIdx = e.RowIndex;
            Int32 colIdx = e.ColumnIndex;
            DataGridViewTextBoxCell cell = dgv[colIdx, rowIdx] as DataGridViewTextBoxCell;

            if (cell != null)
            {
                // Index 2 is the Speed column, counting the hidden speedItem column as 0.
                if (colIdx == 2)
                {
                    String speed = e.FormattedValue.ToString();
                    // An empty cell passes here; the row is simply not committed until both name
                    // and speed are filled.
                    if (speed.Length > 0)
                    {
                        try
                        {
                            // Used only for its exception: '9600' passes, while '96k', '-1' or a
                            // value above 4294967295 throws and cancels the edit, so focus stays
                            // in the cell.
                            Convert.ToUInt32(speed);
                        }
                        catch
                        {
                            MessageBox.Show("'" + speed + "' is invalid - cell must contain a numeric value");
                            e.Cancel = true;
                        }
                    }
                } 
            }
        }

        /// <summary>
        /// Also wired to CellEndEdit, so it runs after every finished cell edit as well as on row
        /// validation; it copies the row into its commspeed object only when name and speed are
        /// both non-blank.
        /// </summary>
        private void comspeedsDgv_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (!dgv.Visible)
            {
                return;
            }

            Int32 rowIdx = e.RowIndex;
            DataGridViewRowCollection rows = dgv.Rows;
            // Guards against an index past the last row.
            if (rowIdx >= rows.Count)
            {
                return;
            }
            DataGridViewRow row = rows[rowIdx];
            DataGridViewCellCollection cells = row.Cells;
            if ((cells["speedName"].Value != null) && (cells["speedValue"].Value != null)
                && (0 < cells["speedName"].Value.ToString().Trim().Length)
                && (0 < cells["speedValue"].Value.ToString().Trim().Length))
            {
                XmlClass.commspeed commspeed = (XmlClass.commspeed)cells["speedItem"].Value;
                // A null item marks a row typed in by the user; creating the object here and
                // storing it back means the next edit of the row updates it rather than adding
                // another.
                if (commspeed == null)
                {
                    commspeed = new XmlClass.commspeed();
                    commspeedFileAccess.commspeeds.Add(commspeed);
                    cells["speedItem"].Value = commspeed;
                }
                commspeed.name = cells["speedName"].Value.ToString().Trim();
                commspeed.bps = Convert.ToUInt32(cells["speedValue"].Value.ToString());
                // An untouched check box cell has a null value and counts as false; nothing here
                // stops several rows being marked default.
                commspeed.defaultval = cells["commspeedDefaultval"].Value != null ? (bool)cells["commspeedDefaultval"].Value : false;
            }
            else
            {
                // ignore changes until complete row is filled in
            }
        }

        private void comspeedsDgv_KeyDown(object sender, KeyEventArgs e)
        {
            Utils.deleteRows(comspeedsDgv, e, comspeedsDgv_UserDeletingRow);
        }

        private void comspeedsDgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridViewRow row = e.Row;
            DataGridViewCellCollection cells = row.Cells;
            // Rows that were never completed have no object, so they are removed from the grid
            // without a prompt and the list is left unchanged.
            XmlClass.commspeed commspeed = (XmlClass.commspeed)cells["speedItem"].Value;
            if (commspeed != null)
            {
                String commspeedName = cells["speedName"].Value.ToString();
                // Button2 makes No the default, so pressing Enter keeps the row.
                if (DialogResult.No == MessageBox.Show("Do you want to delete '" + commspeedName + "'?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                {
                    e.Cancel = true;
                    return;
                }
                dirty = true;
                commspeedFileAccess.commspeeds.Remove(commspeed);
            }
        }

        private void comspeedsDgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dirty = true;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            commspeedFileAccess.save();
            dirty = false;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CommSpeedManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (dirty)
            {
                DialogResult nResult1 = MessageBox.Show("Do you want to save updated data?", "Confirm",
                    MessageBoxButtons.YesNoCancel);
                // Yes saves before closing, No closes without writing the file, and Cancel keeps
                // the form open.
                switch (nResult1)
                {
                    case DialogResult.Yes:
                        commspeedFileAccess.save();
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

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommSpeedManager));
            this.comspeedsDgv = new System.Windows.Forms.DataGridView();
            this.speedItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.speedName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.speedValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commspeedDefaultval = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.closeButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.comspeedsDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // comspeedsDgv
            // 
            this.comspeedsDgv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.comspeedsDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.comspeedsDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.speedItem,
            this.speedName,
            this.speedValue,
            this.commspeedDefaultval});
            this.comspeedsDgv.Location = new System.Drawing.Point(12, 12);
            this.comspeedsDgv.Name = "comspeedsDgv";
            this.comspeedsDgv.Size = new System.Drawing.Size(460, 327);
            this.comspeedsDgv.TabIndex = 4;
            this.comspeedsDgv.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.comspeedsDgv_UserDeletingRow);
            this.comspeedsDgv.AllowUserToDeleteRows = false;  // Mono raises no UserDeletingRow: Utils.deleteRows asks it
            this.comspeedsDgv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comspeedsDgv_KeyDown);
            this.comspeedsDgv.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.comspeedsDgv_CellBeginEdit);
            this.comspeedsDgv.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.comspeedsDgv_CellValidating);
            this.comspeedsDgv.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.comspeedsDgv_RowValidated);
            this.comspeedsDgv.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.comspeedsDgv_RowValidated);  // Mono never raises RowValidated
            // 
            // speedItem
            // 
            this.speedItem.HeaderText = "SpeedItem";
            this.speedItem.Name = "speedItem";
            this.speedItem.Visible = false;
            // 
            // speedName
            // 
            this.speedName.HeaderText = "Name";
            this.speedName.Name = "speedName";
            this.speedName.Width = 250;
            // 
            // speedValue
            // 
            this.speedValue.HeaderText = "Speed";
            this.speedValue.Name = "speedValue";
            // 
            // commspeedDefaultval
            // 
            this.commspeedDefaultval.HeaderText = "Default (only check one)";
            this.commspeedDefaultval.Name = "commspeedDefaultval";
            this.commspeedDefaultval.Width = 50;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(480, 41);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(127, 23);
            this.closeButton.TabIndex = 43;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(480, 12);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(127, 23);
            this.saveButton.TabIndex = 42;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // CommSpeedManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(619, 351);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.comspeedsDgv);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CommSpeedManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CommSpeedManager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CommSpeedManager_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.comspeedsDgv)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
