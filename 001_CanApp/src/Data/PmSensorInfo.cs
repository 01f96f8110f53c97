/*
 * Shows PM concentration and active state for two banks, with each bank's single support bit
 * driving both of its rows.
 */
namespace CanApp.Data
{
    public class PmSensorInfo : PidInfoControl
    {
        public PmSensorInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("PM concentration bank 1, sensor 1", "mg/m³");
            addStatus("Bank 1, sensor 1 status", false);
            addValue("PM concentration bank 2, sensor 1", "mg/m³");
            addStatus("Bank 2, sensor 1 status", false);
        }

        // A: support, B: bank 1 active bit, C-D: bank 1 concentration, E, F-G: the same for bank 2.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 7);
            // Each bank takes three bytes, so pass i = 1 reads its status at byte 4 and its word
            // at bytes 5-6.
            for (int i = 0; i < 2; i++)
            {
                bool supported = bit(payload[0], i);
                // The scale is 0.0125 mg/m³ per bit, so a word of 800 shows 10.00.
                setValue(2 * i, supported, (word(payload, 2 + 3 * i) * 0.0125).ToString("0.00"));
                setValue(2 * i + 1, supported, bit(payload[1 + 3 * i], 0) ? "Active" : "Inactive");
            }
        }
    }
}
