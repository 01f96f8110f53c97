/*
 * Shows four O2 concentrations followed by four lambdas for the same sensors, so rows 0-3 use
 * support bits 0-3 and rows 4-7 use bits 4-7.
 */
namespace CanApp.Data
{
    public class OxygenSensorWideRangeInfo : PidInfoControl
    {
        public OxygenSensorWideRangeInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            for (int i = 0; i < 4; i++)
            {
                addValue("O2 concentration bank " + (i / 2 + 1) + ", sensor " + (i % 2 + 1), "%");
            }
            for (int i = 0; i < 4; i++)
            {
                addValue("Lambda bank " + (i / 2 + 1) + ", sensor " + (i % 2 + 1), "");
            }
        }

        // B-I: four concentrations (100 / 65535 % per bit), J-Q: four lambdas (1 / 8192 per bit).
        public void setData(byte[] payload)
        {
            payload = pad(payload, 17);
            for (int i = 0; i < 4; i++)
            {
                // A full word 0xFFFF shows 100.00, and 0x8000 shows 50.00.
                setValue(i, bit(payload[0], i), (word(payload, 1 + 2 * i) * 100.0 / 65535).ToString("0.00"));
                // A lambda word of 0x20 0x00 is 8192 and shows 1.000.
                setValue(i + 4, bit(payload[0], i + 4), (word(payload, 9 + 2 * i) / 8192.0).ToString("0.000"));
            }
        }
    }
}
