/*
 * Shows commanded, actual and error percentages for EGR A and B. The loop steps by three, so each
 * pass fills one system's three rows from three bytes.
 */
namespace CanApp.Data
{
    public class EgrInfo : PidInfoControl
    {
        public EgrInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Commanded EGR A", "%");
            addValue("Actual EGR A", "%");
            addValue("EGR A error", "%");
            addValue("Commanded EGR B", "%");
            addValue("Actual EGR B", "%");
            addValue("EGR B error", "%");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 7);
            for (int i = 0; i < 6; i += 3)
            {
                // Commanded and actual values scale 0-255 to 0-100 with integer truncation.
                setValue(i, bit(payload[0], i), (payload[1 + i] * 100 / 255).ToString());
                setValue(i + 1, bit(payload[0], i + 1), (payload[2 + i] * 100 / 255).ToString());
                // The error is centered on 128: a raw 64 gives -64 * 100 / 128 = -50, and a raw
                // 255 gives 99.
                setValue(i + 2, bit(payload[0], i + 2), ((payload[3 + i] - 128) * 100 / 128).ToString());
            }
        }
    }
}
