/*
 * Decodes the VGT control PID into four position rows and two control status rows, each paired
 * with the bit of byte A at its row index.
 */
namespace CanApp.Data
{
    public class VgtControlInfo : PidInfoControl
    {
        public VgtControlInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Commanded VGT A position", "%");
            addValue("VGT A position", "%");
            addValue("Commanded VGT B position", "%");
            addValue("VGT B position", "%");
            addStatus("VGT A control status", true);
            addStatus("VGT B control status", true);
        }

        // B-E: four positions, F: bits 0-1 status A, bits 2-3 status B.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 6);
            for (int i = 0; i < 4; i++)
            {
                // Integer scaling of 0-255 to 0-100 truncates: a raw 128 gives 12800 / 255 = 50,
                // and 255 gives 100.
                setValue(i, bit(payload[0], i), (payload[1 + i] * 100 / 255).ToString());
            }
            setValue(4, bit(payload[0], 4), controlStatus(payload[5]));
            // Shifting right by 2 moves status B's bits 2-3 down to where status A's bits sit.
            setValue(5, bit(payload[0], 5), controlStatus(payload[5] >> 2));
        }
    }
}
