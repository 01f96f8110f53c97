/*
 * Shows an inducement level followed by five counters. The level row has no check box, so it is
 * set by text alone.
 */
namespace CanApp.Data
{
    public class NoxControlInducementInfo : PidInfoControl
    {
        public NoxControlInducementInfo(string heading) : base(heading)
        {
            addStatus("Inducement level", false);
            addHeader("Supported");
            addValue("Reagent quality counter", "h");
            addValue("Reagent consumption counter", "h");
            addValue("Dosing counter", "h");
            addValue("EGR valve counter", "h");
            addValue("Monitoring system counter", "h");
        }

        // A bits 0-1: inducement level, B: counter support bits, C-L: five counters.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 12);
            // getLevelStr keeps only the low two bits, so the upper bits of byte A are ignored.
            setText(0, getLevelStr(payload[0]));
            for (int i = 0; i < 5; i++)
            {
                // Counters start at row 1, after the level row. Each is a raw big-endian word, and
                // counter i reads bytes 2 + 2i and 3 + 2i, so counter 4 reads bytes 10 and 11.
                setValue(1 + i, bit(payload[1], i), word(payload, 2 + 2 * i).ToString());
            }
        }

        private static string getLevelStr(int level)
        {
            switch (level & 3)
            {
                case 1: return "Warning";
                case 2: return "Low-level inducement";
                case 3: return "Severe inducement";
                default: return "Inactive";
            }
        }
    }
}
