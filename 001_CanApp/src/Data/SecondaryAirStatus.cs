/*
 * Shows the commanded secondary air status from one byte, in a row with no support check box.
 */
namespace CanApp.Data
{
    public class SecondaryAirStatus : PidInfoControl
    {
        public SecondaryAirStatus(string heading) : base(heading)
        {
            addStatus("Commanded secondary air status", false);
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 1);
            // Zero shows "N/A". getStatusStr names only the single-bit codes 0x01-0x08, and any
            // other nonzero value, such as 0x06, shows as "Invalid: 0x06".
            setValue(0, payload[0] != 0, getStatusStr(payload[0]));
        }

        private static string getStatusStr(byte status)
        {
            switch (status)
            {
                case 0x01: return "Upstream of catalytic converter";
                case 0x02: return "Downstream of catalytic converter";
                case 0x04: return "Outside atmosphere or off";
                case 0x08: return "Pump on for diagnostics";
                default: return "Invalid: 0x" + status.ToString("X2");
            }
        }
    }
}
