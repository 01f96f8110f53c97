/*
 * Dialog that lets the user choose one pid group and one packet mode. The constructor loads the
 * modes from modes.xml, fills the mode combo box and the group list, and preselects the entries
 * that match the current item. OK and double-click both go through validateAndFinishSelection,
 * which succeeds only when both a group and a mode are chosen. Cancel leaves selectedItem null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CanApp.DataMgmt
{
    public partial class PidgroupSelector : Form
    {
        List<XmlClass.vehicle.pidgroup> pidgroups;
        ModeFileAccess modeFileAccess = null;

        /// <summary>
        /// Set only on a successful OK or double-click; a new object, so the caller's list entries
        /// are never changed.
        /// </summary>
        public XmlClass.vehicle.pidgroup selectedItem { get; private set; }

        public PidgroupSelector(CanMain parent, List<XmlClass.vehicle.pidgroup> pidgroups, XmlClass.vehicle.pidgroup currentitem)
        {
            this.pidgroups = pidgroups;
            this.selectedItem = null;

            InitializeComponent();

            /* read all packetmodes info */
            modeFileAccess = new ModeFileAccess(parent, "modes.xml");
            modeFileAccess.load();

            int i = 0;
            int selectedindex = -1;

            int mode = -1;
            try
            {
                // A null currentitem or an unparsable mode throws, which is caught and leaves mode
                // at -1.
                mode = (int)Utils.hexParse(currentitem.mode);
            }
            catch { };

            /* list all modes in combo box */
            i = 0;
            selectedindex = -1;
            foreach (XmlClass.modeitem entry in modeFileAccess.modegroups)
            {
                // Every entry is added in order, so a combo index is also an index into
                // modeFileAccess.modegroups, which validateAndFinishSelection relies on.
                modeCB.Items.Add(entry.mode + " " + entry.name);
                try
                {
                    // An entry whose mode cannot be parsed is still listed but never preselected.
                    // If several entries match, the last one wins.
                    if ((int)(Utils.hexParse(entry.mode)) == mode)
                    {
                        selectedindex = i;
                    }
                } catch { };
                i++;
            }
            /* select last activated item */
            if (selectedindex >= 0)
            {
                modeCB.SelectedIndex = selectedindex;
            }

            /* show all known pidgroups */
            i = 0;
            selectedindex = -1;
            foreach (XmlClass.vehicle.pidgroup pidgroup in pidgroups)
            {
                // Matching is by id alone, and the last matching group wins. List index i lines up
                // with the pidgroups index.
                if ((currentitem != null) && (pidgroup.id == currentitem.id))
                {
                    selectedindex = i;
                }
                pidGroupLB.Items.Add(pidgroup.id + ":" + pidgroup.name);
                i++;
            }
            /* select last activated item */
            if (selectedindex >= 0)
            {
                pidGroupLB.SelectedIndex = selectedindex;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            validateAndFinishSelection();
        }

        private void validateAndFinishSelection()
        {
            int selectedindex = pidGroupLB.SelectedIndex;
            // The bounds check covers no selection (-1) as well as any mismatch between the list
            // box and pidgroups.
            if (selectedindex >= 0 && selectedindex < pidgroups.Count)
            {
                this.selectedItem = new XmlClass.vehicle.pidgroup();
                this.selectedItem.id = pidgroups[selectedindex].id;
                this.selectedItem.name = pidgroups[selectedindex].name;
                // If no mode is selected, the dialog stays open with focus on the combo box and
                // selectedItem already replaced by a partly filled object.
                if (modeCB.SelectedIndex >= 0 && modeCB.SelectedIndex < modeFileAccess.modegroups.Count)
                {
                    this.selectedItem.mode = modeFileAccess.modegroups[modeCB.SelectedIndex].mode;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    MessageBox.Show("No mode selected.", "Incorrect Action", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    modeCB.Focus();
                }
            }
            else
            {
                MessageBox.Show("No item selected.", "Incorrect Action", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                pidGroupLB.Focus();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void pidGroupLB_DoubleClick(object sender, EventArgs e)
        {
            validateAndFinishSelection();
        }
    }
}
