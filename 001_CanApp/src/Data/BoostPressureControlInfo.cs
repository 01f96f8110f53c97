/*
 * Decodes a boost pressure payload into four pressure rows and two control-status rows, each with
 * a support check box driven by one bit of the first byte.
 */
namespace CanApp.Data
{
    public class BoostPressureControlInfo : PidInfoControl
    {
        public BoostPressureControlInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Commanded boost pressure A", "kPa");
            addValue("Boost pressure sensor A", "kPa");
            addValue("Commanded boost pressure B", "kPa");
            addValue("Boost pressure sensor B", "kPa");
            addStatus("Boost pressure control A status", true);
            addStatus("Boost pressure control B status", true);
        }

        // B-I: four pressures, J: bits 0-1 status A, bits 2-3 status B.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 10);
            for (int i = 0; i < 4; i++)
            {
                // Each pressure is a big-endian word divided by 32, so bytes 0x0C 0x80 give 3200 /
                // 32 = 100.00.
                setValue(i, bit(payload[0], i), (word(payload, 1 + 2 * i) / 32.0).ToString("0.00"));
            }
            setValue(4, bit(payload[0], 4), controlStatus(payload[9]));
            // Shifting by two moves status B's bits into the low two bits that controlStatus masks
            // with 3.
            setValue(5, bit(payload[0], 5), controlStatus(payload[9] >> 2));
        }
    }
}
