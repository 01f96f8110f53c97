/*
 * Shows two coolant temperatures from bytes 1 and 2, each offset by 40 °C, so a raw 130 reads 90;
 * bits 0 and 1 of byte 0 mark each sensor supported.
 */
namespace CanApp.Data
{
    public class CoolantSensorInfo : PidInfoControl
    {
        public CoolantSensorInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Engine coolant temperature sensor 1", "°C");
            addValue("Engine coolant temperature sensor 2", "°C");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 3);
            for (int i = 0; i < 2; i++)
            {
                setValue(i, bit(payload[0], i), (payload[1 + i] - 40).ToString());
            }
        }
    }
}
