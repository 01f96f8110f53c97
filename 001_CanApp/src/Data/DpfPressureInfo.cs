/*
 * Shows DPF delta, inlet and outlet pressures, each a big-endian word at 0.01 kPa per bit, with
 * bits 0-2 of the first byte marking support.
 */
namespace CanApp.Data
{
    public class DpfPressureInfo : PidInfoControl
    {
        public DpfPressureInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("DPF delta pressure", "kPa");
            addValue("DPF inlet pressure", "kPa");
            addValue("DPF outlet pressure", "kPa");
        }

        // B-C: signed delta pressure.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 7);
            // The cast to short reads the delta as two's complement, so 0xFF 0x38 is -200 and
            // shows -2.00; the inlet and outlet words stay unsigned.
            setValue(0, bit(payload[0], 0), ((short)word(payload, 1) * 0.01).ToString("0.00"));
            setValue(1, bit(payload[0], 1), (word(payload, 3) * 0.01).ToString("0.00"));
            setValue(2, bit(payload[0], 2), (word(payload, 5) * 0.01).ToString("0.00"));
        }
    }
}
