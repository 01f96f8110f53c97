/*
 * Shows four reagent and NOx values decoded from a raw byte payload in a read-only panel, with a
 * disabled checkbox per value marking whether it is supported. The constructor builds the fixed
 * layout and sets the group heading. setData then sets the checkboxes from the low bits of the
 * first byte and fills each text box with its scaled value or N/A.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CanApp.Data {
  public class NoxControlInfo : UserControl {

    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox val0TF;
    private System.Windows.Forms.CheckBox a0CB;
    private System.Windows.Forms.TextBox val1TF;
    private System.Windows.Forms.CheckBox a1CB;
    private System.Windows.Forms.TextBox val3TF;
    private System.Windows.Forms.CheckBox a3CB;
    private System.Windows.Forms.TextBox val2TF;
    private System.Windows.Forms.CheckBox a2CB;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;

    public NoxControlInfo(String heading) {
      InitializeComponent();
      this.groupBox1.Text = heading;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.a0CB = new System.Windows.Forms.CheckBox();
      this.val3TF = new System.Windows.Forms.TextBox();
      this.a3CB = new System.Windows.Forms.CheckBox();
      this.val1TF = new System.Windows.Forms.TextBox();
      this.val2TF = new System.Windows.Forms.TextBox();
      this.a1CB = new System.Windows.Forms.CheckBox();
      this.a2CB = new System.Windows.Forms.CheckBox();
      this.val0TF = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label14);
      this.groupBox1.Controls.Add(this.label13);
      this.groupBox1.Controls.Add(this.label12);
      this.groupBox1.Controls.Add(this.label11);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.a0CB);
      this.groupBox1.Controls.Add(this.val3TF);
      this.groupBox1.Controls.Add(this.a3CB);
      this.groupBox1.Controls.Add(this.val1TF);
      this.groupBox1.Controls.Add(this.label9);
      this.groupBox1.Controls.Add(this.val2TF);
      this.groupBox1.Controls.Add(this.a1CB);
      this.groupBox1.Controls.Add(this.a2CB);
      this.groupBox1.Controls.Add(this.val0TF);
      this.groupBox1.Location = new System.Drawing.Point(3, 3);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(794, 149);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "groupBox1";
      // 
      // a0CB
      // 
      this.a0CB.AutoSize = true;
      this.a0CB.Enabled = false;
      this.a0CB.Location = new System.Drawing.Point(330, 42);
      this.a0CB.Name = "a0CB";
      this.a0CB.Size = new System.Drawing.Size(15, 14);
      this.a0CB.TabIndex = 0;
      this.a0CB.UseVisualStyleBackColor = true;
      // 
      // val3TF
      // 
      this.val3TF.Location = new System.Drawing.Point(376, 117);
      this.val3TF.Name = "val3TF";
      this.val3TF.ReadOnly = true;
      this.val3TF.Size = new System.Drawing.Size(133, 20);
      this.val3TF.TabIndex = 9;
      // 
      // a3CB
      // 
      this.a3CB.AutoSize = true;
      this.a3CB.Enabled = false;
      this.a3CB.Location = new System.Drawing.Point(330, 120);
      this.a3CB.Name = "a3CB";
      this.a3CB.Size = new System.Drawing.Size(15, 14);
      this.a3CB.TabIndex = 8;
      this.a3CB.UseVisualStyleBackColor = true;
      // 
      // val1TF
      // 
      this.val1TF.Location = new System.Drawing.Point(376, 65);
      this.val1TF.Name = "val1TF";
      this.val1TF.ReadOnly = true;
      this.val1TF.Size = new System.Drawing.Size(67, 20);
      this.val1TF.TabIndex = 6;
      // 
      // val2TF
      // 
      this.val2TF.Location = new System.Drawing.Point(376, 91);
      this.val2TF.Name = "val2TF";
      this.val2TF.ReadOnly = true;
      this.val2TF.Size = new System.Drawing.Size(67, 20);
      this.val2TF.TabIndex = 27;
      // 
      // a1CB
      // 
      this.a1CB.AutoSize = true;
      this.a1CB.Enabled = false;
      this.a1CB.Location = new System.Drawing.Point(330, 68);
      this.a1CB.Name = "a1CB";
      this.a1CB.Size = new System.Drawing.Size(15, 14);
      this.a1CB.TabIndex = 5;
      this.a1CB.UseVisualStyleBackColor = true;
      // 
      // a2CB
      // 
      this.a2CB.AutoSize = true;
      this.a2CB.Enabled = false;
      this.a2CB.Location = new System.Drawing.Point(330, 94);
      this.a2CB.Name = "a2CB";
      this.a2CB.Size = new System.Drawing.Size(15, 14);
      this.a2CB.TabIndex = 24;
      this.a2CB.UseVisualStyleBackColor = true;
      // 
      // val0TF
      // 
      this.val0TF.Location = new System.Drawing.Point(376, 39);
      this.val0TF.Name = "val0TF";
      this.val0TF.ReadOnly = true;
      this.val0TF.Size = new System.Drawing.Size(67, 20);
      this.val0TF.TabIndex = 1;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(157, 43);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(155, 13);
      this.label1.TabIndex = 2;
      this.label1.Text = "Average Reagent Consumption";
      this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(102, 69);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(210, 13);
      this.label9.TabIndex = 20;
      this.label9.Text = "Average Demanded Reagent Consumption";
      this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(207, 95);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(105, 13);
      this.label2.TabIndex = 29;
      this.label2.Text = "Reagent Tank Level";
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(6, 121);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(306, 13);
      this.label5.TabIndex = 30;
      this.label5.Text = "Minutes run by the engine while NOx warning mode is activated";
      this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(449, 42);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(20, 13);
      this.label3.TabIndex = 33;
      this.label3.Text = "l/h";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(449, 68);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(20, 13);
      this.label4.TabIndex = 34;
      this.label4.Text = "l/h";
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(449, 94);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(15, 13);
      this.label11.TabIndex = 35;
      this.label11.Text = "%";
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(515, 120);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(24, 13);
      this.label12.TabIndex = 36;
      this.label12.Text = "sec";
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(311, 23);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(56, 13);
      this.label13.TabIndex = 37;
      this.label13.Text = "Supported";
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(373, 23);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(34, 13);
      this.label14.TabIndex = 38;
      this.label14.Text = "Value";
      // 
      // NoxControlInfo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox1);
      this.Name = "NoxControlInfo";
      this.Size = new System.Drawing.Size(800, 160);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Needs at least 10 bytes (indexes 0..9); a shorter array makes the indexing throw. Bits 0..3
    /// of byte 0 flag values 0..3 in order.
    /// </summary>
    public void setData(byte[] payload) {
      a0CB.Checked = ((payload[0] & 0x01)) == 0 ? false : true;
      a1CB.Checked = ((payload[0] & 0x02)) == 0 ? false : true;
      a2CB.Checked = ((payload[0] & 0x04)) == 0 ? false : true;
      a3CB.Checked = ((payload[0] & 0x08)) == 0 ? false : true;
      // Big-endian 16-bit count times 0.005, e.g. bytes 0x01,0x2C give 300 * 0.005 = 1.500, shown
      // beside the l/h label.
      double reagentConsumption = ((payload[1] << 8) | payload[2]) * 0.005;
      double demandedConsumption = ((payload[3] << 8) | payload[4]) * 0.005;
      // Byte scaled to a percentage: 255 gives 100.0 and 128 gives 50.2 after formatting.
      double tankLevel = payload[5] * 100.0 / 255;
      // The four bytes are joined big-endian; the casts to long keep a byte 6 of 0x80 or more from
      // making the result negative, as a shift by 24 on an int would.
      long engineRunTime = ((long)payload[6] << 24) | ((long)payload[7] << 16) | ((long)payload[8] << 8) | payload[9];
      // A value whose flag bit is clear shows N/A whatever its decoded number.
      this.val0TF.Text = (this.a0CB.Checked) ? String.Format("{0:0.000} ", reagentConsumption) : "N/A";
      this.val1TF.Text = (this.a1CB.Checked) ? String.Format("{0:0.000} ", demandedConsumption) : "N/A";
      this.val2TF.Text = (this.a2CB.Checked) ? String.Format("{0:0.0} ", tankLevel) : "N/A";
      this.val3TF.Text = (this.a3CB.Checked) ? engineRunTime.ToString() : "N/A";
    }
  }
}
