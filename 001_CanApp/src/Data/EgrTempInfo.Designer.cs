namespace CanApp.Data
{
    partial class EgrTempInfo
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

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.val3TF = new System.Windows.Forms.TextBox();
            this.a5CB = new System.Windows.Forms.CheckBox();
            this.val2TF = new System.Windows.Forms.TextBox();
            this.a1CB = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.val1TF = new System.Windows.Forms.TextBox();
            this.a4CB = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.val0TF = new System.Windows.Forms.TextBox();
            this.a0CB = new System.Windows.Forms.CheckBox();
            this.a7CB = new System.Windows.Forms.CheckBox();
            this.a3CB = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.a6CB = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.a2CB = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.a7CB);
            this.groupBox1.Controls.Add(this.a3CB);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.a6CB);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.a2CB);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.val3TF);
            this.groupBox1.Controls.Add(this.a5CB);
            this.groupBox1.Controls.Add(this.val2TF);
            this.groupBox1.Controls.Add(this.a1CB);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.val1TF);
            this.groupBox1.Controls.Add(this.a4CB);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.val0TF);
            this.groupBox1.Controls.Add(this.a0CB);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(794, 165);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(238, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 26);
            this.label7.TabIndex = 22;
            this.label7.Text = "EGR Temp\r\n(°C)";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(149, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 39);
            this.label9.TabIndex = 20;
            this.label9.Text = "Wide\r\nRange\r\nSupported";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // val3TF
            // 
            this.val3TF.Location = new System.Drawing.Point(220, 131);
            this.val3TF.Name = "val3TF";
            this.val3TF.ReadOnly = true;
            this.val3TF.Size = new System.Drawing.Size(100, 20);
            this.val3TF.TabIndex = 12;
            // 
            // a5CB
            // 
            this.a5CB.AutoSize = true;
            this.a5CB.Enabled = false;
            this.a5CB.Location = new System.Drawing.Point(168, 84);
            this.a5CB.Name = "a5CB";
            this.a5CB.Size = new System.Drawing.Size(15, 14);
            this.a5CB.TabIndex = 11;
            this.a5CB.UseVisualStyleBackColor = true;
            // 
            // val2TF
            // 
            this.val2TF.Location = new System.Drawing.Point(220, 107);
            this.val2TF.Name = "val2TF";
            this.val2TF.ReadOnly = true;
            this.val2TF.Size = new System.Drawing.Size(100, 20);
            this.val2TF.TabIndex = 9;
            // 
            // a1CB
            // 
            this.a1CB.AutoSize = true;
            this.a1CB.Enabled = false;
            this.a1CB.Location = new System.Drawing.Point(108, 84);
            this.a1CB.Name = "a1CB";
            this.a1CB.Size = new System.Drawing.Size(15, 14);
            this.a1CB.TabIndex = 8;
            this.a1CB.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Bank 1 Sensor 2";
            // 
            // val1TF
            // 
            this.val1TF.Location = new System.Drawing.Point(220, 81);
            this.val1TF.Name = "val1TF";
            this.val1TF.ReadOnly = true;
            this.val1TF.Size = new System.Drawing.Size(100, 20);
            this.val1TF.TabIndex = 6;
            // 
            // a4CB
            // 
            this.a4CB.AutoSize = true;
            this.a4CB.Enabled = false;
            this.a4CB.Location = new System.Drawing.Point(168, 58);
            this.a4CB.Name = "a4CB";
            this.a4CB.Size = new System.Drawing.Size(15, 14);
            this.a4CB.TabIndex = 5;
            this.a4CB.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Bank 1 Sensor 1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(87, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 39);
            this.label1.TabIndex = 2;
            this.label1.Text = "EGR\r\nTemp\r\nSupported";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // val0TF
            // 
            this.val0TF.Location = new System.Drawing.Point(220, 55);
            this.val0TF.Name = "val0TF";
            this.val0TF.ReadOnly = true;
            this.val0TF.Size = new System.Drawing.Size(100, 20);
            this.val0TF.TabIndex = 1;
            // 
            // a0CB
            // 
            this.a0CB.AutoSize = true;
            this.a0CB.Enabled = false;
            this.a0CB.Location = new System.Drawing.Point(108, 58);
            this.a0CB.Name = "a0CB";
            this.a0CB.Size = new System.Drawing.Size(15, 14);
            this.a0CB.TabIndex = 0;
            this.a0CB.UseVisualStyleBackColor = true;
            // 
            // a7CB
            // 
            this.a7CB.AutoSize = true;
            this.a7CB.Enabled = false;
            this.a7CB.Location = new System.Drawing.Point(168, 134);
            this.a7CB.Name = "a7CB";
            this.a7CB.Size = new System.Drawing.Size(15, 14);
            this.a7CB.TabIndex = 29;
            this.a7CB.UseVisualStyleBackColor = true;
            // 
            // a3CB
            // 
            this.a3CB.AutoSize = true;
            this.a3CB.Enabled = false;
            this.a3CB.Location = new System.Drawing.Point(108, 134);
            this.a3CB.Name = "a3CB";
            this.a3CB.Size = new System.Drawing.Size(15, 14);
            this.a3CB.TabIndex = 28;
            this.a3CB.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 134);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 27;
            this.label2.Text = "Bank 2 Sensor 2";
            // 
            // a6CB
            // 
            this.a6CB.AutoSize = true;
            this.a6CB.Enabled = false;
            this.a6CB.Location = new System.Drawing.Point(168, 110);
            this.a6CB.Name = "a6CB";
            this.a6CB.Size = new System.Drawing.Size(15, 14);
            this.a6CB.TabIndex = 26;
            this.a6CB.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 13);
            this.label5.TabIndex = 25;
            this.label5.Text = "Bank 2 Sensor 1";
            // 
            // a2CB
            // 
            this.a2CB.AutoSize = true;
            this.a2CB.Enabled = false;
            this.a2CB.Location = new System.Drawing.Point(108, 110);
            this.a2CB.Name = "a2CB";
            this.a2CB.Size = new System.Drawing.Size(15, 14);
            this.a2CB.TabIndex = 24;
            this.a2CB.UseVisualStyleBackColor = true;
            // 
            // EgrTempInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "EgrTempInfo";
            this.Size = new System.Drawing.Size(800, 175);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox val0TF;
        private System.Windows.Forms.CheckBox a0CB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox val1TF;
        private System.Windows.Forms.CheckBox a4CB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox val3TF;
        private System.Windows.Forms.CheckBox a5CB;
        private System.Windows.Forms.TextBox val2TF;
        private System.Windows.Forms.CheckBox a1CB;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox a7CB;
        private System.Windows.Forms.CheckBox a3CB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox a6CB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox a2CB;
    }
}
