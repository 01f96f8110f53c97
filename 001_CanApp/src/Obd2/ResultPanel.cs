using System;
using System.Windows.Forms;

namespace CanApp.Obd2
{
    /// <summary>
    /// The Snapshot and Freeze Frame tabs: a scrolling list of the display controls built from the responses.
    /// </summary>
    public class ResultPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Obd2Form parent;

        public ResultPanel(Obd2Form parent)
        {
            this.parent = parent;
            InitializeComponent();
        }

        public void add(Control control)
        {
            resultFLP.Controls.Add(control);
        }

        public void clear()
        {
            // Obd2Form.simpleData is added to a panel once and then filled: forget it when it goes.
            if (parent.simpleData != null && resultFLP.Controls.Contains(parent.simpleData))
            {
                parent.simpleData = null;
            }
            while (resultFLP.Controls.Count > 0)
            {
                resultFLP.Controls[0].Dispose();
            }
        }

        public void hideText()
        {
            infoLabel.Visible = false;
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
            this.infoLabel = new System.Windows.Forms.Label();
            this.resultFLP = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoLabel.Location = new System.Drawing.Point(0, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Padding = new System.Windows.Forms.Padding(3);
            this.infoLabel.Size = new System.Drawing.Size(1116, 23);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "No data yet: check PIDs in the Vehicle Data tab and click \"Get Data\"; the results are shown here.";
            // 
            // resultFLP
            // 
            this.resultFLP.AutoScroll = true;
            this.resultFLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultFLP.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.resultFLP.Location = new System.Drawing.Point(0, 23);
            this.resultFLP.Name = "resultFLP";
            this.resultFLP.Size = new System.Drawing.Size(1116, 584);
            this.resultFLP.TabIndex = 1;
            this.resultFLP.WrapContents = false;
            // 
            // ResultPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resultFLP);
            this.Controls.Add(this.infoLabel);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "ResultPanel";
            this.Size = new System.Drawing.Size(1116, 607);
            this.ResumeLayout(false);
        }

        private Label infoLabel;
        private FlowLayoutPanel resultFLP;

        #endregion
    }
}
