/*
 * Shows the status of two fuel systems, one byte each. Neither row has a support check box, so
 * only its text is set.
 */
namespace CanApp.Data
{
    public class FuelSystemStatus : PidInfoControl
    {
        public FuelSystemStatus(string heading) : base(heading)
        {
            addStatus("Fuel system 1", false);
            addStatus("Fuel system 2", false);
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 2);
            // A zero byte means the system is absent and shows "N/A"; any other byte is named by
            // getStatusStr.
            setValue(0, payload[0] != 0, getStatusStr(payload[0]));
            setValue(1, payload[1] != 0, getStatusStr(payload[1]));
        }

        /// <summary>
        /// Only the single-bit codes 0x01-0x10 have names; any other nonzero value, including a
        /// combination such as 0x03, shows as "Invalid: 0x03".
        /// </summary>
        private static string getStatusStr(byte status)
        {
            switch (status)
            {
                case 0x01: return "Open loop, engine not warm";
                case 0x02: return "Closed loop, O2 sensor feedback";
                case 0x04: return "Open loop, engine load or fuel cut";
                case 0x08: return "Open loop, system failure";
                case 0x10: return "Closed loop, feedback fault";
                default: return "Invalid: 0x" + status.ToString("X2");
            }
        }
    }
}
