/*
 * Shows two turbocharger speeds as big-endian words times 10 rpm, so 0x2E 0xE0 reads 120000; bits
 * 0 and 1 of the first byte mark support.
 */
namespace CanApp.Data
{
    public class TurboRpmInfo : PidInfoControl
    {
        public TurboRpmInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Turbocharger A", "rpm");
            addValue("Turbocharger B", "rpm");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 5);
            setValue(0, bit(payload[0], 0), (word(payload, 1) * 10).ToString());
            setValue(1, bit(payload[0], 1), (word(payload, 3) * 10).ToString());
        }
    }
}
