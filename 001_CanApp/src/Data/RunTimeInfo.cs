/*
 * Shows three run-time totals in seconds, each a 4-byte big-endian value read as a long so counts
 * above 2^31 stay positive; bits 0-2 of the first byte mark support.
 */
namespace CanApp.Data
{
    public class RunTimeInfo : PidInfoControl
    {
        public RunTimeInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Total engine run time", "s");
            addValue("Total idle run time", "s");
            addValue("Total run time with PTO active", "s");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 13);
            for (int i = 0; i < 3; i++)
            {
                setValue(i, bit(payload[0], i), dword(payload, 1 + 4 * i).ToString());
            }
        }
    }
}
