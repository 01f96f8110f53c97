namespace CanApp.DataMgmt
{
    partial class ModeManager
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModeManager));
            this.modesDgv = new System.Windows.Forms.DataGridView();
            this.modeId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.modeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.modeSecured = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.modePidGroup = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.modeItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.closeButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.modesDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // modesDgv
            // 
            this.modesDgv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.modesDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.modesDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.modeId,
            this.modeName,
            this.modeSecured,
            this.modePidGroup,
            this.modeItem});
            this.modesDgv.Location = new System.Drawing.Point(12, 12);
            this.modesDgv.Name = "modesDgv";
            this.modesDgv.Size = new System.Drawing.Size(601, 463);
            this.modesDgv.TabIndex = 3;
            this.modesDgv.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.modesDgv_UserDeletingRow);
            this.modesDgv.AllowUserToDeleteRows = false;  // Mono raises no UserDeletingRow: Utils.deleteRows asks it
            this.modesDgv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.modesDgv_KeyDown);
            this.modesDgv.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.modesDgv_CellBeginEdit);
            this.modesDgv.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.modesDgv_CellValidating);
            this.modesDgv.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.modesDgv_RowValidated);
            this.modesDgv.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.modesDgv_RowValidated);  // Mono never raises RowValidated
            // 
            // modeId
            // 
            this.modeId.HeaderText = "Mode [Hex]";
            this.modeId.Name = "modeId";
            this.modeId.Width = 50;
            // 
            // modeName
            // 
            this.modeName.HeaderText =  "Name";
            this.modeName.Name = "modeName";
            this.modeName.Width = 250;
            // 
            // modeSecured
            // 
            this.modeSecured.HeaderText = "Secured";
            this.modeSecured.Name = "modeSecured";
            this.modeSecured.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.modeSecured.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.modeSecured.Width = 60;
            // 
            // modePidGroup
            // 
            this.modePidGroup.HeaderText = "PID Group";
            this.modePidGroup.Name = "modePidGroup";
            this.modePidGroup.Width = 180;
            // 
            // modeItem
            // 
            this.modeItem.HeaderText = "Mode";
            this.modeItem.Name = "modeItem";
            this.modeItem.Visible = false;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(860, 41);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(127, 23);
            this.closeButton.TabIndex = 41;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(860, 12);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(127, 23);
            this.saveButton.TabIndex = 40;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.textBox1.Location = new System.Drawing.Point(619, 70);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(373, 405);
            this.textBox1.TabIndex = 42;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // ModeManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(999, 487);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.modesDgv);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ModeManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModeManager_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.modesDgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.DataGridView modesDgv;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn modeId;
        private System.Windows.Forms.DataGridViewTextBoxColumn modeName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn modeSecured;
        private System.Windows.Forms.DataGridViewComboBoxColumn modePidGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn modeItem;
        private System.Windows.Forms.TextBox textBox1;
    }
}
