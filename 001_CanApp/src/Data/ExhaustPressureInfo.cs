/*
 * Shows exhaust pressure for two banks, each an unsigned big-endian word at 0.01 kPa per bit, so
 * 0x27 0x10 reads 100.00; bits 0 and 1 of the first byte mark support.
 */
namespace CanApp.Data
{
    public class ExhaustPressureInfo : PidInfoControl
    {
        public ExhaustPressureInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Exhaust pressure bank 1", "kPa");
            addValue("Exhaust pressure bank 2", "kPa");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 5);
            setValue(0, bit(payload[0], 0), (word(payload, 1) * 0.01).ToString("0.00"));
            setValue(1, bit(payload[0], 1), (word(payload, 3) * 0.01).ToString("0.00"));
        }
    }
}
