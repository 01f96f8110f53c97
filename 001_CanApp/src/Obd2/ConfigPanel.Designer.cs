namespace CanApp.Obd2
{
    partial class ConfigPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.senderCB = new System.Windows.Forms.ComboBox();
            this.txMsgFlagsLB = new System.Windows.Forms.CheckedListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.timeoutUD = new System.Windows.Forms.NumericUpDown();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutUD)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.senderCB);
            this.groupBox2.Controls.Add(this.txMsgFlagsLB);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.timeoutUD);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(310, 191);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Comm Properties";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 13);
            this.label7.TabIndex = 35;
            this.label7.Text = "Sender Address";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(78, 13);
            this.label6.TabIndex = 34;
            this.label6.Text = "Message Flags";
            // 
            // senderCB
            // 
            this.senderCB.FormattingEnabled = true;
            this.senderCB.Location = new System.Drawing.Point(92, 45);
            this.senderCB.Name = "senderCB";
            this.senderCB.Size = new System.Drawing.Size(210, 21);
            this.senderCB.TabIndex = 2;
            // 
            // txMsgFlagsLB
            // 
            this.txMsgFlagsLB.CheckOnClick = true;
            this.txMsgFlagsLB.FormattingEnabled = true;
            this.txMsgFlagsLB.Location = new System.Drawing.Point(92, 76);
            this.txMsgFlagsLB.Name = "txMsgFlagsLB";
            this.txMsgFlagsLB.Size = new System.Drawing.Size(210, 109);
            this.txMsgFlagsLB.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(41, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 32;
            this.label5.Text = "Timeout";
            // 
            // timeoutUD
            // 
            this.timeoutUD.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.timeoutUD.Location = new System.Drawing.Point(92, 19);
            this.timeoutUD.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.timeoutUD.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.timeoutUD.Name = "timeoutUD";
            this.timeoutUD.Size = new System.Drawing.Size(75, 20);
            this.timeoutUD.TabIndex = 1;
            this.timeoutUD.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // ConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Name = "ConfigPanel";
            this.Size = new System.Drawing.Size(1122, 613);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutUD)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.NumericUpDown timeoutUD;
        public System.Windows.Forms.ComboBox senderCB;
        public System.Windows.Forms.CheckedListBox txMsgFlagsLB;
    }
}
