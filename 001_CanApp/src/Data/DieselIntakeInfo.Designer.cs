namespace CanApp.Data
{
  partial class DieselIntakeInfo
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label6 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.val3TF = new System.Windows.Forms.TextBox();
      this.a3CB = new System.Windows.Forms.CheckBox();
      this.val2TF = new System.Windows.Forms.TextBox();
      this.a2CB = new System.Windows.Forms.CheckBox();
      this.label4 = new System.Windows.Forms.Label();
      this.val1TF = new System.Windows.Forms.TextBox();
      this.a1CB = new System.Windows.Forms.CheckBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.val0TF = new System.Windows.Forms.TextBox();
      this.a0CB = new System.Windows.Forms.CheckBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add( this.label6 );
      this.groupBox1.Controls.Add( this.label7 );
      this.groupBox1.Controls.Add( this.label9 );
      this.groupBox1.Controls.Add( this.val3TF );
      this.groupBox1.Controls.Add( this.a3CB );
      this.groupBox1.Controls.Add( this.val2TF );
      this.groupBox1.Controls.Add( this.a2CB );
      this.groupBox1.Controls.Add( this.label4 );
      this.groupBox1.Controls.Add( this.val1TF );
      this.groupBox1.Controls.Add( this.a1CB );
      this.groupBox1.Controls.Add( this.label3 );
      this.groupBox1.Controls.Add( this.label1 );
      this.groupBox1.Controls.Add( this.val0TF );
      this.groupBox1.Controls.Add( this.a0CB );
      this.groupBox1.Location = new System.Drawing.Point( 3, 3 );
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size( 794, 118 );
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "groupBox1";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point( 411, 13 );
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size( 77, 39 );
      this.label6.TabIndex = 23;
      this.label6.Text = "Relative\r\nIntake Air Flow\r\n(%)";
      this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point( 304, 13 );
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size( 77, 39 );
      this.label7.TabIndex = 22;
      this.label7.Text = "Commanded\r\nIntake Air Flow\r\n(%)";
      this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point( 184, 16 );
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size( 77, 39 );
      this.label9.TabIndex = 20;
      this.label9.Text = "Relative\r\nIntake Air Flow\r\nSupported";
      this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // val3TF
      // 
      this.val3TF.Location = new System.Drawing.Point( 391, 81 );
      this.val3TF.Name = "val3TF";
      this.val3TF.ReadOnly = true;
      this.val3TF.Size = new System.Drawing.Size( 100, 20 );
      this.val3TF.TabIndex = 12;
      // 
      // a3CB
      // 
      this.a3CB.AutoSize = true;
      this.a3CB.Enabled = false;
      this.a3CB.Location = new System.Drawing.Point( 216, 84 );
      this.a3CB.Name = "a3CB";
      this.a3CB.Size = new System.Drawing.Size( 15, 14 );
      this.a3CB.TabIndex = 11;
      this.a3CB.UseVisualStyleBackColor = true;
      // 
      // val2TF
      // 
      this.val2TF.Location = new System.Drawing.Point( 285, 81 );
      this.val2TF.Name = "val2TF";
      this.val2TF.ReadOnly = true;
      this.val2TF.Size = new System.Drawing.Size( 100, 20 );
      this.val2TF.TabIndex = 9;
      // 
      // a2CB
      // 
      this.a2CB.AutoSize = true;
      this.a2CB.Enabled = false;
      this.a2CB.Location = new System.Drawing.Point( 113, 87 );
      this.a2CB.Name = "a2CB";
      this.a2CB.Size = new System.Drawing.Size( 15, 14 );
      this.a2CB.TabIndex = 8;
      this.a2CB.UseVisualStyleBackColor = true;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point( 6, 84 );
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size( 40, 13 );
      this.label4.TabIndex = 7;
      this.label4.Text = "EGR B";
      // 
      // val1TF
      // 
      this.val1TF.Location = new System.Drawing.Point( 391, 55 );
      this.val1TF.Name = "val1TF";
      this.val1TF.ReadOnly = true;
      this.val1TF.Size = new System.Drawing.Size( 100, 20 );
      this.val1TF.TabIndex = 6;
      // 
      // a1CB
      // 
      this.a1CB.AutoSize = true;
      this.a1CB.Enabled = false;
      this.a1CB.Location = new System.Drawing.Point( 216, 58 );
      this.a1CB.Name = "a1CB";
      this.a1CB.Size = new System.Drawing.Size( 15, 14 );
      this.a1CB.TabIndex = 5;
      this.a1CB.UseVisualStyleBackColor = true;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point( 6, 58 );
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size( 40, 13 );
      this.label3.TabIndex = 4;
      this.label3.Text = "EGR A";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point( 87, 16 );
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size( 77, 39 );
      this.label1.TabIndex = 2;
      this.label1.Text = "Commanded\r\nIntake Air Flow\r\nSupported";
      this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // val0TF
      // 
      this.val0TF.Location = new System.Drawing.Point( 285, 55 );
      this.val0TF.Name = "val0TF";
      this.val0TF.ReadOnly = true;
      this.val0TF.Size = new System.Drawing.Size( 100, 20 );
      this.val0TF.TabIndex = 1;
      // 
      // a0CB
      // 
      this.a0CB.AutoSize = true;
      this.a0CB.Enabled = false;
      this.a0CB.Location = new System.Drawing.Point( 113, 58 );
      this.a0CB.Name = "a0CB";
      this.a0CB.Size = new System.Drawing.Size( 15, 14 );
      this.a0CB.TabIndex = 0;
      this.a0CB.UseVisualStyleBackColor = true;
      // 
      // DieselIntakeInfo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.groupBox1 );
      this.Name = "DieselIntakeInfo";
      this.Size = new System.Drawing.Size( 800, 128 );
      this.groupBox1.ResumeLayout( false );
      this.groupBox1.PerformLayout();
      this.ResumeLayout( false );

    }

    #endregion

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox val0TF;
    private System.Windows.Forms.CheckBox a0CB;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox val1TF;
    private System.Windows.Forms.CheckBox a1CB;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox val3TF;
    private System.Windows.Forms.CheckBox a3CB;
    private System.Windows.Forms.TextBox val2TF;
    private System.Windows.Forms.CheckBox a2CB;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
  }
}
