/*
 * CheckBox that carries the pidgroup.pidlist entry it stands for, which request building reads.
 */
using System.Windows.Forms;
using CanApp.DataMgmt.XmlClass;


namespace CanApp
{
    #region PidCheckBox
    public class PidCheckBox : CheckBox
    {
        public pidgroup.pidlist pid;

        public PidCheckBox()
            : base()
        {
        }
    }
    #endregion
}
