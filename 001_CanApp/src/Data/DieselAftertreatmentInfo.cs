/*
 * Decodes a diesel aftertreatment payload into four status rows and three value rows, with bit i
 * of the first byte marking row i supported. A short payload is zero-filled to seven bytes, so its
 * missing bytes read as inactive or zero.
 */
namespace CanApp.Data
{
    public class DieselAftertreatmentInfo : PidInfoControl
    {
        public DieselAftertreatmentInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addStatus("DPF regeneration", true);
            addStatus("DPF regeneration type", true);
            addStatus("NOx adsorber regeneration", true);
            addStatus("NOx adsorber desulfurization", true);
            addValue("Normalized trigger for DPF regeneration", "%");
            addValue("Average time between DPF regenerations", "min");
            addValue("Average distance between DPF regenerations", "km");
        }

        // A: support, B: status bits 0-3, C: trigger, D-E: time, F-G: distance.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 7);
            // Row 1 reports the regeneration type, so a clear bit reads "Passive" rather than
            // "Inactive".
            setValue(0, bit(payload[0], 0), bit(payload[1], 0) ? "Active" : "Inactive");
            setValue(1, bit(payload[0], 1), bit(payload[1], 1) ? "Active" : "Passive");
            setValue(2, bit(payload[0], 2), bit(payload[1], 2) ? "Active" : "Inactive");
            setValue(3, bit(payload[0], 3), bit(payload[1], 3) ? "Active" : "Inactive");
            // Integer math scales the trigger to 0-100 and truncates: a raw 128 gives 12800 / 255
            // = 50.
            setValue(4, bit(payload[0], 4), (payload[2] * 100 / 255).ToString());
            // Time and distance are shown as raw big-endian words with no scaling.
            setValue(5, bit(payload[0], 5), word(payload, 3).ToString());
            setValue(6, bit(payload[0], 6), word(payload, 5).ToString());
        }
    }
}
