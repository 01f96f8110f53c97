/*
 * Shows six intake air temperatures, three sensors for each of two banks, so row 4 is "Bank 2,
 * Sensor 2"; each byte is offset by 40 °C.
 */
namespace CanApp.Data
{
    public class IatSensorInfo : PidInfoControl
    {
        public IatSensorInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            for (int i = 0; i < 6; i++)
            {
                addValue("Bank " + (i / 3 + 1) + ", Sensor " + (i % 3 + 1), "°C");
            }
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 7);
            for (int i = 0; i < 6; i++)
            {
                setValue(i, bit(payload[0], i), (payload[1 + i] - 40).ToString());
            }
        }
    }
}
