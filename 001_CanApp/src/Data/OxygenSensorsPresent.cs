/*
 * Shows which of eight oxygen sensors are present as a row of read-only check boxes, one per bit
 * of a single byte. The constructor builds the layout and replaces the group heading with the
 * caller's text. After that, each call to setData redraws all eight boxes from the first payload
 * byte. The boxes are disabled, so the user cannot change them.
 */
using System;
using System.Windows.Forms;

namespace CanApp.Data {
	public class OxygenSensorsPresent : UserControl {
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox a7CB;
		private System.Windows.Forms.CheckBox a6CB;
		private System.Windows.Forms.CheckBox a5CB;
		private System.Windows.Forms.CheckBox a4CB;
		private System.Windows.Forms.CheckBox a3CB;
		private System.Windows.Forms.CheckBox a2CB;
		private System.Windows.Forms.CheckBox a1CB;
		private System.Windows.Forms.CheckBox a0CB;
		private System.ComponentModel.IContainer components = null;

		public OxygenSensorsPresent(String heading) {
			InitializeComponent();
			groupBox1.Text = heading;
		}

		/// <summary>
		/// Only payload[0] is read, so the array must hold at least one byte. Bit 0 maps to a0CB
		/// and bit 7 to a7CB; for example, 0x05 checks Bank 1 Sensor 1 and Bank 1 Sensor 3 and
		/// clears the other six.
		/// </summary>
		public void setData(byte[] payload) {
			this.a0CB.Checked = (payload[0] & 0x01) != 0;
			this.a1CB.Checked = (payload[0] & 0x02) != 0;
			this.a2CB.Checked = (payload[0] & 0x04) != 0;
			this.a3CB.Checked = (payload[0] & 0x08) != 0;
			this.a4CB.Checked = (payload[0] & 0x10) != 0;
			this.a5CB.Checked = (payload[0] & 0x20) != 0;
			this.a6CB.Checked = (payload[0] & 0x40) != 0;
			this.a7CB.Checked = (payload[0] & 0x80) != 0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.a0CB = new System.Windows.Forms.CheckBox();
			this.a1CB = new System.Windows.Forms.CheckBox();
			this.a2CB = new System.Windows.Forms.CheckBox();
			this.a3CB = new System.Windows.Forms.CheckBox();
			this.a7CB = new System.Windows.Forms.CheckBox();
			this.a6CB = new System.Windows.Forms.CheckBox();
			this.a5CB = new System.Windows.Forms.CheckBox();
			this.a4CB = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.a7CB);
			this.groupBox1.Controls.Add(this.a6CB);
			this.groupBox1.Controls.Add(this.a5CB);
			this.groupBox1.Controls.Add(this.a4CB);
			this.groupBox1.Controls.Add(this.a3CB);
			this.groupBox1.Controls.Add(this.a2CB);
			this.groupBox1.Controls.Add(this.a1CB);
			this.groupBox1.Controls.Add(this.a0CB);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(794, 78);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Oxygen Sensors Present";
			// 
			// a0CB
			// 
			this.a0CB.AutoSize = true;
			this.a0CB.Enabled = false;
			this.a0CB.Location = new System.Drawing.Point(6, 29);
			this.a0CB.Name = "a0CB";
			this.a0CB.Size = new System.Drawing.Size(108, 17);
			this.a0CB.TabIndex = 0;
			this.a0CB.Text = "Bank 1, Sensor 1";
			this.a0CB.UseVisualStyleBackColor = true;
			// 
			// a1CB
			// 
			this.a1CB.AutoSize = true;
			this.a1CB.Enabled = false;
			this.a1CB.Location = new System.Drawing.Point(6, 52);
			this.a1CB.Name = "a1CB";
			this.a1CB.Size = new System.Drawing.Size(108, 17);
			this.a1CB.TabIndex = 1;
			this.a1CB.Text = "Bank 1, Sensor 2";
			this.a1CB.UseVisualStyleBackColor = true;
			// 
			// a2CB
			// 
			this.a2CB.AutoSize = true;
			this.a2CB.Enabled = false;
			this.a2CB.Location = new System.Drawing.Point(120, 29);
			this.a2CB.Name = "a2CB";
			this.a2CB.Size = new System.Drawing.Size(108, 17);
			this.a2CB.TabIndex = 2;
			this.a2CB.Text = "Bank 1, Sensor 3";
			this.a2CB.UseVisualStyleBackColor = true;
			// 
			// a3CB
			// 
			this.a3CB.AutoSize = true;
			this.a3CB.Enabled = false;
			this.a3CB.Location = new System.Drawing.Point(120, 52);
			this.a3CB.Name = "a3CB";
			this.a3CB.Size = new System.Drawing.Size(108, 17);
			this.a3CB.TabIndex = 3;
			this.a3CB.Text = "Bank 1, Sensor 4";
			this.a3CB.UseVisualStyleBackColor = true;
			// 
			// a7CB
			// 
			this.a7CB.AutoSize = true;
			this.a7CB.Enabled = false;
			this.a7CB.Location = new System.Drawing.Point(348, 52);
			this.a7CB.Name = "a7CB";
			this.a7CB.Size = new System.Drawing.Size(108, 17);
			this.a7CB.TabIndex = 7;
			this.a7CB.Text = "Bank 2, Sensor 4";
			this.a7CB.UseVisualStyleBackColor = true;
			// 
			// a6CB
			// 
			this.a6CB.AutoSize = true;
			this.a6CB.Enabled = false;
			this.a6CB.Location = new System.Drawing.Point(348, 29);
			this.a6CB.Name = "a6CB";
			this.a6CB.Size = new System.Drawing.Size(108, 17);
			this.a6CB.TabIndex = 6;
			this.a6CB.Text = "Bank 2, Sensor 3";
			this.a6CB.UseVisualStyleBackColor = true;
			// 
			// a5CB
			// 
			this.a5CB.AutoSize = true;
			this.a5CB.Enabled = false;
			this.a5CB.Location = new System.Drawing.Point(234, 52);
			this.a5CB.Name = "a5CB";
			this.a5CB.Size = new System.Drawing.Size(108, 17);
			this.a5CB.TabIndex = 5;
			this.a5CB.Text = "Bank 2, Sensor 2";
			this.a5CB.UseVisualStyleBackColor = true;
			// 
			// a4CB
			// 
			this.a4CB.AutoSize = true;
			this.a4CB.Enabled = false;
			this.a4CB.Location = new System.Drawing.Point(234, 29);
			this.a4CB.Name = "a4CB";
			this.a4CB.Size = new System.Drawing.Size(108, 17);
			this.a4CB.TabIndex = 4;
			this.a4CB.Text = "Bank 2, Sensor 1";
			this.a4CB.UseVisualStyleBackColor = true;
			// 
			// OxygenSensorsPresent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "OxygenSensorsPresent";
			this.Size = new System.Drawing.Size(800, 86);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}



		#endregion
	}
}
