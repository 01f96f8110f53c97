/*
 * Shows commanded pressure, actual pressure and temperature for fuel rail systems A and B,
 * stepping three rows per system.
 */
namespace CanApp.Data
{
    public class FuelPressureInfo : PidInfoControl
    {
        public FuelPressureInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Commanded fuel rail pressure A", "kPa");
            addValue("Fuel rail pressure A", "kPa");
            addValue("Fuel rail temperature A", "°C");
            addValue("Commanded fuel rail pressure B", "kPa");
            addValue("Fuel rail pressure B", "kPa");
            addValue("Fuel rail temperature B", "°C");
        }

        // B-C, D-E, F: system A; G-H, I-J, K: system B.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 11);
            for (int i = 0; i < 6; i += 3)
            {
                // Each system takes five payload bytes, so pass i = 0 reads bytes 1-5 and pass i =
                // 3 reads bytes 6-10; the support bits still follow the row numbers, bits 0-5.
                int offset = i / 3 * 5;
                // Pressures are words at 10 kPa per bit, so 0x03 0xE8 reads 10000.
                setValue(i, bit(payload[0], i), (word(payload, 1 + offset) * 10).ToString());
                setValue(i + 1, bit(payload[0], i + 1), (word(payload, 3 + offset) * 10).ToString());
                // The temperature is one byte offset by 40, so a raw 120 reads 80.
                setValue(i + 2, bit(payload[0], i + 2), (payload[5 + offset] - 40).ToString());
            }
        }
    }
}
