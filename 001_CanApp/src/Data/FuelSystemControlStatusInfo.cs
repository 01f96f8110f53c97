/*
 * Shows four fuel system controls for each of two fuel systems, eight rows in all. Row i takes
 * label i % 4 and system number i / 4 + 1, so row 5 is "Fuel injection quantity control 2".
 */
namespace CanApp.Data
{
    public class FuelSystemControlStatusInfo : PidInfoControl
    {
        private static readonly string[] controls = { "Fuel pressure control", "Fuel injection quantity control", "Fuel injection timing control", "Idle fuel balance/contribution control" };

        public FuelSystemControlStatusInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            for (int i = 0; i < 8; i++)
            {
                addStatus(controls[i % 4] + " " + (i / 4 + 1), true);
            }
        }

        // A: support bits, B: the same bits, 1 = closed loop.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 2);
            for (int i = 0; i < 8; i++)
            {
                // Bit i of both bytes maps to row i, in the same order as the labels built in the
                // constructor.
                setValue(i, bit(payload[0], i), bit(payload[1], i) ? "Closed loop" : "Open loop");
            }
        }
    }
}
