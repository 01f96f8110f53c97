/*
 * Maps a bool array to check boxes indexed like Protocols.protocols and back; the caller reads
 * selected after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace CanApp.DataMgmt
{
    /// <summary>
    /// Selects the protocols a parameter applies to, one check box a protocol of Protocols.protocols.
    /// </summary>
    public class ProtocolsEditor : Form
    {
        private CheckedListBox protocolsCLB;

        private Button okButton;
        private Button cancelButton;

        public ProtocolsEditor(bool[] selected)
        {
            InitializeComponent();
            // Items are added after InitializeComponent, which creates the list box.
            for (int i = 0; i < Protocols.protocols.Length; i++)
            {
                // A shorter selected array leaves the remaining boxes unchecked; entries past the
                // protocol count are ignored.
                protocolsCLB.Items.Add(Protocols.protocols[i].name, i < selected.Length && selected[i]);
            }
        }

        public bool[] selected
        {
            get
            {
                // The length follows the item count, not the array given to the constructor, so
                // the two can differ.
                bool[] result = new bool[protocolsCLB.Items.Count];
                foreach (int index in protocolsCLB.CheckedIndices)
                {
                    result[index] = true;
                }
                return result;
            }
        }

        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.protocolsCLB = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(116, 166);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 166);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // protocolsCLB
            // 
            this.protocolsCLB.CheckOnClick = true;
            this.protocolsCLB.Location = new System.Drawing.Point(12, 12);
            this.protocolsCLB.Name = "protocolsCLB";
            this.protocolsCLB.Size = new System.Drawing.Size(260, 148);
            // 
            // ProtocolsEditor
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 201);
            this.Controls.Add(this.protocolsCLB);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProtocolsEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Protocols";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
