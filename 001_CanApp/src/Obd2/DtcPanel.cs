/*
 * Drives the DTC tab: each button clears the grid and sends a request through the parent Obd2Form,
 * and the response payload, later passed to displayDtcs, is split into 2-byte DTCs. Each DTC is
 * looked up in the composite OBD code table and added both as a grid row and as a log line. The
 * response layout depends on the protocol from getProtocol: protocols 5 and 6 carry a DTC count
 * after the SID, the others fixed slots padded with 00 00. Clearing asks for confirmation first.
 */
using System;
using System.Windows.Forms;

namespace CanApp.Obd2
{
    /// <summary>
    /// The DTC Handling tab: stored (03), pending (07) and permanent (0A) DTCs, and clearing them (04).
    /// </summary>
    public class DtcPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Obd2Form parent;

        public DtcPanel(Obd2Form parent)
        {
            this.parent = parent;
            InitializeComponent();
        }

        // The whole response payload, SID first: 43, 47 or 4A.
        public void displayDtcs(byte[] payload)
        {
            // Any SID other than 0x47 or 0x4A, 0x43 included, is labeled Stored.
            string kind = payload[0] == 0x47 ? "Pending" : (payload[0] == 0x4A ? "Permanent" : "Stored");
            int protocol = parent.parent.getProtocol();
            int n = 1;
            int end = payload.Length;
            if (protocol == 5 || protocol == 6)
            {
                // ISO 15765-4: SID, number of DTCs, 2 bytes per DTC.
                n = 2;
                // The count byte caps end: for 43 02 01 33 02 44 00 the count 2 gives 2 + 4 = 6,
                // so the trailing 00 is never read, and a payload of only the SID gives end 1, so
                // the loop below never runs.
                end = payload.Length > 1 ? Math.Min(payload.Length, 2 + 2 * payload[1]) : 1;
            }
            // Other protocols: SID, 3 DTCs of 2 bytes, 00 00 as padding; an odd last byte (checksum) is ignored.
            int count = 0;
            // The loop ends only if getDtc advances n past the bytes it reads.
            while (n + 1 < end)
            {
                // A 00 00 pair is padding, skipped without counting, so a response holding only
                // padding ends with the No DTCs row.
                if (payload[n] == 0 && payload[n + 1] == 0)
                {
                    n += 2;
                    continue;
                }
                string dtc = Obd2Form.getDtc(payload, ref n);
                string description = null;
                // Checking the key before indexing avoids an exception on codes missing from the
                // table.
                if (parent.parent.compositeObd.obdcodes.ContainsKey(dtc))
                {
                    description = parent.parent.compositeObd.obdcodes[dtc];
                }
                // Covers both a code missing from the table and one mapped to null.
                if (description == null)
                {
                    description = " * Unknown * ";
                }
                addDtcRow(kind, dtc, description);
                count++;
            }
            // One placeholder row makes the grid show a result even when no DTC was found.
            if (count == 0)
            {
                addDtcRow(kind, "", "No DTCs");
            }
        }

        private void addDtcRow(string kind, string dtc, string description)
        {
            dtcDGV.Rows.Add(kind, dtc, description);
            // For example "Stored DTC: P0133: text"; the placeholder row logs "Stored DTC: No
            // DTCs".
            parent.parent.appendText(kind + " DTC: " + (dtc.Length > 0 ? dtc + ": " : "") + description + "\r\n");
        }

        private void requestDtcs(byte[] request)
        {
            // Cleared before sending, so the grid holds only the results of the latest request.
            dtcDGV.Rows.Clear();
            parent.sendMsg(new TxMsg(request));
        }

        private void storedDtcsBT_Click(object sender, EventArgs e)
        {
            requestDtcs(TxMsg.GET_DTCS);
        }

        private void pendingDtcsBT_Click(object sender, EventArgs e)
        {
            requestDtcs(new byte[] { 0x07 });
        }

        private void permanentDtcsBT_Click(object sender, EventArgs e)
        {
            requestDtcs(new byte[] { 0x0A });
        }

        private void clearDtcsBT_Click(object sender, EventArgs e)
        {
            // Sending happens only on OK, since clearing removes the DTCs and the stored
            // diagnostic values.
            if (MessageBox.Show("Do you want to clear all DTCs and the stored diagnostic values?", "Confirm", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                parent.parent.appendText("Clearing DTCs.\r\n");
                requestDtcs(TxMsg.CLEAR_DTCS);
            }
        }

        #region WinForms Methods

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
            this.dtcDGV = new System.Windows.Forms.DataGridView();
            this.kindCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtcCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.storedDtcsBT = new System.Windows.Forms.Button();
            this.pendingDtcsBT = new System.Windows.Forms.Button();
            this.permanentDtcsBT = new System.Windows.Forms.Button();
            this.clearDtcsBT = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dtcDGV)).BeginInit();
            this.SuspendLayout();
            // 
            // dtcDGV
            // 
            this.dtcDGV.AllowUserToAddRows = false;
            this.dtcDGV.AllowUserToDeleteRows = false;
            this.dtcDGV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtcDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtcDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.kindCol,
            this.dtcCol,
            this.descriptionCol});
            this.dtcDGV.Location = new System.Drawing.Point(3, 3);
            this.dtcDGV.Name = "dtcDGV";
            this.dtcDGV.ReadOnly = true;
            this.dtcDGV.Size = new System.Drawing.Size(996, 601);
            this.dtcDGV.TabIndex = 4;
            // 
            // kindCol
            // 
            this.kindCol.HeaderText = "Kind";
            this.kindCol.Name = "kindCol";
            this.kindCol.Width = 80;
            // 
            // dtcCol
            // 
            this.dtcCol.HeaderText = "DTC";
            this.dtcCol.Name = "dtcCol";
            this.dtcCol.Width = 70;
            // 
            // descriptionCol
            // 
            this.descriptionCol.HeaderText = "Description";
            this.descriptionCol.Name = "descriptionCol";
            this.descriptionCol.Width = 800;
            // 
            // storedDtcsBT
            // 
            this.storedDtcsBT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.storedDtcsBT.Location = new System.Drawing.Point(1005, 3);
            this.storedDtcsBT.Name = "storedDtcsBT";
            this.storedDtcsBT.Size = new System.Drawing.Size(108, 23);
            this.storedDtcsBT.TabIndex = 0;
            this.storedDtcsBT.Text = "Stored DTCs";
            this.storedDtcsBT.UseVisualStyleBackColor = true;
            this.storedDtcsBT.Click += new System.EventHandler(this.storedDtcsBT_Click);
            // 
            // pendingDtcsBT
            // 
            this.pendingDtcsBT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pendingDtcsBT.Location = new System.Drawing.Point(1005, 32);
            this.pendingDtcsBT.Name = "pendingDtcsBT";
            this.pendingDtcsBT.Size = new System.Drawing.Size(108, 23);
            this.pendingDtcsBT.TabIndex = 1;
            this.pendingDtcsBT.Text = "Pending DTCs";
            this.pendingDtcsBT.UseVisualStyleBackColor = true;
            this.pendingDtcsBT.Click += new System.EventHandler(this.pendingDtcsBT_Click);
            // 
            // permanentDtcsBT
            // 
            this.permanentDtcsBT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.permanentDtcsBT.Location = new System.Drawing.Point(1005, 61);
            this.permanentDtcsBT.Name = "permanentDtcsBT";
            this.permanentDtcsBT.Size = new System.Drawing.Size(108, 23);
            this.permanentDtcsBT.TabIndex = 2;
            this.permanentDtcsBT.Text = "Permanent DTCs";
            this.permanentDtcsBT.UseVisualStyleBackColor = true;
            this.permanentDtcsBT.Click += new System.EventHandler(this.permanentDtcsBT_Click);
            // 
            // clearDtcsBT
            // 
            this.clearDtcsBT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearDtcsBT.Location = new System.Drawing.Point(1005, 110);
            this.clearDtcsBT.Name = "clearDtcsBT";
            this.clearDtcsBT.Size = new System.Drawing.Size(108, 23);
            this.clearDtcsBT.TabIndex = 3;
            this.clearDtcsBT.Text = "Clear DTCs";
            this.clearDtcsBT.UseVisualStyleBackColor = true;
            this.clearDtcsBT.Click += new System.EventHandler(this.clearDtcsBT_Click);
            // 
            // DtcPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtcDGV);
            this.Controls.Add(this.storedDtcsBT);
            this.Controls.Add(this.pendingDtcsBT);
            this.Controls.Add(this.permanentDtcsBT);
            this.Controls.Add(this.clearDtcsBT);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "DtcPanel";
            this.Size = new System.Drawing.Size(1116, 607);
            ((System.ComponentModel.ISupportInitialize)(this.dtcDGV)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView dtcDGV;
        private DataGridViewTextBoxColumn kindCol;
        private DataGridViewTextBoxColumn dtcCol;
        private DataGridViewTextBoxColumn descriptionCol;
        private Button storedDtcsBT;
        private Button pendingDtcsBT;
        private Button permanentDtcsBT;
        private Button clearDtcsBT;

        #endregion
    }
}
