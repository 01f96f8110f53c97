/*
 * Shows the ECU's MI status, MI activation time and B1 counter, reusing the MI status decoding of
 * WwhVehicleObdInfo.
 */
namespace CanApp.Data
{
    public class WwhEcuObdInfo : PidInfoControl
    {
        public WwhEcuObdInfo(string heading) : base(heading)
        {
            addStatus("ECU MI status", false);
            addValue("ECU MI activation time", "h", false);
            addValue("ECU B1 counter", "h", false);
        }

        // A bits 0-1: discriminatory MI status, B-C: MI time, D-E: B1 counter.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 5);
            setText(0, WwhVehicleObdInfo.miStatus(payload[0]));
            // Offset 1 reads bytes B-C; offset 3 below reads D-E.
            setText(1, word(payload, 1).ToString());
            setText(2, word(payload, 3).ToString());
        }
    }
}
