/*
 * Shows PM sensor output and operating state for two banks, with each bank's support bit driving
 * both of its rows.
 */
namespace CanApp.Data
{
    public class PmSensorOutputInfo : PidInfoControl
    {
        public PmSensorOutputInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("PM sensor output bank 1, sensor 1", "%");
            addStatus("Bank 1, sensor 1 status", false);
            addValue("PM sensor output bank 2, sensor 1", "%");
            addStatus("Bank 2, sensor 1 status", false);
        }

        // A: support, B: bank 1 status bits, C-D: bank 1 signed output, E, F-G: the same for bank 2.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 7);
            for (int i = 0; i < 2; i++)
            {
                bool supported = bit(payload[0], i);
                byte status = payload[1 + 3 * i];
                // The output word is signed: 0xFF 0x9C is -100 and shows -1.00.
                setValue(2 * i, supported, ((short)word(payload, 2 + 3 * i) * 0.01).ToString("0.00"));
                // Bit 1 adds ", regenerating" whether or not bit 0 is set, so status 0x02 reads
                // "Not operating, regenerating".
                setValue(2 * i + 1, supported, (bit(status, 0) ? "Operating" : "Not operating") + (bit(status, 1) ? ", regenerating" : ""));
            }
        }
    }
}
