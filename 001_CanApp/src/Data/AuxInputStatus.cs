/*
 * Shows auxiliary input status in one of two layouts chosen by the basic flag at construction: a
 * single PTO row, or a header plus four rows that each have a support check box. setData reads its
 * byte offsets and row indexes by the same flag, so the payload must suit the layout chosen.
 */
namespace CanApp.Data
{
    public class AuxInputStatus : PidInfoControl
    {
        private readonly bool basic;

        public AuxInputStatus(string heading, bool basic) : base(heading)
        {
            this.basic = basic;
            // The basic row is built without a check box, so setValue on row 0 only writes its
            // text.
            if (basic)
            {
                addStatus("Power Take Off (PTO)", false);
            }
            else
            {
                addHeader("Supported");
                addStatus("Power Take Off (PTO)", true);
                addStatus("Automatic transmission", true);
                addStatus("Manual transmission", true);
                addStatus("Glow plug lamp", true);
            }
        }

        // PID 1E: A0 PTO status. PID 65: A support bits, B status bits.
        public void setData(byte[] payload)
        {
            payload = pad(payload, basic ? 1 : 2);
            // In basic mode support is fixed at 0x01, so bit 0 always reads as supported and row 0
            // never shows "N/A".
            int support = basic ? 0x01 : payload[0];
            int status = basic ? payload[0] : payload[1];
            setValue(0, bit(support, 0), bit(status, 0) ? "Active" : "Inactive");
            if (!basic)
            {
                setValue(1, bit(support, 1), bit(status, 1) ? "Drive/Reverse" : "Park/Neutral");
                setValue(2, bit(support, 2), bit(status, 2) ? "Gear engaged" : "Neutral and/or clutch in");
                setValue(3, bit(support, 3), bit(status, 3) ? "On" : "Off");
            }
        }
    }
}
