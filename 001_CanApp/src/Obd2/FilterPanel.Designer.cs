namespace CanApp.Obd2 {
    partial class FilterPanel {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.saveFiltersAsButton = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.saveFilterSet = new System.Windows.Forms.Button();
            this.loadFilterSet = new System.Windows.Forms.Button();
            this.deleteFilterSetButton = new System.Windows.Forms.Button();
            this.useFilterSetButton = new System.Windows.Forms.Button();
            this.filterSetDGW = new System.Windows.Forms.DataGridView();
            this.predefFilterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.filterDGV = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pattern = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowControl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flags = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label8 = new System.Windows.Forms.Label();
            this.filterTypeCB = new System.Windows.Forms.ComboBox();
            this.removeFilterBT = new System.Windows.Forms.Button();
            this.addFilterBT = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.flowCtrlCB = new System.Windows.Forms.ComboBox();
            this.filterPatternCB = new System.Windows.Forms.ComboBox();
            this.filterMaskCB = new System.Windows.Forms.ComboBox();
            this.filterMsgFlagsLB = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.startRangeCB = new System.Windows.Forms.ComboBox();
            this.endRangeCB = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.protocolsCB = new System.Windows.Forms.ComboBox();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterSetDGW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterDGV)).BeginInit();
            this.SuspendLayout();
            // 
            // saveFiltersAsButton
            // 
            this.saveFiltersAsButton.Location = new System.Drawing.Point(606, 189);
            this.saveFiltersAsButton.Name = "saveFiltersAsButton";
            this.saveFiltersAsButton.Size = new System.Drawing.Size(102, 23);
            this.saveFiltersAsButton.TabIndex = 10;
            this.saveFiltersAsButton.Text = "Save List As...";
            this.saveFiltersAsButton.UseVisualStyleBackColor = true;
            this.saveFiltersAsButton.Click += new System.EventHandler(this.saveFiltersAsButton_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.saveFilterSet);
            this.groupBox6.Controls.Add(this.loadFilterSet);
            this.groupBox6.Controls.Add(this.deleteFilterSetButton);
            this.groupBox6.Controls.Add(this.useFilterSetButton);
            this.groupBox6.Controls.Add(this.filterSetDGW);
            this.groupBox6.Location = new System.Drawing.Point(606, 218);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(390, 263);
            this.groupBox6.TabIndex = 52;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Predefined Filters";
            // 
            // saveFilterSet
            // 
            this.saveFilterSet.Location = new System.Drawing.Point(305, 106);
            this.saveFilterSet.Name = "saveFilterSet";
            this.saveFilterSet.Size = new System.Drawing.Size(75, 23);
            this.saveFilterSet.TabIndex = 14;
            this.saveFilterSet.Text = "Save...";
            this.saveFilterSet.UseVisualStyleBackColor = true;
            this.saveFilterSet.Click += new System.EventHandler(this.saveFilterSet_Click);
            // 
            // loadFilterSet
            // 
            this.loadFilterSet.Location = new System.Drawing.Point(305, 77);
            this.loadFilterSet.Name = "loadFilterSet";
            this.loadFilterSet.Size = new System.Drawing.Size(75, 23);
            this.loadFilterSet.TabIndex = 13;
            this.loadFilterSet.Text = "Load...";
            this.loadFilterSet.UseVisualStyleBackColor = true;
            this.loadFilterSet.Click += new System.EventHandler(this.loadFilterSet_Click);
            // 
            // deleteFilterSetButton
            // 
            this.deleteFilterSetButton.Location = new System.Drawing.Point(305, 48);
            this.deleteFilterSetButton.Name = "deleteFilterSetButton";
            this.deleteFilterSetButton.Size = new System.Drawing.Size(75, 23);
            this.deleteFilterSetButton.TabIndex = 12;
            this.deleteFilterSetButton.Text = "Delete";
            this.deleteFilterSetButton.UseVisualStyleBackColor = true;
            this.deleteFilterSetButton.Click += new System.EventHandler(this.deleteFilterSetButton_Click);
            // 
            // useFilterSetButton
            // 
            this.useFilterSetButton.Location = new System.Drawing.Point(305, 19);
            this.useFilterSetButton.Name = "useFilterSetButton";
            this.useFilterSetButton.Size = new System.Drawing.Size(75, 23);
            this.useFilterSetButton.TabIndex = 11;
            this.useFilterSetButton.Text = "Use";
            this.useFilterSetButton.UseVisualStyleBackColor = true;
            this.useFilterSetButton.Click += new System.EventHandler(this.useFilterSetButton_Click);
            // 
            // filterSetDGW
            // 
            this.filterSetDGW.AllowUserToAddRows = false;
            this.filterSetDGW.AllowUserToDeleteRows = false;
            this.filterSetDGW.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.filterSetDGW.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.predefFilterName});
            this.filterSetDGW.Location = new System.Drawing.Point(6, 19);
            this.filterSetDGW.Name = "filterSetDGW";
            this.filterSetDGW.ReadOnly = true;
            this.filterSetDGW.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.filterSetDGW.Size = new System.Drawing.Size(293, 238);
            this.filterSetDGW.TabIndex = 0;
            // 
            // predefFilterName
            // 
            this.predefFilterName.HeaderText = "Filter Set Name";
            this.predefFilterName.Name = "predefFilterName";
            this.predefFilterName.ReadOnly = true;
            this.predefFilterName.Width = 250;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(715, 131);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(281, 81);
            this.richTextBox1.TabIndex = 51;
            this.richTextBox1.Text = "You MUST have at least one filter in order to be able to receive data.";
            // 
            // filterDGV
            // 
            this.filterDGV.AllowUserToAddRows = false;
            this.filterDGV.AllowUserToDeleteRows = false;
            this.filterDGV.AllowUserToResizeRows = false;
            this.filterDGV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.filterDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.filterDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.type,
            this.mask,
            this.pattern,
            this.flowControl,
            this.flags});
            this.filterDGV.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.filterDGV.Location = new System.Drawing.Point(0, 40);
            this.filterDGV.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.filterDGV.Name = "filterDGV";
            this.filterDGV.ReadOnly = true;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterDGV.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.filterDGV.RowTemplate.Height = 20;
            this.filterDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.filterDGV.Size = new System.Drawing.Size(600, 567);
            this.filterDGV.TabIndex = 38;
            // 
            // ID
            // 
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Width = 57;
            // 
            // type
            // 
            this.type.HeaderText = "Type";
            this.type.Name = "type";
            this.type.ReadOnly = true;
            // 
            // mask
            // 
            this.mask.HeaderText = "Mask";
            this.mask.Name = "mask";
            this.mask.ReadOnly = true;
            // 
            // pattern
            // 
            this.pattern.HeaderText = "Pattern";
            this.pattern.Name = "pattern";
            this.pattern.ReadOnly = true;
            // 
            // flowControl
            // 
            this.flowControl.HeaderText = "Flow Control";
            this.flowControl.Name = "flowControl";
            this.flowControl.ReadOnly = true;
            // 
            // flags
            // 
            this.flags.HeaderText = "Flags";
            this.flags.Name = "flags";
            this.flags.ReadOnly = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(-3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 13);
            this.label8.TabIndex = 50;
            this.label8.Text = "Filter Type";
            // 
            // filterTypeCB
            // 
            this.filterTypeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterTypeCB.FormattingEnabled = true;
            this.filterTypeCB.Items.AddRange(new object[] {
            "Select...",
            "Pass",
            "Block",
            "Flow"});
            this.filterTypeCB.Location = new System.Drawing.Point(0, 16);
            this.filterTypeCB.Name = "filterTypeCB";
            this.filterTypeCB.Size = new System.Drawing.Size(93, 21);
            this.filterTypeCB.TabIndex = 1;
            // 
            // removeFilterBT
            // 
            this.removeFilterBT.Location = new System.Drawing.Point(606, 160);
            this.removeFilterBT.Name = "removeFilterBT";
            this.removeFilterBT.Size = new System.Drawing.Size(102, 23);
            this.removeFilterBT.TabIndex = 9;
            this.removeFilterBT.Text = "Remove";
            this.removeFilterBT.UseVisualStyleBackColor = true;
            this.removeFilterBT.Click += new System.EventHandler(this.removeFilterBT_Click);
            // 
            // addFilterBT
            // 
            this.addFilterBT.Location = new System.Drawing.Point(606, 131);
            this.addFilterBT.Name = "addFilterBT";
            this.addFilterBT.Size = new System.Drawing.Size(102, 23);
            this.addFilterBT.TabIndex = 8;
            this.addFilterBT.Text = "Add";
            this.addFilterBT.UseVisualStyleBackColor = true;
            this.addFilterBT.Click += new System.EventHandler(this.addFilterBT_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(96, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 44;
            this.label3.Text = "Filter Mask";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(265, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 42;
            this.label2.Text = "Filter Pattern";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(603, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 13);
            this.label4.TabIndex = 46;
            this.label4.Text = "Message Flags";
            // 
            // flowCtrlCB
            // 
            this.flowCtrlCB.FormattingEnabled = true;
            this.flowCtrlCB.Items.AddRange(new object[] {
            "0x07E0",
            "0x07DF [Broadcast]"});
            this.flowCtrlCB.Location = new System.Drawing.Point(437, 16);
            this.flowCtrlCB.Name = "flowCtrlCB";
            this.flowCtrlCB.Size = new System.Drawing.Size(163, 21);
            this.flowCtrlCB.TabIndex = 4;
            this.flowCtrlCB.Text = "0x07E0";
            // 
            // filterPatternCB
            // 
            this.filterPatternCB.FormattingEnabled = true;
            this.filterPatternCB.Items.AddRange(new object[] {
            "0x07E8 [Subaru ECM]",
            "0x07E9 [Subaru TCU]"});
            this.filterPatternCB.Location = new System.Drawing.Point(268, 16);
            this.filterPatternCB.Name = "filterPatternCB";
            this.filterPatternCB.Size = new System.Drawing.Size(163, 21);
            this.filterPatternCB.TabIndex = 3;
            this.filterPatternCB.Text = "0x07E8";
            // 
            // filterMaskCB
            // 
            this.filterMaskCB.FormattingEnabled = true;
            this.filterMaskCB.Items.AddRange(new object[] {
            "0xFFFFFFFF Match All"});
            this.filterMaskCB.Location = new System.Drawing.Point(99, 16);
            this.filterMaskCB.Name = "filterMaskCB";
            this.filterMaskCB.Size = new System.Drawing.Size(163, 21);
            this.filterMaskCB.TabIndex = 2;
            this.filterMaskCB.Text = "0xFFFFFFFF Match All";
            // 
            // filterMsgFlagsLB
            // 
            this.filterMsgFlagsLB.CheckOnClick = true;
            this.filterMsgFlagsLB.FormattingEnabled = true;
            this.filterMsgFlagsLB.Location = new System.Drawing.Point(606, 16);
            this.filterMsgFlagsLB.Name = "filterMsgFlagsLB";
            this.filterMsgFlagsLB.Size = new System.Drawing.Size(210, 109);
            this.filterMsgFlagsLB.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(434, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 40;
            this.label1.Text = "Flow Control";
            // 
            // startRangeCB
            // 
            this.startRangeCB.FormattingEnabled = true;
            this.startRangeCB.Items.AddRange(new object[] {
            "Select...",
            "Pass",
            "Block",
            "Flow"});
            this.startRangeCB.Location = new System.Drawing.Point(822, 16);
            this.startRangeCB.Name = "startRangeCB";
            this.startRangeCB.Size = new System.Drawing.Size(93, 21);
            this.startRangeCB.TabIndex = 6;
            this.startRangeCB.Text = "Single";
            this.startRangeCB.SelectedIndexChanged += new System.EventHandler(this.startRangeCB_SelectedIndexChanged);
            // 
            // endRangeCB
            // 
            this.endRangeCB.Enabled = false;
            this.endRangeCB.FormattingEnabled = true;
            this.endRangeCB.Items.AddRange(new object[] {
            "Select...",
            "Pass",
            "Block",
            "Flow"});
            this.endRangeCB.Location = new System.Drawing.Point(921, 16);
            this.endRangeCB.Name = "endRangeCB";
            this.endRangeCB.Size = new System.Drawing.Size(93, 21);
            this.endRangeCB.TabIndex = 7;
            this.endRangeCB.Text = "Single";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(819, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(105, 13);
            this.label5.TabIndex = 56;
            this.label5.Text = "ECU Address Range";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(819, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(46, 13);
            this.label6.TabIndex = 58;
            this.label6.Text = "Protocol";
            // 
            // protocolsCB
            // 
            this.protocolsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.protocolsCB.FormattingEnabled = true;
            this.protocolsCB.Location = new System.Drawing.Point(822, 56);
            this.protocolsCB.Name = "protocolsCB";
            this.protocolsCB.Size = new System.Drawing.Size(165, 21);
            this.protocolsCB.TabIndex = 59;
            // 
            // FilterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.protocolsCB);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.endRangeCB);
            this.Controls.Add(this.startRangeCB);
            this.Controls.Add(this.saveFiltersAsButton);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.filterDGV);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.filterTypeCB);
            this.Controls.Add(this.removeFilterBT);
            this.Controls.Add(this.addFilterBT);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.flowCtrlCB);
            this.Controls.Add(this.filterPatternCB);
            this.Controls.Add(this.filterMaskCB);
            this.Controls.Add(this.filterMsgFlagsLB);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(1028, 490);
            this.Name = "FilterPanel";
            this.Size = new System.Drawing.Size(1122, 613);
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.filterSetDGW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterDGV)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button saveFiltersAsButton;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button saveFilterSet;
        private System.Windows.Forms.Button loadFilterSet;
        private System.Windows.Forms.Button deleteFilterSetButton;
        private System.Windows.Forms.Button useFilterSetButton;
        private System.Windows.Forms.DataGridView filterSetDGW;
        private System.Windows.Forms.DataGridViewTextBoxColumn predefFilterName;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.DataGridView filterDGV;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn mask;
        private System.Windows.Forms.DataGridViewTextBoxColumn pattern;
        private System.Windows.Forms.DataGridViewTextBoxColumn flowControl;
        private System.Windows.Forms.DataGridViewTextBoxColumn flags;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox filterTypeCB;
        private System.Windows.Forms.Button removeFilterBT;
        private System.Windows.Forms.Button addFilterBT;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox flowCtrlCB;
        private System.Windows.Forms.ComboBox filterPatternCB;
        private System.Windows.Forms.ComboBox filterMaskCB;
        private System.Windows.Forms.CheckedListBox filterMsgFlagsLB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox startRangeCB;
        private System.Windows.Forms.ComboBox endRangeCB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox protocolsCB;
    }
}
