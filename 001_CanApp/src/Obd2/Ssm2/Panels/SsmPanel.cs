/*
 * Shows the result of an SSM init on its own tab. The button sends an SSM_INIT message through the
 * owning Obd2Form. handleSsmInitResponse fills the read-only ECU id and ROM id boxes, lists one
 * capability for each set bit of the flag bytes and logs a summary through the form's parent.
 */
using System;
using System.Windows.Forms;

using CanApp.DataMgmt;
using XmlClass = CanApp.DataMgmt.XmlClass;

namespace CanApp.Obd2.Ssm2.Panels
{
    /// <summary>
    /// The SSM tab: SSM init (AA -> EA ...) shows the ECU id, the ROM id and the capabilities of the ECU.
    /// </summary>
    public class SsmPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Obd2Form parent;

        public SsmPanel(Obd2Form parent, XmlClass.vehicle vehicle)
        {
            this.parent = parent;
            InitializeComponent();
        }

        public void handleSsmInitResponse(uint ecuId, string ecuName, byte[] flags)
        {
            // x6 pads to at least six hex digits, so an id of 0x1234 shows as "0x001234".
            ecuIdTB.Text = string.Format("0x{0:x6}", ecuId);
            romIdTB.Text = ecuName;
            capabilitiesLB.Items.Clear();
            for (int i = 0; i < flags.Length; i++)
            {
                // Bits are read from 7 down to 0. For flags {0x81}, getCapability(0, 7, 1) is
                // listed first, then getCapability(0, 0, 1).
                for (int b = 7; b >= 0; b--)
                {
                    if (((flags[i] >> b) & 1) != 0)
                    {
                        capabilitiesLB.Items.Add(Utils.getCapability(i, b, 1));
                    }
                }
            }
            parent.parent.appendText("SSM init: ECU id " + ecuIdTB.Text + ", ROM id " + ecuName + ", " + capabilitiesLB.Items.Count + " capabilities.\r\n");
        }

        private void ssmInitBT_Click(object sender, EventArgs e)
        {
            // Only sends the request; nothing here waits for the reply or touches the fields.
            parent.sendMsg(new TxMsg(TxMsg.SSM_INIT));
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
            this.ssmInitBT = new System.Windows.Forms.Button();
            this.ecuIdLabel = new System.Windows.Forms.Label();
            this.ecuIdTB = new System.Windows.Forms.TextBox();
            this.romIdLabel = new System.Windows.Forms.Label();
            this.romIdTB = new System.Windows.Forms.TextBox();
            this.capabilitiesLabel = new System.Windows.Forms.Label();
            this.capabilitiesLB = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // ssmInitBT
            // 
            this.ssmInitBT.Location = new System.Drawing.Point(3, 3);
            this.ssmInitBT.Name = "ssmInitBT";
            this.ssmInitBT.Size = new System.Drawing.Size(108, 23);
            this.ssmInitBT.TabIndex = 0;
            this.ssmInitBT.Text = "SSM Init";
            this.ssmInitBT.UseVisualStyleBackColor = true;
            this.ssmInitBT.Click += new System.EventHandler(this.ssmInitBT_Click);
            // 
            // ecuIdLabel
            // 
            this.ecuIdLabel.AutoSize = true;
            this.ecuIdLabel.Location = new System.Drawing.Point(3, 40);
            this.ecuIdLabel.Name = "ecuIdLabel";
            this.ecuIdLabel.Size = new System.Drawing.Size(45, 13);
            this.ecuIdLabel.TabIndex = 1;
            this.ecuIdLabel.Text = "ECU Id:";
            // 
            // ecuIdTB
            // 
            this.ecuIdTB.Location = new System.Drawing.Point(80, 37);
            this.ecuIdTB.Name = "ecuIdTB";
            this.ecuIdTB.ReadOnly = true;
            this.ecuIdTB.Size = new System.Drawing.Size(150, 20);
            this.ecuIdTB.TabIndex = 2;
            // 
            // romIdLabel
            // 
            this.romIdLabel.AutoSize = true;
            this.romIdLabel.Location = new System.Drawing.Point(3, 66);
            this.romIdLabel.Name = "romIdLabel";
            this.romIdLabel.Size = new System.Drawing.Size(46, 13);
            this.romIdLabel.TabIndex = 3;
            this.romIdLabel.Text = "ROM Id:";
            // 
            // romIdTB
            // 
            this.romIdTB.Location = new System.Drawing.Point(80, 63);
            this.romIdTB.Name = "romIdTB";
            this.romIdTB.ReadOnly = true;
            this.romIdTB.Size = new System.Drawing.Size(150, 20);
            this.romIdTB.TabIndex = 4;
            // 
            // capabilitiesLabel
            // 
            this.capabilitiesLabel.AutoSize = true;
            this.capabilitiesLabel.Location = new System.Drawing.Point(3, 95);
            this.capabilitiesLabel.Name = "capabilitiesLabel";
            this.capabilitiesLabel.Size = new System.Drawing.Size(63, 13);
            this.capabilitiesLabel.TabIndex = 5;
            this.capabilitiesLabel.Text = "Capabilities:";
            // 
            // capabilitiesLB
            // 
            this.capabilitiesLB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.capabilitiesLB.IntegralHeight = false;
            this.capabilitiesLB.Location = new System.Drawing.Point(80, 95);
            this.capabilitiesLB.Name = "capabilitiesLB";
            this.capabilitiesLB.Size = new System.Drawing.Size(1030, 506);
            this.capabilitiesLB.TabIndex = 6;
            // 
            // SsmPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ssmInitBT);
            this.Controls.Add(this.ecuIdLabel);
            this.Controls.Add(this.ecuIdTB);
            this.Controls.Add(this.romIdLabel);
            this.Controls.Add(this.romIdTB);
            this.Controls.Add(this.capabilitiesLabel);
            this.Controls.Add(this.capabilitiesLB);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "SsmPanel";
            this.Size = new System.Drawing.Size(1116, 607);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Button ssmInitBT;
        private Label ecuIdLabel;
        private TextBox ecuIdTB;
        private Label romIdLabel;
        private TextBox romIdTB;
        private Label capabilitiesLabel;
        private ListBox capabilitiesLB;

        #endregion
    }
}
