/*
 * Shows readiness monitors for either the stored state or the current drive cycle. The constructor
 * flag decides whether the MIL and DTC rows exist, which shifts every later row by two. On each
 * setData the same instance relabels its last eight rows with spark or compression test names,
 * chosen by the ignition bit.
 */
namespace CanApp.Data
{
    public class MonitorStatus : PidInfoControl
    {
        private static readonly string[] sparkTests = { "Catalyst", "Heated catalyst", "Evaporative system", "Secondary air system", "A/C refrigerant / GPF", "Oxygen sensor", "Oxygen sensor heater", "EGR and/or VVT system" };
        /// <summary>
        /// Both arrays have eight entries to match the eight rows built from sparkTests and the
        /// eight bits of bytes C and D.
        /// </summary>
        private static readonly string[] compressionTests = { "NMHC catalyst", "NOx/SCR aftertreatment", "Reserved", "Boost pressure", "Reserved", "Exhaust gas sensor", "PM filter", "EGR and/or VVT system" };

        private readonly bool currentDriveCycle;

        public MonitorStatus(bool currentDriveCycle, string heading) : base(heading)
        {
            this.currentDriveCycle = currentDriveCycle;
            // The rows built here must match the row numbers setData writes: two extra rows when
            // currentDriveCycle is false.
            if (!currentDriveCycle)
            {
                addStatus("MIL", false);
                addStatus("DTC count", false);
            }
            addStatus("Ignition type", false);
            addHeader(currentDriveCycle ? "Enabled" : "Supported");
            addStatus("Misfire", true);
            addStatus("Fuel system", true);
            addStatus("Comprehensive component", true);
            foreach (string test in sparkTests)
            {
                addStatus(test, true);
            }
        }

        // A: MIL and DTC count (PID 01 only), B: B0-B2 support, B3 compression ignition, B4-B6 incomplete, C: support, D: incomplete.
        public void setData(byte[] payload)
        {
            payload = pad(payload, 4);
            int row = 0;
            if (!currentDriveCycle)
            {
                // Bit 7 of byte A is the MIL, and the low seven bits give a DTC count of 0-127, so
                // 0x83 shows "On" and 3.
                setText(0, bit(payload[0], 7) ? "On" : "Off");
                setText(1, (payload[0] & 0x7F).ToString());
                row = 2;
            }
            bool compression = bit(payload[1], 3);
            setText(row, compression ? "Compression ignition" : "Spark ignition");
            // Rows row + 1 to row + 3 are misfire, fuel system and comprehensive component, whose
            // incomplete flags sit four bits above their support bits.
            for (int i = 0; i < 3; i++)
            {
                setValue(row + 1 + i, bit(payload[1], i), completion(bit(payload[1], i + 4)));
            }
            for (int i = 0; i < 8; i++)
            {
                // These rows start four below the ignition row, after its three fixed monitors.
                setLabel(row + 4 + i, compression ? compressionTests[i] : sparkTests[i]);
                setValue(row + 4 + i, bit(payload[2], i), completion(bit(payload[3], i)));
            }
        }

        private static string completion(bool incomplete)
        {
            return incomplete ? "Not complete" : "Complete";
        }
    }
}
