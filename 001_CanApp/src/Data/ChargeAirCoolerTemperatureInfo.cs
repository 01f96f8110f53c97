/*
 * Shows four charge air cooler temperatures, two banks of two sensors. Each byte is offset by 40,
 * so a raw 0 reads -40 °C and 255 reads 215 °C; bit i of the first byte marks row i supported.
 */
namespace CanApp.Data
{
    public class ChargeAirCoolerTemperatureInfo : PidInfoControl
    {
        public ChargeAirCoolerTemperatureInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            for (int i = 0; i < 4; i++)
            {
                addValue("Bank " + (i / 2 + 1) + ", Sensor " + (i % 2 + 1), "°C");
            }
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 5);
            for (int i = 0; i < 4; i++)
            {
                setValue(i, bit(payload[0], i), (payload[1 + i] - 40).ToString());
            }
        }
    }
}
