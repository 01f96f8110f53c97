/*
 * Shows compressor inlet pressures A and B as raw bytes in kPa, with no scaling or offset; bits 0
 * and 1 of the first byte mark each sensor supported.
 */
namespace CanApp.Data
{
    public class TurboInletPressureInfo : PidInfoControl
    {
        public TurboInletPressureInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Compressor inlet pressure sensor A", "kPa");
            addValue("Compressor inlet pressure sensor B", "kPa");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 3);
            setValue(0, bit(payload[0], 0), payload[1].ToString());
            setValue(1, bit(payload[0], 1), payload[2].ToString());
        }
    }
}
