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
            showText = false;
            Invalidate();
        }

        // The hint is painted, not a control: "Clear" (Controls.Clear()) removes only the results.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (showText)
            {
                TextRenderer.DrawText(e.Graphics, "No data yet: check PIDs in the Vehicle Data tab and click \"Get Data\"; the results are shown here.", Font, new System.Drawing.Point(6, 6), ForeColor);
            }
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
            this.SuspendLayout();
            // 
            // ResultPanel
            // 
            this.AutoScroll = true;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.Name = "ResultPanel";
            this.Size = new System.Drawing.Size(1116, 607);
            this.WrapContents = false;
            this.ResumeLayout(false);
        }

        private bool showText = true;

        #endregion
    }
}
