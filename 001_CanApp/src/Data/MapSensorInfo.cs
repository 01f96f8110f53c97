/*
 * Shows two intake manifold pressures as big-endian words divided by 32, so 0x0C 0x80 reads 100.00
 * kPa; bits 0 and 1 of the first byte mark sensors A and B supported.
 */
namespace CanApp.Data
{
    public class MapSensorInfo : PidInfoControl
    {
        public MapSensorInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Intake manifold absolute pressure A", "kPa");
            addValue("Intake manifold absolute pressure B", "kPa");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 5);
            setValue(0, bit(payload[0], 0), (word(payload, 1) / 32.0).ToString("0.00"));
            setValue(1, bit(payload[0], 1), (word(payload, 3) / 32.0).ToString("0.00"));
        }
    }
}
