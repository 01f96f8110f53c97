/*
 * Shows ten timer rows for five EI-AECD entries. Each update renumbers the labels from baseNum,
 * and each entry's support comes from one bit of the first byte.
 */
namespace CanApp.Data
{
    public class AuxiliaryEmissionControlDeviceInfo : PidInfoControl
    {
        public AuxiliaryEmissionControlDeviceInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            for (int i = 0; i < 10; i++)
            {
                addValue("EI-AECD #" + (1 + i / 2) + " timer " + (i % 2 + 1), "s");
            }
        }

        // A0-A4: EI-AECD baseNum to baseNum + 4 supported; then two 4-byte timers for each.
        public void setData(byte[] payload, int baseNum)
        {
            payload = pad(payload, 41);
            // Row i belongs to entry i / 2 and timer i % 2 + 1, so rows 0 and 1 share support bit
            // 0; with baseNum 6, row 3 is labeled "EI-AECD #7 timer 2" and reads bytes 13-16.
            for (int i = 0; i < 10; i++)
            {
                setLabel(i, "EI-AECD #" + (baseNum + i / 2) + " timer " + (i % 2 + 1));
                setValue(i, bit(payload[0], i / 2), dword(payload, 1 + 4 * i).ToString());
            }
        }
    }
}
