/*
 * Shows the cumulative continuous MI counter, its supported flag from bit 0 of byte A and its
 * value from bytes B-C.
 */
namespace CanApp.Data
{
    public class WwhObdCountersInfo : PidInfoControl
    {
        public WwhObdCountersInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Cumulative continuous MI counter", "h");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 3);
            setValue(0, bit(payload[0], 0), word(payload, 1).ToString());
        }
    }
}
