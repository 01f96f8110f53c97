/*
 * Shows OBD-II vehicle-information replies in a three-column grid and sends the requests that
 * fetch them. The Get Data button requests infotype 0x00. displayVehicleInfo dispatches each reply
 * by its second byte (the infotype) to a decoder that turns the rest of the payload into text and
 * adds rows through addVehicleInfoRow. A 0x00 reply holds a 32-bit support bitmap, and its handler
 * sends a further request for every infotype whose bit is set, so one click leads to several
 * replies. Requests go out through the parent form's sendMsg.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CanApp.Obd2.Protocol;

namespace CanApp.Obd2 {
    public class VehicleInfoPanel : UserControl {
        private System.ComponentModel.IContainer components = null;

        public VehicleInfoPanel (Obd2Form parent) {
            this.parent = parent;
            InitializeComponent();
        }

        private Obd2Form parent;
        /// <summary>
        /// Row names for the performance-tracking counters, in reply order;
        /// getPerformanceTrackingData shows at most this many (20) counters.
        /// </summary>
        private static string[] PERFVALUES = { "OBDCOND","IGNCNTR","CATCOMP1","CATCOND1","CATCOMP2","CATCOND2",
        "O2SCOMP1","O2SCOND1","O2SCOMP2","O2SCOND2","EGRCOMP","EGRCOND",
        "AIRCOMP","AIRCOND","EVAPCOMP","EVAPCOND","SO2SCOMP1","SO2SCOND1",
        "SO2SCOMP2","SO2SCOND2" };

        /// <summary>
        /// Expects payload[0] to be the reply byte, payload[1] the infotype and, for counted
        /// replies, payload[2] the item count with data from index 3. Unlisted infotypes are shown
        /// as plain text.
        /// </summary>
        public void displayVehicleInfo (byte[] payload) {
            
            byte[] data = payload; // the handlers index the whole payload: 49 infotype count data...
            switch (payload[1]) {
                case 0x00: // PIDs
                    handleVehicleInfoPids (data);
                    break;
                case 0x02: // VIN
                    handleVin (data);
                    break;
                case 0x04: // Cal IDs
                    handleCalIds (data);
                    break;
                case 0x06: // Calibration Verification Numbers
                    handleHex (data);
                    break;
                case 0x08: // Performance Tracking
                    getPerformanceTrackingData (data);
                    break;
                default: // All the 1x things which are not supported vehicles might return
                    handleString (payload);
                    break;
            }
        }

        /// <summary>
        /// The PID reply is logged to the parent's text output and is not added to the grid.
        /// </summary>
        private void handleVehicleInfoPids (byte[] payload) {
            parent.parent.appendText("== PID RESULT ==\r\n" );
            int bitmap = 0;
            // get the bitmap as 32 bit integer:
            for (int i = 0;i<4;i++) {
                // Builds a big-endian 32-bit mask from payload[2..5].
                bitmap = (bitmap << 8) | (payload[i + 2] & 0xff);
            }
            parent.parent.appendText("bitmap = " + String.Format("{0:x8} ", bitmap) + "\r\n");
            // test each bit and generate PID request (mode 9)
            for (int i = 0; i < 32; i++) {
                // Bit 31 - i stands for infotype i+1. Example: first byte 0x54 (0101 0100) sets
                // bits for i = 1, 3 and 5, so infotypes 0x02, 0x04 and 0x06 are requested.
                bool haspid = ((bitmap >> (31 - i) & 1) == 1);
                if (haspid) {
                    parent.parent.appendText("   VID [0x" + String.Format("{0:x2} ", i + 1) +  "]=" + PidGroup.viTxt00[i] + "\r\n");
                    parent.sendMsg(new TxMsg(new byte[] { TxMsg.MODE_VEHICLE_INFO, (byte)(i + 1) } ));
                }
            }
        }

        /// <summary>
        /// Each byte from index 2 becomes one char, so a payload of n bytes yields a string of n-2
        /// characters.
        /// </summary>
        private void handleString(byte[] payload) {
            // We received a simple string:
            char[] c = new char[payload.Length - 2];  // Ignore header bytes
            int j = 0;
            for (int i = 2; i < payload.Length; i++) {
                c[j++] = (char)payload[i];
            }
            string str = new String(c, 0, j);
            addVehicleInfoRow(payload, str, null);
        }

        /// <summary>
        /// Splits the data after the count byte into chunks of up to 17 characters, one row per
        /// chunk, labelled #1, #2 and so on. It stops early if the payload runs out, so a short
        /// last chunk is shown as is.
        /// </summary>
        private void handleVin(byte[] payload) {
            // Handle VIN, may contain more than one item.
            char[] c = new char[payload.Length - 2];  // Ignore header bytes
            int from = 3;   // Ignore reply header bytes
            
            // First byte indicates number of VIN frames to follow (17 bytes each):
            int items = payload[2];
            for (int item = 0; item < items && from < payload.Length; item++) {
                int j = 0;
                int l = 0;
                for (; l < 17 && from < payload.Length; l++) {
                    c[j++] = (char)payload[from++];
                }
                string str = new String(c, 0, j);
                addVehicleInfoRow(payload, str, "#" + (item+1));
            }
        }

        /// <summary>
        /// Expects the payload to hold 3 + 16 × count bytes. Rows are labelled with a 0-based item
        /// index.
        /// </summary>
        private void handleCalIds(byte[] payload) {
            // First byte indicates number of Cal ID frames to follow (16 bytes each):
            int items = payload[2];
            int from = 3;   // Ignore reply header bytes
            for (int item = 0; item < items; item++) {
                char[] c = new char[16];
                for (int j = 0; j < 16; j++) {
                    c[j] = (char)payload[from++];
                }

                string str = new String(c);
                addVehicleInfoRow(payload, str, item.ToString());
            }
        }

        /// <summary>
        /// Each item is 4 bytes read big-endian into an Int64, so the high bit never gives a
        /// negative number. Example: 12 34 AB CD is shown as "1234abcd".
        /// </summary>
        private void handleHex(byte[] payload) {
            // First byte indicates number of frames to follow (4 bytes each):
            int items = payload[2];
            int from = 3;   // Ignore reply header bytes
            for (int item = 0; item < items; item++) {
                Int64 data = 0;
                for (int j = 0; j < 4; j++) {
                    data = (data << 8) | payload[from++];
                }
                string str = String.Format("{0:x8}",data);
                addVehicleInfoRow(payload, str, item.ToString());
            }
        }

        /// <summary>
        /// Column 0 holds the infotype in hex (with a trailing space from the format string).
        /// Column 1 looks up the description at index infotype-1 in viTxt00, so the infotype must
        /// be at least 1 and within that table.
        /// </summary>
        private void addVehicleInfoRow(byte[] payload, string str, string addInfo) {
            DataGridViewRowCollection dgrowcoll = vehicleInfoDGV.Rows;
            int rownum = dgrowcoll.Add(1);
            DataGridViewRow dgrow = dgrowcoll[rownum];
            DataGridViewCellCollection dgcells = dgrow.Cells;
            dgcells[0].Value = "0x"+ String.Format("{0:x2} ", (int)(payload[1]));
            if(addInfo != null) {
                dgcells[1].Value = PidGroup.viTxt00[payload[1] - 1] + ": " + addInfo;
            } else {
                dgcells[1].Value = PidGroup.viTxt00[payload[1] - 1];
            }
            dgcells[2].Value = str;
        }

        /// <summary>
        /// Each counter is a big-endian 16-bit value after the count byte. Example: 01 2C is shown
        /// as 300. The count is capped at the number of PERFVALUES names.
        /// </summary>
        private void getPerformanceTrackingData(byte[] payload) {
            int items = payload[2];
            int j = 3;
            for (int i = 0; i < items && i < PERFVALUES.Length; i++) {
                int l = (payload[j] << 8) | payload[j + 1];
                j += 2;
                addVehicleInfoRow(payload, l.ToString(), "[" + i + "] " + PERFVALUES[i]);
            }
        }

        /// <summary>
        /// A reply to this infotype 0x00 request, once passed to displayVehicleInfo, makes
        /// handleVehicleInfoPids request every supported infotype.
        /// </summary>
        private void getVehicleInfoButton_Click (object sender, EventArgs e) {

            parent.sendMsg(new TxMsg( new byte[] {
                TxMsg.MODE_VEHICLE_INFO, 0x00}));
        }

        #region WinForms Methods

        protected override void Dispose (bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent () {
            this.vehicleInfoDGV = new System.Windows.Forms.DataGridView();
            this.pid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pid_desc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.v_value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.getVehicleInfoButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.vehicleInfoDGV)).BeginInit();
            this.SuspendLayout();
            // 
            // vehicleInfoDGV
            // 
            this.vehicleInfoDGV.AllowUserToAddRows = false;
            this.vehicleInfoDGV.AllowUserToDeleteRows = false;
            this.vehicleInfoDGV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vehicleInfoDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.vehicleInfoDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.pid,
            this.pid_desc,
            this.v_value});
            this.vehicleInfoDGV.Location = new System.Drawing.Point(3, 3);
            this.vehicleInfoDGV.Name = "vehicleInfoDGV";
            this.vehicleInfoDGV.Size = new System.Drawing.Size(996, 607);
            this.vehicleInfoDGV.TabIndex = 2;
            // 
            // pid
            // 
            this.pid.HeaderText = "PID";
            this.pid.Name = "pid";
            this.pid.Width = 50;
            // 
            // pid_desc
            // 
            this.pid_desc.HeaderText = "PID Description";
            this.pid_desc.Name = "pid_desc";
            this.pid_desc.Width = 303;
            // 
            // v_value
            // 
            this.v_value.HeaderText = "Value";
            this.v_value.Name = "v_value";
            this.v_value.Width = 600;
            // 
            // getVehicleInfoButton
            // 
            this.getVehicleInfoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.getVehicleInfoButton.Location = new System.Drawing.Point(1005, 3);
            this.getVehicleInfoButton.Name = "getVehicleInfoButton";
            this.getVehicleInfoButton.Size = new System.Drawing.Size(108, 23);
            this.getVehicleInfoButton.TabIndex = 1;
            this.getVehicleInfoButton.Text = "Get Data";
            this.getVehicleInfoButton.UseVisualStyleBackColor = true;
            this.getVehicleInfoButton.Click += new System.EventHandler(this.getVehicleInfoButton_Click);
            // 
            // VehicleInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vehicleInfoDGV);
            this.Controls.Add(this.getVehicleInfoButton);
            this.Name = "VehicleInfoPanel";
            this.Size = new System.Drawing.Size(1122, 613);
            ((System.ComponentModel.ISupportInitialize)(this.vehicleInfoDGV)).EndInit();
            this.ResumeLayout(false);

        }

        private DataGridView vehicleInfoDGV;
        private DataGridViewTextBoxColumn pid;
        private DataGridViewTextBoxColumn pid_desc;
        private DataGridViewTextBoxColumn v_value;
        private Button getVehicleInfoButton;

        #endregion DataMemebers
    }
}
