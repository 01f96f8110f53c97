/*
 * Shows four exhaust gas temperatures labeled from startSensor, so startSensor 5 gives sensors 5
 * to 8. Each is a big-endian word in tenths of a degree, minus 40.
 */
namespace CanApp.Data
{
    public class EgtInfo : PidInfoControl
    {
        public EgtInfo(string heading, int startSensor) : base(heading)
        {
            addHeader("Supported");
            for (int i = 0; i < 4; i++)
            {
                addValue("Sensor " + (startSensor + i), "°C");
            }
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 9);
            for (int i = 0; i < 4; i++)
            {
                setValue(i, bit(payload[0], i), (word(payload, 1 + 2 * i) / 10.0 - 40).ToString("0.0"));
            }
        }
    }
}
