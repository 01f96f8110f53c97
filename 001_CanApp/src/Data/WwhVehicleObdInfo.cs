/*
 * Shows the vehicle MI status and MI activation time; its static MI status decoder is shared with
 * WwhEcuObdInfo.
 */
namespace CanApp.Data
{
    public class WwhVehicleObdInfo : PidInfoControl
    {
        public WwhVehicleObdInfo(string heading) : base(heading)
        {
            addStatus("Vehicle MI status", false);
            addValue("Vehicle MI activation time", "h", false);
        }

        // A bits 0-1: discriminatory MI status, B-C: MI time.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 3);
            setText(0, miStatus(payload[0]));
            setText(1, word(payload, 1).ToString());
        }

        /// <summary>
        /// Only the low two bits count, so 0x07 gives 3, Continuous MI, while 0x04 gives 0, Off.
        /// </summary>
        internal static string miStatus(int status)
        {
            switch (status & 3)
            {
                case 1: return "On-demand MI";
                case 2: return "Short MI";
                case 3: return "Continuous MI";
                default: return "Off";
            }
        }
    }
}
