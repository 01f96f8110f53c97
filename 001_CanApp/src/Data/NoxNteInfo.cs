/*
 * Shows the low four bits of the first payload byte as four disabled check boxes inside a group
 * box whose caption comes from the constructor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CanApp.Data
{
    public class NoxNteInfo : UserControl
    {
        CheckBox a0CB;
        CheckBox a1CB;
        CheckBox a3CB;
        CheckBox a2CB;
        private GroupBox groupBox1;
        private System.ComponentModel.IContainer components = null;

        public NoxNteInfo(string heading)
        {
            InitializeComponent();
            // Set after InitializeComponent, which would otherwise overwrite the caption with its
            // placeholder text.
            groupBox1.Text = heading;
        }

        public void setData(byte[] payload)
        {
            // Needs a payload of at least one byte; bits above the fourth are ignored, so 0x15
            // checks a0 and a2 only.
            a0CB.Checked = (payload[0] & 1) != 0;
            a1CB.Checked = (payload[0] & 2) != 0;
            a2CB.Checked = (payload[0] & 4) != 0;
            a3CB.Checked = (payload[0] & 8) != 0;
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.a0CB = new System.Windows.Forms.CheckBox();
            this.a3CB = new System.Windows.Forms.CheckBox();
            this.a1CB = new System.Windows.Forms.CheckBox();
            this.a2CB = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.a0CB);
            this.groupBox1.Controls.Add(this.a3CB);
            this.groupBox1.Controls.Add(this.a1CB);
            this.groupBox1.Controls.Add(this.a2CB);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(794, 77);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // a0CB
            // 
            this.a0CB.AutoSize = true;
            this.a0CB.Enabled = false;
            this.a0CB.Location = new System.Drawing.Point(84, 19);
            this.a0CB.Name = "a0CB";
            this.a0CB.Size = new System.Drawing.Size(137, 17);
            this.a0CB.TabIndex = 0;
            this.a0CB.Text = "Inside NOx control area";
            this.a0CB.UseVisualStyleBackColor = true;
            // 
            // a3CB
            // 
            this.a3CB.AutoSize = true;
            this.a3CB.Enabled = false;
            this.a3CB.Location = new System.Drawing.Point(284, 39);
            this.a3CB.Name = "a3CB";
            this.a3CB.Size = new System.Drawing.Size(194, 17);
            this.a3CB.TabIndex = 8;
            this.a3CB.Text = "NTE deficiency for NOx active area";
            this.a3CB.UseVisualStyleBackColor = true;
            // 
            // a1CB
            // 
            this.a1CB.AutoSize = true;
            this.a1CB.Enabled = false;
            this.a1CB.Location = new System.Drawing.Point(84, 39);
            this.a1CB.Name = "a1CB";
            this.a1CB.Size = new System.Drawing.Size(145, 17);
            this.a1CB.TabIndex = 5;
            this.a1CB.Text = "Outside NOx control area";
            this.a1CB.UseVisualStyleBackColor = true;
            // 
            // a2CB
            // 
            this.a2CB.AutoSize = true;
            this.a2CB.Enabled = false;
            this.a2CB.Location = new System.Drawing.Point(284, 19);
            this.a2CB.Name = "a2CB";
            this.a2CB.Size = new System.Drawing.Size(279, 17);
            this.a2CB.TabIndex = 24;
            this.a2CB.Text = "Inside manufacturer-specific NOx NTE carve-out area";
            this.a2CB.UseVisualStyleBackColor = true;
            // 
            // NoxNteInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "NoxNteInfo";
            this.Size = new System.Drawing.Size(800, 87);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
