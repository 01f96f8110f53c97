/*
 * Shows four flags from the low four bits of a single byte as check boxes only, with no value
 * column; bit 2 set checks the carve-out row.
 */
namespace CanApp.Data
{
    public class PmNteInfo : PidInfoControl
    {
        public PmNteInfo(string heading) : base(heading)
        {
            addCheckBox("Inside PM control area");
            addCheckBox("Outside PM control area");
            addCheckBox("Inside manufacturer-specific PM NTE carve-out area");
            addCheckBox("NTE deficiency for PM active area");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 1);
            for (int i = 0; i < 4; i++)
            {
                setCheck(i, bit(payload[0], i));
            }
        }
    }
}
