/*
 * Shows commanded and relative positions for throttles A and B, one byte each, scaled to 0-100
 * with integer truncation so a raw 200 shows 78; bit i of the first byte marks row i supported.
 */
namespace CanApp.Data
{
    public class ThrottleActuatorInfo : PidInfoControl
    {
        public ThrottleActuatorInfo(string heading) : base(heading)
        {
            addHeader("Supported");
            addValue("Commanded throttle actuator A", "%");
            addValue("Relative throttle A position", "%");
            addValue("Commanded throttle actuator B", "%");
            addValue("Relative throttle B position", "%");
        }

        public void setData(byte[] payload)
        {
            payload = pad(payload, 5);
            for (int i = 0; i < 4; i++)
            {
                setValue(i, bit(payload[0], i), (payload[1 + i] * 100 / 255).ToString());
            }
        }
    }
}
