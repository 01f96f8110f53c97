/*
 * Shows inlet and outlet DPF temperatures for two banks. Each is a big-endian word in tenths of a
 * degree, minus 40.
 */
namespace CanApp.Data
{
    public class DpfTemperatureInfo : PidInfoControl
    {
        public DpfTemperatureInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Bank 1 inlet temperature", "°C");
            addValue("Bank 1 outlet temperature", "°C");
            addValue("Bank 2 inlet temperature", "°C");
            addValue("Bank 2 outlet temperature", "°C");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 9);
            for (int i = 0; i < 4; i++)
            {
                // For example, bytes 0x0F 0xA0 give 4000 / 10.0 - 40 = 360.0 °C.
                setValue(i, bit(payload[0], i), (word(payload, 1 + 2 * i) / 10.0 - 40).ToString("0.0"));
            }
        }
    }
}
