/*
 * Shows four NOx concentrations, two sensors in each of two banks, as raw big-endian words in ppm;
 * bit i of the first byte marks row i supported.
 */
namespace CanApp.Data
{
    public class NoxSensorInfo : PidInfoControl
    {
        public NoxSensorInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            for (int i = 0; i < 4; i++)
            {
                addValue("NOx concentration bank " + (i / 2 + 1) + ", sensor " + (i % 2 + 1), "ppm");
            }
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 9);
            for (int i = 0; i < 4; i++)
            {
                setValue(i, bit(payload[0], i), word(payload, 1 + 2 * i).ToString());
            }
        }
    }
}
