using System;
using System.Windows.Forms;

namespace CanApp.Obd2
{
    /// <summary>
    /// The Snapshot and Freeze Frame tabs: a scrolling list of the display controls built from the responses.
    /// </summary>
    public class ResultPanel : FlowLayoutPanel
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
            Controls.Add(control);
        }

        public void clear()
        {
            while (Controls.Count > 0)
            {
                Controls[0].Dispose();
            }
        }

        // Obd2Form.simpleData is added to a panel once and then filled: forget it when it goes (clear(), "Clear").
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            if (e.Control == parent.simpleData)
            {
                parent.simpleData = null;
            }
            base.OnControlRemoved(e);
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
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new System.Drawing.Point(3, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Padding = new System.Windows.Forms.Padding(3);
            this.infoLabel.Size = new System.Drawing.Size(1110, 23);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "No data yet: check PIDs in the Vehicle Data tab and click \"Get Data\"; the results are shown here.";
            // 
            // ResultPanel
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.infoLabel);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.Name = "ResultPanel";
            this.Size = new System.Drawing.Size(1116, 607);
            this.WrapContents = false;
            this.ResumeLayout(false);
        }

        private Label infoLabel;

        #endregion
    }
}
