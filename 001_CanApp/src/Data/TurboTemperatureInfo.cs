/*
 * Shows compressor and turbine temperatures, mixing one-byte and word encodings, both offset by 40
 * °C, with bits 0-3 of the first byte marking support.
 */
namespace CanApp.Data
{
    public class TurboTemperatureInfo : PidInfoControl
    {
        public TurboTemperatureInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Compressor inlet temperature", "°C");
            addValue("Compressor outlet temperature", "°C");
            addValue("Turbine inlet temperature", "°C");
            addValue("Turbine outlet temperature", "°C");
        }

        // B, C: 1 °C per bit; D-E, F-G: 0.1 °C per bit.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 7);
            // A raw byte of 65 gives 25 °C.
            setValue(0, bit(payload[0], 0), (payload[1] - 40).ToString());
            setValue(1, bit(payload[0], 1), (payload[2] - 40).ToString());
            // A word of 0x1C 0x20 is 7200, which gives 680.0 °C.
            setValue(2, bit(payload[0], 2), (word(payload, 3) / 10.0 - 40).ToString("0.0"));
            setValue(3, bit(payload[0], 3), (word(payload, 5) / 10.0 - 40).ToString("0.0"));
        }
    }
}
