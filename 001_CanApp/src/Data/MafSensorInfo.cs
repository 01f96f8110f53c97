/*
 * Shows two mass air flow readings as big-endian words at 1/32 g/s per bit, so 0x01 0x40 reads
 * 10.00; bits 0 and 1 of the first byte mark each sensor supported.
 */
namespace CanApp.Data
{
    public class MafSensorInfo : PidInfoControl
    {
        public MafSensorInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Mass air flow sensor A", "g/s");
            addValue("Mass air flow sensor B", "g/s");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 5);
            setValue(0, bit(payload[0], 0), (word(payload, 1) / 32.0).ToString("0.00"));
            setValue(1, bit(payload[0], 1), (word(payload, 3) / 32.0).ToString("0.00"));
        }
    }
}
