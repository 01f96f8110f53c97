/*
 * Decodes OBD-II PID response payloads for one configured PID and sends the result either to the
 * live plot or to the text panels of the owning form. The constructor turns the configuration
 * item's PID string into the number that parsePid switches on. parsePid sends each known PID to
 * its own decoder and every other PID to genericHandler, which reads the byte offsets, counts and
 * scaling from the configuration's sensor list. Each decoder checks parent.isPlotting() and either
 * builds a PlotDataItem with values scaled to 0–100, or adds a result widget or SimpleData row to
 * the target panel. The supported-PID bitmap handler enables checkboxes on the vehicle data panel
 * and requests the next bitmap PID, so that walk continues one reply at a time.
 */
using CanApp.Data;
using CanApp.DataMgmt;
using pidlist = CanApp.DataMgmt.XmlClass.pidgroup.pidlist;
using CanApp.Obd2;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CanApp
{
    public class PidParser
    {
        /// <summary>
        /// Letter names for zero-based payload indexes, from BYTE_A = 0 to BYTE_Z = 25. The first
        /// data byte of a payload is index 0, which matches how every decoder below indexes
        /// pidPayload.
        /// </summary>
        public const int BYTE_A = 0;
        public const int BYTE_B = 1;
        public const int BYTE_C = 2;
        public const int BYTE_D = 3;
        public const int BYTE_E = 4;
        public const int BYTE_F = 5;
        public const int BYTE_G = 6;
        public const int BYTE_H = 7;
        public const int BYTE_I = 8;
        public const int BYTE_J = 9;
        public const int BYTE_K = 10;
        public const int BYTE_L = 11;
        public const int BYTE_M = 12;
        public const int BYTE_N = 13;
        public const int BYTE_O = 14;
        public const int BYTE_P = 15;
        public const int BYTE_Q = 16;
        public const int BYTE_R = 17;
        public const int BYTE_S = 18;
        public const int BYTE_T = 19;
        public const int BYTE_U = 20;
        public const int BYTE_V = 21;
        public const int BYTE_W = 22;
        public const int BYTE_X = 23;
        public const int BYTE_Y = 24;
        public const int BYTE_Z = 25;

        /// <summary>
        /// Data type codes that formatData switches on. The negative codes are decimal formats
        /// whose absolute value is the number of decimals shown: -3 prints "0.000" and -1 prints
        /// "0.0". The codes from 1 up select an integer or hex layout, and each layout needs the
        /// boxed value to have the matching runtime type.
        /// </summary>
        public const int DT_DECIMAL_FLOAT3 = -3;
        public const int DT_DECIMAL_FLOAT2 = -2;
        public const int DT_DECIMAL_FLOAT1 = -1;
        public const int DT_STRING = 0;
        public const int DT_DECIMAL_INT = 1;
        public const int DT_HEX2 = 2;
        public const int DT_HEX4 = 3;
        public const int DT_HEX8 = 4;
        public const int DT_HEX16 = 5;
        public const int DT_HEX4_GROUP = 6;
        public const int DT_HEX8_GROUP = 7;
        public const int DT_HEX16_GROUP = 8;
        public const int DT_HEX16_2GROUP = 9;
        public const int DT_HEX16_4GROUP = 10;

        /// <summary>
        /// Owning form. It supplies the plotting flag, the shared SimpleData row container, the
        /// plot sink, the message sender and the panels.
        /// </summary>
        private Obd2Form parent;
        /// <summary>
        /// Panel that receives the text-mode widgets and the SimpleData container. It is fixed when
        /// the parser is built.
        /// </summary>
        private ResultPanel targetPanel;
        /// <summary>
        /// Panel whose checkboxes the supported-PID bitmap handler enables or disables.
        /// </summary>
        private VehicleDataPanel vehicleDataPanel;

        /// <summary>
        /// Numeric PID taken from pidItem.pid. It selects the decoder in parsePid and is stored in
        /// every PlotDataItem this parser creates.
        /// </summary>
        private int pid;
        /// <summary>
        /// Configuration entry for this PID. Its name is used as the display header, and its sensor
        /// list drives genericHandler.
        /// </summary>
        private pidlist pidItem;

        /// <summary>
        /// Each parser instance is bound to a single PID, so parsePid can be called many times with
        /// new payloads and the decoding choice stays the same.
        /// </summary>
        public PidParser(Obd2Form parent, pidlist pidItem, ResultPanel targetPanel = null)
        {
            this.parent = parent;
            this.pidItem = pidItem;

            // The configured PID string is converted through Utils.hexParse and cast to int. That
            // int is the key parsePid and formatData use for all later decisions.
            pid = (int)Utils.hexParse(pidItem.pid);

            // When no panel is passed in, results go to the form's own resultPanel.
            this.targetPanel = targetPanel ?? parent.resultPanel;
            vehicleDataPanel = parent.vehicleDataPanel;
        }

        /// <summary>
        /// Sends the payload to the decoder for this parser's PID. Index 0 of pidPayload is treated
        /// as data byte A. Most dedicated decoders index fixed positions and do not check the
        /// length, so a short payload makes the array access throw. PIDs not listed in the switch
        /// fall through to genericHandler, which decodes from the configuration instead of
        /// hard-coded formulas.
        /// </summary>
        public void parsePid(byte[] pidPayload)
        {
            switch (pid)
            {
                // Bitmap PIDs, both here and in the grouped cases below, share pidParser. It works
                // out which group of 32 PIDs the bitmap covers from the stored pid value.
                case 0x00: // PIDs supported [01 - 20]
                    pidParser(pidPayload);
                    break;
                case 0x01: // Monitor status since DTCs cleared.
                    parseMonitorStatus(pidPayload, false); 
                    break;
                case 0x02: // Freeze Frame DTC
                    parseDtc(pidPayload);
                    break;
                case 0x03: // Fuel System Status
                    fuelSystemStatus(pidPayload);
                    break;
                case 0x12: // Secondary Air Status
                    secondaryAirStatus(pidPayload);
                    break;
                case 0x13: // O2 Sensors present 
                    oxygenSensorsPresent(pidPayload);
                    break;
                case 0x1C: // OBD Standards
                    obdStandards(pidPayload);
                    break;
                case 0x1D: // O2 Sensors present
                    oxygenSensorsPresent2(pidPayload);
                    break;
                case 0x1E: // Auxiliary Input Status
                    auxInputStatus(pidPayload, true);
                    break;
                case 0x1F: // Run Time Since Engine Start
                    runTime(pidPayload);
                    break;                
                case 0x21: // Distance Traveled With MIL On
                    milDistance(pidPayload);
                    break;   
                case 0x20:  // PIDs supported [21 - 40]
                case 0x40:  // PIDs supported [41 - 60]
                case 0x60:  // PIDs supported [61 - 80]
                case 0x80:  // PIDs supported [81 - A0]
                case 0xA0:  // PIDs supported [A1 - C0]
                case 0xC0:  // PIDs supported [C1 - E0]
                    pidParser(pidPayload);
                    break;
                case 0x41: // Parse Monitor Status for this driving cycle.
                    parseMonitorStatus(pidPayload, true);
                    break;
                case 0x4F: // Maximum values for Fuel–Air Equivalence Ratio (lambda), oxygen sensor voltage 1, fuel–air equivalence ratio current (1..2), and maximum value for intake manifold absolute pressure
                    maxValues(pidPayload);
                    break;
                case 0x51:  // Fuel Type 
                    fuelType(pidPayload);
                    break;                
                case 0x5F: //Emission requirements to which vehicle/engine is designed
                    emissionDesign(pidPayload);
                    break;
                case 0x65: //Auxiliary input / outputs supported & status
                    auxInputStatus(pidPayload, false);
                    break;
                case 0x66: // Mass Airflow Sensor Information 
                    mafSensorInfo(pidPayload);
                    break;
                case 0x67: // Engine Coolant Temperature Information 
                    coolantSensorInfo(pidPayload);
                    break;
                case 0x68: // Intake Air Temperature Sensor Information 
                    iatSensorInfo(pidPayload);
                    break;
                case 0x69: // Commanded EGR and EGR Error 
                    egrInfo(pidPayload);
                    break;
                case 0x6A: // Commanded Diesel Intake Air Flow Control and Relative Intake Air Flow Position 
                    dieselIntakeInfo(pidPayload);
                    break;
                case 0x6B: // Exhaust Gas Recirculation Temperature 
                    egrTempInfo(pidPayload);
                    break;
                case 0x6C: // Commanded Throttle Actuator Control and Relative Throttle Position 
                    throttleActuatorInfo(pidPayload);
                    break;
                case 0x6D: // Fuel Pressure Control System 
                    fuelPressureInfo(pidPayload);
                    break;
                case 0x6E: // Injection Pressure Control System 
                    injectionPressureInfo(pidPayload);
                    break;
                case 0x6F: // Turbocharger Compressor Inlet Pressure 
                    turboInletPressureInfo(pidPayload);
                    break;
                case 0x70: // Boost Pressure Control 
                    boostPressureControlInfo(pidPayload);
                    break;
                case 0x71: // Variable Geometry Turbo (VGT) Control 
                    vgtControlInfo(pidPayload);
                    break;
                case 0x72: // Wastegate Control 
                    wastegateControlInfo(pidPayload);
                    break;
                case 0x73: // Exhaust Pressure 
                    exhaustPressureInfo(pidPayload);
                    break;
                case 0x74: // Turbocharger RPM 
                    turboRpmInfo(pidPayload);
                    break;
                case 0x75:  // Turbocharger Temperature 
                case 0x76:  // Turbocharger Temperature
                    turboTemperatureInfo(pidPayload);
                    break;
                case 0x77: // Charge Air Cooler Temperature (CACT) 
                    chargeAirCoolerTemperatureInfo(pidPayload);
                    break;
                // Both EGT bank PIDs pass 1 as the first sensor number that EgtInfo labels. The
                // 0x98 and 0x99 cases below pass 5.
                case 0x78: // Exhaust Gas Temperature (EGT) Bank 1 
                case 0x79: // Exhaust Gas Temperature (EGT) Bank 2
                    egtInfo(pidPayload, 1);
                    break;
                // Both DPF PIDs use the same three-word pressure layout.
                case 0x7A: // Diesel Particulate Filter (DPF) 
                case 0x7B: // Diesel Particulate Filter (DPF)
                    dpfPressureInfo(pidPayload);
                    break;
                case 0x7C: // Diesel Particulate Filter (DPF) Temperature 
                    dpfTemperatureInfo(pidPayload);
                    break;
                case 0x7D: // NOx NTE (Not-To-Exceed) Control Area Status 
                    noxNteInfo(pidPayload);
                    break;
                case 0x7E: // PM NTE (Not-To-Exceed) Control Area Status 
                    pmNteInfo(pidPayload);
                    break;
                case 0x7F: // Engine Run Time 
                    runTimeInfo(pidPayload);
                    break;
                // The second argument is the base number passed to
                // AuxiliaryEmissionControlDeviceInfo.setData. Devices #1 to #4 pass 1, 6, 11 and
                // 16, spaced five apart.
                case 0x81: // Auxiliary Emission Control Device #1 (Special Purpose) 
                    auxiliaryEmissionControlDeviceInfo(pidPayload, 1);
                    break;
                case 0x82: // Auxiliary Emission Control Device #2 (Special Purpose) 
                    auxiliaryEmissionControlDeviceInfo(pidPayload, 6);
                    break;
                case 0x83: // NOx Sensor 
                    noxSensorInfo(pidPayload);
                    break;
                // This PID goes to temperature, which subtracts 40 from byte A and shows the
                // result as an integer.
                case 0x84: // Non-NOx Sensor 
                    temperature(pidPayload);
                    break;
                case 0x85: // NOx Control 
                    noxControlInfo(pidPayload);
                    break;
                case 0x86: // PM Sensor 
                    pmSensorInfo(pidPayload);
                    break;
                case 0x87: // MAP Sensor Information 
                    mapSensorInfo(pidPayload);
                    break;
                case 0x88: // SCR Inducement System 
                    scrInducementInfo(pidPayload);
                    break;
                case 0x89: // Auxiliary Emission Control Device #3 (Special Purpose) 
                    auxiliaryEmissionControlDeviceInfo(pidPayload, 11);
                    break;
                case 0x8A: // Auxiliary Emission Control Device #4 (Special Purpose) 
                    auxiliaryEmissionControlDeviceInfo(pidPayload, 16);
                    break;
                case 0x8B: // Diesel Aftertreatment 
                    dieselAftertreatmentInfo(pidPayload);
                    break;
                case 0x8C: // O2 Sensor (Wide Range) 
                    oxygenSensorWideRangeInfo(pidPayload);
                    break;
                case 0x8D:  // Throttle Position 
                    throttlePosition(pidPayload);
                    break;
                case 0x8E: // Engine Torque Percent Value 
                    torque(pidPayload);
                    break;
                case 0x8F: // PM Sensor Output 
                    pmSensorOutputInfo(pidPayload);
                    break;
                case 0x90: // World Wide Harmonized OBD (WWH OBD) ISO/SAE General Parameters 
                    wwhVehicleObdInfo(pidPayload);
                    break;
                case 0x91: // World Wide Harmonized OBD (WWH OBD) ISO/SAE ECU Specific Parameters 
                    wwhEcuObdInfo(pidPayload);
                    break;
                case 0x92: // Fuel System Control and Diagnostic Status 
                    fuelSystemControlStatusInfo(pidPayload);
                    break;
                case 0x93: // WWH OBD Counters 
                    wwhObdCountersInfo(pidPayload);
                    break;
                case 0x94: // NOx Control System Reagent & Inducement 
                    noxControlInducementInfo(pidPayload);
                    break;
                case 0x98:  // EGT Bank 1 
                case 0x99:  // EGT Bank 2
                    egtInfo(pidPayload, 5);
                    break;
                case 0x9C: // O2 Sensor (Wide Range, Alternate) 
                    oxygenSensorWideRangeInfo(pidPayload);
                    break;                

                // Every PID without a dedicated decoder is decoded from its configured sensor
                // definitions.
                default:
                    genericHandler(pidPayload);
                    break;
            }
        }

        /// <summary>
        /// For each configured sensor, reads count bytes big-endian starting at offset, adds
        /// scaleoffset, then multiplies by scalefactor. For example, offset 0, count 2 and bytes
        /// 0x0F 0xA0 give 4000, and a scalefactor of 0.25 with scaleoffset 0 gives 1000. When
        /// plotting, every sensor that has a plotColor becomes one series of a single PlotDataItem.
        /// Otherwise each sensor adds one SimpleData row.
        /// </summary>
        private void genericHandler(byte[] pidPayload)
        {
            List<pidlist.sensordata> sensors = pidItem.sensors;
            // The SimpleData container is created or reattached before the loop, so the text
            // branch can add rows to it without a null check.
            checkCreateSimpleData();

            // Series collected across all sensors of this PID. They are plotted together as one
            // item after the loop.
            List<PlotDataItem.PlotDataItemValue> plotValues = new List<PlotDataItem.PlotDataItemValue>();
            // Zone parameters are built lazily from the first plotted sensor only.
            PlotDataItem.PlotDataParameters plotDataParameters = null;

            foreach (pidlist.sensordata sensor in sensors)
            {
                // The offset and count come from configuration. If offset plus count goes past the
                // payload, the array access throws IndexOutOfRangeException.
                uint offset = sensor.offset;
                uint count = sensor.count;
                // decValue is a 32-bit uint, so with a count above 4 the earliest bytes are
                // shifted out. A count of 0 leaves the raw value at 0, and the scaled value then
                // depends only on scaleoffset and scalefactor.
                uint decValue = 0;
                for (int i = 0; i < count; i++)
                {
                    // Shifting left by 8 before each OR makes the first byte the most significant.
                    // Bytes 0x01 0x02 give 0x0102 = 258.
                    decValue = (decValue << 8) | ((uint)pidPayload[i + offset] & 255);
                }

                // The offset is added before the factor is applied. Raw 100 with scaleoffset -40
                // and scalefactor 2 gives (100 - 40) * 2 = 120, not 100 * 2 - 40.
                double scaled = decValue + sensor.scaleoffset;
                scaled *= sensor.scalefactor;

                // Row label base. In text mode the sensor name is appended to it for each sensor.
                String valueTxt = pidItem.name;
                // A null unit becomes an empty string, so the SimpleData row always receives a
                // string.
                String unit = sensor.unit != null ? sensor.unit : ""; 

                // The plotting flag is read separately for each sensor and again after the loop.
                if (parent.isPlotting())
                {
                    // Plot data

                    if (sensor.plotColor != null && sensor.plotColor.Trim().Length > 0)
                    {
                        // The value is clamped to the presentation range before scaling, so the
                        // plotted percentage stays between 0 and 100. For example, with range
                        // 0–200, a value of 250 is plotted as 200, which is 100%.
                        scaled = scaled < sensor.presentation_min ? sensor.presentation_min : scaled;
                        scaled = scaled > sensor.presentation_max ? sensor.presentation_max : scaled;
                        
                        // This span is the divisor in scaleData. If presentation_min equals
                        // presentation_max, the double division yields infinity or NaN and no
                        // exception is raised.
                        double scale = sensor.presentation_max - sensor.presentation_min;
                        double scaledData = scaleData(sensor, scaled, scale);
                        // The trimmed text is looked up as a known color name, such as "Red" or
                        // "DarkCyan".
                        Color color = Color.FromName(sensor.plotColor.Trim());

                        // Only the first sensor with a plotColor sets the baseline and the red,
                        // yellow and blue zone bounds for the whole item. These bounds are scaled
                        // but not clamped, so a zone bound outside the presentation range maps
                        // outside 0–100.
                        if (plotDataParameters == null)
                        {
                            plotDataParameters = new PlotDataItem.PlotDataParameters(                                    
                                    scaleData(sensor, 0, scale), 
                                    scaleData(sensor, sensor.red_zone_min, scale), 
                                    scaleData(sensor, sensor.red_zone_max, scale), 
                                    scaleData(sensor, sensor.yellow_zone_min, scale), 
                                    scaleData(sensor, sensor.yellow_zone_max, scale), 
                                    scaleData(sensor, sensor.blue_zone_min, scale), 
                                    scaleData(sensor, sensor.blue_zone_max, scale));
                        }

                        // The series label is the trimmed sensor name, with the trimmed unit
                        // appended in parentheses when present. For example, name "Speed" and unit
                        // "km/h" give "Speed (km/h)". With no name it is just " (km/h)".
                        String label = "";
                        if (sensor.name != null && sensor.name.Trim().Length > 0)
                        {
                            label = sensor.name.Trim();
                        }
                        if (sensor.unit != null && sensor.unit.Trim().Length > 0)
                        {
                            label = label + " (" + sensor.unit.Trim() + ")";
                        }
                        // Only sensors with a non-blank plotColor reach this line, so sensors
                        // without a color are left out of the plot entirely.
                        plotValues.Add(new PlotDataItem.PlotDataItemValue(color, label, scaledData));
                    }
                }
                else
                {
                    // Simple text data

                    if (sensor.name != null && sensor.name.Trim().Length > 0)
                    {
                        // The row label becomes "<PID name>: <sensor name>". When the sensor has
                        // no name, the label is the PID name alone.
                        valueTxt = valueTxt + ": " + sensor.name.Trim();
                    }

                    // The number is formatted with the sensor's own format string if it has one,
                    // otherwise with three decimals.
                    String valueStr = getValueStr(sensor, scaled);
                    
                    // Unlike formatData, this passes the unit as a separate argument to the
                    // SimpleData row.
                    parent.simpleData.add(valueTxt, unit, valueStr);
                }
            }

            // If no sensor had a plot color, nothing is plotted for this payload.
            if (parent.isPlotting() && plotValues.Count > 0)
            {
                // Add and display plot data item.

                uint height = pidItem.plotHeight;
                // A plotHeight of 0 in the configuration falls back to 150.
                height = height == 0 ? 150 : height;

                PlotDataItem.PlotDataItemValue[] plotValuesArr = plotValues.ToArray();
                // plotDataParameters may still be null here only if no sensor was plotted, and the
                // Count check above rules that case out.
                PlotDataItem plotDataItem = new PlotDataItem(height, pidItem.name, pid, plotValuesArr, plotDataParameters);
                parent.plotData(plotDataItem);
            }
        }

        /// <summary>
        /// Formats a sensor value for text display. A non-blank sensorPresentation_format is passed
        /// to double.ToString. If that call throws, for example because the format is "X2", which
        /// double does not support, the value is printed with three decimals and a trailing " ¹"
        /// marks the fallback. With no format, 12.5 becomes "12.500".
        /// </summary>
        public static String getValueStr(pidlist.sensordata sensor, double value)
        {
            String valueStr;
            if (sensor.sensorPresentation_format != null && sensor.sensorPresentation_format.Trim().Length > 0)
            {
                try
                {
                    valueStr = value.ToString(sensor.sensorPresentation_format);
                }
                catch
                {
                    valueStr = value.ToString("0.000") + " ¹";
                }
            }
            else
            {
                valueStr = value.ToString("0.000");
            }
            return valueStr;
        }

        /// <summary>
        /// Maps a value to a percentage of the sensor's presentation range: (value -
        /// presentation_min) / scale * 100. With min 0, max 200 and a value of 50, this gives 25.
        /// It does not clamp, so callers that need 0–100 must clamp first, as genericHandler does
        /// for the data value.
        /// </summary>
        public static double scaleData(pidlist.sensordata sensor, double value, double scale)
        {
            double scaled = value - sensor.presentation_min;
            scaled = scaled/scale*100;
            return scaled;
        }

        /// <summary>
        /// Text-mode only. Builds an "Unsupported PID" header from the PID as two lowercase hex
        /// digits, the configured name, and each sensor unit followed by a space, then shows it as
        /// a string row. A PID of 0x4A gives "Unsupported PID: 4a &lt;name&gt;: ".
        /// </summary>
        private void defaultAction(int pid, byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                String header = "Unsupported PID: " + String.Format("{0:x2} ", pid) + pidItem.name + ": ";
                foreach(var sensor in pidItem.sensors) {
                    header = header + sensor.unit + " ";
                }
                formatData(DT_STRING, header);
            }
        }

        /// <summary>
        /// Monitor status is never plotted. In text mode the whole payload goes to a MonitorStatus
        /// widget. The flag is true for the current driving cycle PID (0x41) and false for the
        /// since-cleared PID (0x01).
        /// </summary>
        private void parseMonitorStatus(byte[] pidPayload, bool currentDriveCycle)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                MonitorStatus monitorStatus = new MonitorStatus(currentDriveCycle, headTxt);
                monitorStatus.setData(pidPayload);
                targetPanel.add(monitorStatus);
            }
        }

        /// <summary>
        /// Text-mode only. Reads one trouble code from the start of the payload and looks up its
        /// description in the code table held by the form's own parent.
        /// </summary>
        private void parseDtc(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                // The index starts at 0 and is passed by reference to Obd2Form.getDtc.
                int index = 0;
                string dtc = Obd2Form.getDtc(pidPayload, ref index);
                string errorMsg = null;
                if (parent.parent.compositeObd.obdcodes.Keys.Contains(dtc))
                {
                    errorMsg = parent.parent.compositeObd.obdcodes[dtc];
                }
                // A code missing from the table and a code stored with a null message both end up
                // as " * Unknown * ".
                if (errorMsg == null)
                {
                    errorMsg = " * Unknown * ";
                }
                formatData(DT_STRING, dtc + ": " + errorMsg);
            }
        }

        /// <summary>
        /// The plotted value for each of the two fuel systems is the 1-based position of the lowest
        /// set bit in bytes A and B, scaled by 100/5. Byte 0x02 gives bit 2, so 40. Byte 0x10 gives
        /// bit 5, so 100. Byte 0 gives 0. Integer division truncates, and a bit above the fifth
        /// goes past 100, for example 0x20 gives 120. In text mode the FuelSystemStatus widget
        /// decodes the raw payload.
        /// </summary>
        private void fuelSystemStatus(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                int status1 = getFirstBitSet(pidPayload[0]) * 100 / 5;
                int status2 = getFirstBitSet(pidPayload[1]) * 100 / 5;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "System 1", status1), new PlotDataItem.PlotDataItemValue(Color.Green, "System 2", status2) };
                PlotDataItem plotDataItem = new PlotDataItem(100, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                FuelSystemStatus fuelSystemStatus = new FuelSystemStatus(getHeadTxt());
                fuelSystemStatus.setData(pidPayload);
                targetPanel.add(fuelSystemStatus);
            }
        }

        /// <summary>
        /// Percent from byte A using integer division: 128 gives 12800 / 255 = 50, and 255 gives
        /// 100.
        /// </summary>
        private void engineLoad(byte[] pidPayload)
        {
            int val = (pidPayload[0] * 100) / 255;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Byte A minus 40, so the range is -40 to 215. Byte 0 gives -40 and byte 100 gives 60.
        /// </summary>
        private void temperature(byte[] pidPayload)
        {
            int val = (pidPayload[0] - 40);
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Maps byte A onto roughly ±100% around 128. 0 gives -100, 128 gives 0, and 255 gives
        /// 12700 / 128 = 99 because C# integer division truncates toward zero.
        /// </summary>
        private void fuelTrim(byte[] pidPayload)
        {
            int val = ((pidPayload[0] - 128) * 100) / 128;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Byte A times 3, so 255 gives 765.
        /// </summary>
        private void fuelPressure(byte[] pidPayload)
        {
            int val = pidPayload[0] * 3;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Byte A is shown unscaled.
        /// </summary>
        private void intakeMap(byte[] pidPayload)
        {
            int val = pidPayload[0];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Two-byte big-endian value divided by 4 with integer division. 0x0F 0xA0 = 4000 gives
        /// 1000, and 0x0F 0xA3 = 4003 also gives 1000.
        /// </summary>
        private void engineRpm(byte[] pidPayload)
        {
            int val = ((pidPayload[0] << 8) | pidPayload[1]) / 4;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Byte A is shown unscaled, from 0 to 255.
        /// </summary>
        private void vehicleSpeed(byte[] pidPayload)
        {
            int val = pidPayload[0];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Byte A halved, then 64 subtracted. 128 gives 0.0, 0 gives -64.0, and 255 gives 63.5.
        /// </summary>
        private void timingAdvance(byte[] pidPayload)
        {
            double val = pidPayload[0] / 2.0 - 64.0;
            formatData(DT_DECIMAL_FLOAT1, val);
        }

        /// <summary>
        /// Two-byte value divided by 100.0. 0x01 0xF4 = 500 gives 5.00, shown with two decimals.
        /// </summary>
        private void mafAirFlow(byte[] pidPayload)
        {
            double val = ((pidPayload[0] << 8) | pidPayload[1]) / 100.0;
            formatData(DT_DECIMAL_FLOAT2, val);
        }

        /// <summary>
        /// Same integer percent as engineLoad. The dispatcher uses it for PID 0x8D.
        /// </summary>
        private void throttlePosition(byte[] pidPayload)
        {
            int val = (pidPayload[0] * 100) / 255;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Text-mode only. The payload goes to a SecondaryAirStatus widget, and nothing is plotted.
        /// </summary>
        private void secondaryAirStatus(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                SecondaryAirStatus secondaryAirStatus = new SecondaryAirStatus(getHeadTxt());
                secondaryAirStatus.setData(pidPayload);
                targetPanel.add(secondaryAirStatus);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to an OxygenSensorsPresent widget.
        /// </summary>
        private void oxygenSensorsPresent(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                OxygenSensorsPresent oxygenSensorsPresent = new OxygenSensorsPresent(getHeadTxt());
                oxygenSensorsPresent.setData(pidPayload);
                targetPanel.add(oxygenSensorsPresent);
            }
        }

        /// <summary>
        /// The two modes scale differently. The plot shows byte A as a percentage of 255 and byte B
        /// as an integer percentage of 255. The text shows byte A / 200 in volts (180 gives 0.9 V)
        /// and byte B as trim (B - 128) * 100 / 128. A byte B of 255 is reported as "trim not used"
        /// instead of a percentage.
        /// </summary>
        private void oxygenSensorVoltAndPct(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double volts = pidPayload[0] * 100 / 255.0;
                int pct = pidPayload[1] * 100 / 255;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Volt", volts), new PlotDataItem.PlotDataItemValue(Color.Green, "Trim %", pct) };
                PlotDataItem plotDataItem = new PlotDataItem(100, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                double volts = pidPayload[0] / 200.0;
                int pct = (pidPayload[1] - 128) * 100 / 128;
                String result;
                if (pidPayload[1] == 255)
                {
                    result = String.Format("{0.00} ", volts) + "V, trim not used.";
                }
                else
                {
                    result = String.Format("{0.00} ", volts) + "V, trim pct=" + String.Format("{0:d} ", pct) + ".";
                }
                formatData(DT_STRING, result);
            }
        }

        /// <summary>
        /// Maps byte A to the name of the OBD standard. This method runs in both modes. When
        /// plotting, formatData treats a DT_STRING as a raw value of 0 before range scaling.
        /// </summary>
        private void obdStandards(byte[] pidPayload)
        {
            String result;
            switch (pidPayload[0])
            {
                case 0x01:
                    result = "OBD-II as defined by the CARB";
                    break;
                case 0x02:
                    result = "OBD as defined by the EPA";
                    break;
                case 0x03:
                    result = "OBD and OBD-II";
                    break;
                case 0x04:
                    result = "OBD-I";
                    break;
                case 0x05:
                    result = "Not meant to comply with any OBD standard";
                    break;
                case 0x06:
                    result = "EOBD (Europe)";
                    break;
                case 0x07:
                    result = "EOBD and OBD-II";
                    break;
                case 0x08:
                    result = "EOBD and OBD";
                    break;
                case 0x09:
                    result = "EOBD, OBD and OBD II";
                    break;
                case 0x0A:
                    result = "JOBD (Japan)";
                    break;
                case 0x0B:
                    result = "JOBD and OBD II";
                    break;
                case 0x0C:
                    result = "JOBD and EOBD";
                    break;
                case 0x0D:
                    result = "JOBD, EOBD, and OBD II";
                    break;
                case 0x11:
                    result = "Engine Manufacturer Diagnostics (EMD) - Heavy-duty vehicles (>14,000) certified to EMD under title 13, CCR section 1971 (e.g., 2007-2009 model year diesel and gasoline engines)";
                    break;
                case 0x12:
                    result = "Engine Manufacturer Diagnostics Enhanced (EMD+) - Heavy-duty engines (>14,000) certified to EMD+ under title 13, CCR section 1971.1 (e.g., 2010-2012 model year diesel and gasoline engines not certified to HD OBD, 2013-2019 model year alternate fuel engines)";
                    break;
                case 0x13:
                    result = "Heavy Duty On-Board Diagnostics (Child/Partial) - Heavy-duty engines (>14,000) certified to HDOBD as an extrapolated/child rating under title 13, CCR section 1971.1(d)(7.1.2) or (7.2.3) (e.g., 2010-2015 model year diesel and gasoline engines that are subject to HDOBD but are not the full OBD/parent rating)";
                    break;
                case 0x14:
                    result = "Heavy Duty On-Board Diagnostics - Heavy-duty engines (>14,000) certified to HDOBD as a full OBD/parent rating under title 13, CCR section 1971.1(d)(7.1.1) or (7.2.2) (e.g., 2010 and beyond model year diesel and gasoline engines that are subject to full HDOBD)";
                    break;
                case 0x15:
                    result = "World Wide Harmonized OBD";
                    break;
                case 0x17:
                    result = "Heavy Duty Euro OBD Stage I without NOx control";
                    break;
                case 0x18:
                    result = "Heavy Duty Euro OBD Stage I with NOx control";
                    break;
                case 0x19:
                    result = "Heavy Duty Euro OBD Stage II without NOx control";
                    break;
                case 0x1A:
                    result = "Heavy Duty Euro OBD Stage II with NOx control";
                    break;
                case 0x1C:
                    result = "Brazil OBD Phase 1";
                    break;
                case 0x1D:
                    result = "Brazil OBD Phase 2";
                    break;
                case 0x1E:
                    result = "Korean OBD";
                    break;
                case 0x1F:
                    result = "India OBD I";
                    break;
                case 0x20:
                    result = "India OBD II";
                    break;
                case 0x21:
                    result = "Heavy Duty Euro OBD Stage VI";
                    break;
                default:
                    // Codes without a name are shown as two lowercase hex digits, so 0x16 prints
                    // "0x16 ".
                    result = "ISO/SAE reserved or Undefined OBD standard: 0x" + String.Format("{0:x2} ", (int)pidPayload[0]);
                    break;
            }
            formatData(DT_STRING, result);
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to the OxygenSensorsPresent2 widget.
        /// </summary>
        private void oxygenSensorsPresent2(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                OxygenSensorsPresent2 oxygenSensorsPresent2 = new OxygenSensorsPresent2(getHeadTxt());
                oxygenSensorsPresent2.setData(pidPayload);
                targetPanel.add(oxygenSensorsPresent2);
            }
        }

        /// <summary>
        /// Text-mode only. The basic flag tells AuxInputStatus which layout to use: true for PID
        /// 0x1E and false for PID 0x65.
        /// </summary>
        private void auxInputStatus(byte[] pidPayload, bool basic)
        {
            if (!parent.isPlotting())
            {
                String header = getHeadTxt();
                AuxInputStatus auxInputStatus = new AuxInputStatus(header, basic);
                auxInputStatus.setData(pidPayload);
                targetPanel.add(auxInputStatus);
            }
        }

        /// <summary>
        /// Two-byte big-endian count shown as an integer. 0x01 0x2C gives 300.
        /// </summary>
        private void runTime(byte[] pidPayload)
        {
            int val = (pidPayload[0] << 8) | pidPayload[1];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Two-byte big-endian value shown as an integer, from 0 to 65535.
        /// </summary>
        private void milDistance(byte[] pidPayload)
        {
            int val = (pidPayload[0] << 8) | pidPayload[1];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Two-byte value times 0.079. Raw 1000 gives 79.00.
        /// </summary>
        private void fuelRailPressure(byte[] pidPayload)
        {
            double val = ((pidPayload[0] << 8) | pidPayload[1]) * 0.079;
            formatData(DT_DECIMAL_FLOAT2, val);
        }

        /// <summary>
        /// Two-byte value times 10, shown with one decimal. Raw 0xFFFF gives 655350.0.
        /// </summary>
        private void fuelRailPressure2(byte[] pidPayload)
        {
            double val = ((pidPayload[0] << 8) | pidPayload[1]) * 10;
            formatData(DT_DECIMAL_FLOAT1, val);
        }

        /// <summary>
        /// Reads two big-endian words: the ratio from bytes A-B and the voltage from bytes C-D.
        /// When plotting, each word is scaled to a percentage of 65536, so 0x8000 gives 50. In text
        /// mode the ratio is word / 32768 (0x8000 gives 1.0) and the voltage is word / 8192 (0x2000
        /// gives 1.0 V).
        /// </summary>
        private void oxygenSensorLambdaVoltage(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double ratio = ((pidPayload[0] << 8) | pidPayload[1]) / 65536.0 * 100;
                double voltage = ((pidPayload[2] << 8) | pidPayload[3]) / 65536.0 * 100;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Equivalence Ratio (lambda)", ratio), new PlotDataItem.PlotDataItemValue(Color.Green, "Oxygen Sensor Voltage (Bx-Sy)", voltage) };
                PlotDataItem plotDataItem = new PlotDataItem(100, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                double ratio = ((pidPayload[0] << 8) | pidPayload[1]) / 32768.0;
                double voltage = ((pidPayload[2] << 8) | pidPayload[3]) / 8192.0;
                String result = String.Format("{0.00} {0.00} ", ratio, voltage);
                formatData(DT_STRING, result);
            }
        }

        /// <summary>
        /// Integer percent of byte A over 255, the same arithmetic as engineLoad.
        /// </summary>
        private void commandedEgr(byte[] pidPayload)
        {
            int val = (pidPayload[0] * 100) / 255;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Same centered-at-128 arithmetic as fuelTrim. 0 gives -100 and 128 gives 0.
        /// </summary>
        private void egrError(byte[] pidPayload)
        {
            int val = ((pidPayload[0] - 128) * 100) / 128;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Integer percent of byte A over 255. 64 gives 6400 / 255 = 25.
        /// </summary>
        private void commandedEvapPurge(byte[] pidPayload)
        {
            int val = (pidPayload[0] * 100) / 255;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Integer percent of byte A over 255. 255 gives 100.
        /// </summary>
        private void fuelLevel(byte[] pidPayload)
        {
            int val = (pidPayload[0] * 100) / 255;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Byte A is shown as a plain count.
        /// </summary>
        private void warmupsSinceCodeCleared(byte[] pidPayload)
        {
            int val = pidPayload[0];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Two-byte big-endian count shown as an integer.
        /// </summary>
        private void distanceSinceCodeCleared(byte[] pidPayload)
        {
            int val = (pidPayload[0] << 8) | pidPayload[1];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// The cast to Int16 reinterprets the 16-bit word as signed before dividing by 4. 0xFF 0xFC
        /// is -4, which gives -1.0. 0x00 0x08 gives 2.0.
        /// </summary>
        private void evapPressure(byte[] pidPayload)
        {
            Int16 val = (Int16)((pidPayload[0] << 8) | pidPayload[1]);
            double quotient = val / 4.0;
            formatData(DT_DECIMAL_FLOAT1, quotient);
        }

        /// <summary>
        /// Byte A is shown unscaled.
        /// </summary>
        private void barometricPressure(byte[] pidPayload)
        {
            int val = pidPayload[0];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Bytes A-B hold the ratio and bytes C-D the current. When plotting, both are percentages
        /// of 65536. In text mode the ratio is word / 32768, and the current is word / 256 - 128,
        /// so 0x8000 gives 0 and 0x8100 gives 1.0.
        /// </summary>
        private void oxygenSensorLambdaCurrent(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double ratio = ((pidPayload[0] << 8) | pidPayload[1]) / 65536.0 * 100;
                double current = ((pidPayload[2] << 8) | pidPayload[3]) / 65536.0 * 100;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Equivalence Ratio (lambda)", ratio), new PlotDataItem.PlotDataItemValue(Color.Green, "Oxygen Sensor Current (Bx-Sy)", current) };
                PlotDataItem plotDataItem = new PlotDataItem(100, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                double ratio = ((pidPayload[0] << 8) | pidPayload[1]) / 32768.0;
                double current = ((pidPayload[2] << 8) | pidPayload[3]) / 256.0 - 128;
                String result = String.Format("{0.00} {0.00} ", ratio, current);
                formatData(DT_STRING, result);
            }
        }

        /// <summary>
        /// Two-byte value divided by 10, then 40 subtracted. 0x01 0xF4 = 500 gives 10.0, and 0
        /// gives -40.0.
        /// </summary>
        private void catalystTemperature(byte[] pidPayload)
        {
            double val = ((pidPayload[0] << 8) | pidPayload[1]) / 10.0 - 40;
            formatData(DT_DECIMAL_FLOAT1, val);
        }

        /// <summary>
        /// Two-byte value in thousandths. 12500 gives 12.5. The DT_DECIMAL_FLOAT1 format shows only
        /// one decimal, so 12345 displays as 12.3.
        /// </summary>
        private void controlModuleVoltage(byte[] pidPayload)
        {
            double val = ((pidPayload[0] << 8) | pidPayload[1]) / 1000.0;
            formatData(DT_DECIMAL_FLOAT1, val);
        }

        /// <summary>
        /// Two-byte value times 100 over 255 with integer division. 255 gives 100 and 0xFFFF gives
        /// 25700. The product still fits in an int.
        /// </summary>
        private void absoluteLoadValue(byte[] pidPayload)
        {
            int val = ((pidPayload[0] << 8) | pidPayload[1]) * 100 / 255;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Two-byte value over 32768, so 0x8000 gives 1.0. Only one decimal is shown.
        /// </summary>
        private void commandEqRatio(byte[] pidPayload)
        {
            double val = ((pidPayload[0] << 8) | pidPayload[1]) / 32768.0;
            formatData(DT_DECIMAL_FLOAT1, val);
        }

        /// <summary>
        /// Double-precision percent of byte A over 255. 128 gives 50.196…, displayed as 50.2.
        /// </summary>
        private void relativeThrottlePos(byte[] pidPayload)
        {
            double val = pidPayload[0] * 100.0 / 255.0;
            formatData(DT_DECIMAL_FLOAT1, val);
        }

        /// <summary>
        /// Byte A minus 40, the same offset used by temperature.
        /// </summary>
        private void ambientAirTemperature(byte[] pidPayload)
        {
            int val = pidPayload[0] - 40;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Two-byte big-endian value shown as an integer.
        /// </summary>
        private void timeInMinutes(byte[] pidPayload)
        {
            int val = (pidPayload[0] << 8) | pidPayload[1];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Bytes A, B and C are shown unscaled, and byte D is multiplied by 10, so 0x19 gives 250
        /// kPa. This runs in both modes. When plotting, the string goes to formatData, which plots
        /// it as a raw value of 0.
        /// </summary>
        private void maxValues(byte[] pidPayload)
        {
            int value1 = pidPayload[0];
            int value2 = pidPayload[1];
            int value3 = pidPayload[2];
            int value4 = pidPayload[3] * 10;
            String result = String.Format("Ratio: {0:d}, Voltage: {1:d} V, Current: {2:d} mA, Pressure: {3:d} kPa", value1, value2, value3, value4);
            formatData(DT_STRING, result);
        }

        /// <summary>
        /// Text-mode only. Maps byte A to a fuel name. 0 and anything above 23 fall into the
        /// default case.
        /// </summary>
        private void fuelType(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                String result;
                switch (pidPayload[0])
                {
                    case 1:
                        result = "Gasoline";
                        break;
                    case 2:
                        result = "Methanol";
                        break;
                    case 3:
                        result = "Ethanol";
                        break;
                    case 4:
                        result = "Diesel";
                        break;
                    case 5:
                        result = "LPG";
                        break;
                    case 6:
                        result = "CNG";
                        break;
                    case 7:
                        result = "Propane";
                        break;
                    case 8:
                        result = "Electric";
                        break;
                    case 9:
                        result = "Bifuel running Gasoline";
                        break;
                    case 10:
                        result = "Bifuel running Methanol";
                        break;
                    case 11:
                        result = "Bifuel running Ethanol";
                        break;
                    case 12:
                        result = "Bifuel running LPG";
                        break;
                    case 13:
                        result = "Bifuel running CNG";
                        break;
                    case 14:
                        result = "Bifuel running Propane";
                        break;
                    case 15:
                        result = "Bifuel running Electricity";
                        break;
                    case 16:
                        result = "Bifuel mixed gas/electric";
                        break;
                    case 17:
                        result = "Hybrid gasoline";
                        break;
                    case 18:
                        result = "Hybrid Ethanol";
                        break;
                    case 19:
                        result = "Hybrid Diesel";
                        break;
                    case 20:
                        result = "Hybrid Electric";
                        break;
                    case 21:
                        result = "Hybrid Mixed fuel";
                        break;
                    case 22:
                        result = "Hybrid Regenerative";
                        break;
                    case 23:
                        result = "Bifuel running Diesel";
                        break;
                    default:
                        result = "Undefined fuel type.";
                        break;
                }
                formatData(DT_STRING, result);
            }
        }

        /// <summary>
        /// Double percent of byte A over 255, shown with one decimal.
        /// </summary>
        private void ethanolFuelPct(byte[] pidPayload)
        {
            double val = pidPayload[0] * 100.0 / 255.0;
            formatData(DT_DECIMAL_FLOAT1, val);
        }

        /// <summary>
        /// Two-byte value divided by 200, shown with three decimals. 0x4E 0x20 = 20000 gives
        /// 100.000.
        /// </summary>
        private void absoluteEvapPressure(byte[] pidPayload)
        {
            double val = ((pidPayload[0] << 8) | pidPayload[1]) / 200.0;
            formatData(DT_DECIMAL_FLOAT3, val);
        }

        /// <summary>
        /// Subtracts 32768 so the unsigned word becomes centered on zero. 0x80 0x00 gives 0, 0x00
        /// 0x00 gives -32768, and 0xFF 0xFF gives 32767.
        /// </summary>
        private void evapPressure2(byte[] pidPayload)
        {
            int val = ((pidPayload[0] << 8) | pidPayload[1]) - 32768;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Bytes A and B are banks 1 and 3. When plotting, each is byte / 256 * 100, so 128 gives
        /// 50. In text mode each is (byte - 128) * 100 / 128, so 128 gives 0 and 0 gives -100.
        /// </summary>
        private void oxygenSensorTrim13(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double trim1 = pidPayload[0] * 100.0 / 256.0;
                double trim3 = pidPayload[1] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1", trim1), new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 3", trim3) };
                PlotDataItem plotDataItem = new PlotDataItem(100, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                double trim1 = (pidPayload[0] - 128.0) * 100.0 / 128.0;
                double trim3 = (pidPayload[1] - 128.0) * 100.0 / 128.0;
                String result = String.Format("Bank 1: {0.00}, Bank 3: {0.00} ", trim1, trim3);
                formatData(DT_STRING, result);
            }
        }

        /// <summary>
        /// Same layout and scaling as oxygenSensorTrim13, but byte A is bank 2 and byte B is bank
        /// 4.
        /// </summary>
        private void oxygenSensorTrim24(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double trim2 = pidPayload[0] * 100.0 / 256.0;
                double trim4 = pidPayload[1] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 2", trim2), new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 4", trim4) };
                PlotDataItem plotDataItem = new PlotDataItem(100, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                double trim2 = (pidPayload[0] - 128.0) * 100.0 / 128.0;
                double trim4 = (pidPayload[1] - 128.0) * 100.0 / 128.0;
                String result = String.Format("Bank 2: {0.00}, Bank 4: {0.00} ", trim2, trim4);
                formatData(DT_STRING, result);
            }
        }

        /// <summary>
        /// Two-byte value times 10, shown as an integer. 0xFFFF gives 655350, which fits in an int.
        /// </summary>
        private void absoluteFuelRailPressure(byte[] pidPayload)
        {
            int val = ((pidPayload[0] << 8) | pidPayload[1]) * 10;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Double percent of byte A over 255, shown with one decimal.
        /// </summary>
        private void hybridBatteryPackRemainingLife(byte[] pidPayload)
        {
            double val = pidPayload[0] * 100.0 / 255.0;
            formatData(DT_DECIMAL_FLOAT1, val);
        }

        /// <summary>
        /// Subtracts 26880 from the two-byte value, then divides by 128. Raw 26880 gives 0.000, raw
        /// 0 gives -210.000, and raw 27008 gives 1.000.
        /// </summary>
        private void fuelInjTiming(byte[] pidPayload)
        {
            double val = (((pidPayload[0] << 8) | pidPayload[1]) - 26880) / 128.0;
            formatData(DT_DECIMAL_FLOAT3, val);
        }

        /// <summary>
        /// Two-byte value times 0.05. Raw 200 gives 10.000.
        /// </summary>
        private void engineFuelRate(byte[] pidPayload)
        {
            double val = ((pidPayload[0] << 8) | pidPayload[1]) * 0.05;
            formatData(DT_DECIMAL_FLOAT3, val);
        }

        /// <summary>
        /// Only three codes have names. Everything else prints " * Unknown * 0x" followed by two
        /// lowercase hex digits. This runs in both modes, like obdStandards.
        /// </summary>
        private void emissionDesign(byte[] pidPayload)
        {
            String result;
            switch (pidPayload[0])
            {
                case 0xE:
                    result = "Heavy Duty Vehicles (EURO IV) B1";
                    break;
                case 0xF:
                    result = "Heavy Duty Vehicles (EURO V) B2";
                    break;
                case 0x10:
                    result = "Heavy Duty Vehicles (EURO EEV) C";
                    break;
                default:
                    result = " * Unknown * 0x" + String.Format("{0:x2} ", (int)pidPayload[0]);
                    break;
            }
            formatData(DT_STRING, result);
        }

        /// <summary>
        /// Byte A minus 125, so 0 gives -125 and 225 gives 100.
        /// </summary>
        private void torque(byte[] pidPayload)
        {
            int val = pidPayload[0] - 125;
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Two-byte big-endian value shown as an integer.
        /// </summary>
        private void refTorque(byte[] pidPayload)
        {
            int val = (pidPayload[0] << 8) | pidPayload[1];
            formatData(DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Subtracts 125 from each of bytes A to E, so the payload must hold at least five bytes.
        /// </summary>
        private void torqueData(byte[] pidPayload)
        {
            double val1 = pidPayload[0] - 125;
            double val2 = pidPayload[1] - 125;
            double val3 = pidPayload[2] - 125;
            double val4 = pidPayload[3] - 125;
            double val5 = pidPayload[4] - 125;
            string result = "Idle:{0:d}  P1:{0:d}, P2:{0:d}, P3:{0:d}, P4:{0:d} ";
            result = String.Format(result, val1, val2, val3, val4, val5);
            formatData(DT_STRING, result);
        }

        /// <summary>
        /// Text-mode only. The whole payload is handed to a RawData widget.
        /// </summary>
        private void rawData(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                RawData rawData = new RawData(getHeadTxt());
                rawData.setData(pidPayload);
                targetPanel.add(rawData);
            }
        }

        /// <summary>
        /// In both modes byte 0 is skipped when reading sensor values. Bytes 1-2 and 3-4 are
        /// big-endian words, each plotted as a percentage of 65536, so 0x80 0x00 gives 50. In text
        /// mode the full payload, including byte 0, goes to MafSensorInfo.
        /// </summary>
        private void mafSensorInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "MAF A g/s", a), new PlotDataItem.PlotDataItemValue(Color.Green, "MAF B g/s", b) };
                PlotDataItem plotDataItem = new PlotDataItem(100, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                MafSensorInfo mafSensorInfo = new MafSensorInfo(headTxt);
                mafSensorInfo.setData(pidPayload);
                targetPanel.add(mafSensorInfo);
            }
        }

        /// <summary>
        /// Plots bytes 1 and 2 as single-byte percentages of 256 (128 gives 50). Byte 0 is not
        /// plotted. In text mode the full payload goes to CoolantSensorInfo.
        /// </summary>
        private void coolantSensorInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Temp A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Temp B", b) };
                PlotDataItem plotDataItem = new PlotDataItem(100, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                CoolantSensorInfo coolantSensorInfo = new CoolantSensorInfo(headTxt);
                coolantSensorInfo.setData(pidPayload);
                targetPanel.add(coolantSensorInfo);
            }
        }

        /// <summary>
        /// Plotting reads six single bytes at indexes 1 to 6, so the payload needs at least seven
        /// bytes. Each byte is a percentage of 256, and the plot height is 150.
        /// </summary>
        private void iatSensorInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = (double)pidPayload[3] * 100.0 / 256.0;
                double d = (double)pidPayload[4] * 100.0 / 256.0;
                double e = (double)pidPayload[5] * 100.0 / 256.0;
                double f = (double)pidPayload[6] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Temp A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Temp B", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Temp C", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Temp D", d), new PlotDataItem.PlotDataItemValue(Color.Orange, "Temp E", e), new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Temp F", f) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                IatSensorInfo iatSensorInfo = new IatSensorInfo(headTxt);
                iatSensorInfo.setData(pidPayload);
                targetPanel.add(iatSensorInfo);
            }
        }

        /// <summary>
        /// Six single-byte series at indexes 1 to 6, in the order commanded, actual and error for
        /// A, then the same for B. Each is scaled by 100/256.
        /// </summary>
        private void egrInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = (double)pidPayload[3] * 100.0 / 256.0;
                double d = (double)pidPayload[4] * 100.0 / 256.0;
                double e = (double)pidPayload[5] * 100.0 / 256.0;
                double f = (double)pidPayload[6] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded EGR A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Actual EGR A", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "EGR A Error", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Commanded EGR B", d), new PlotDataItem.PlotDataItemValue(Color.Orange, "Actual EGR B", e), new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "EGR B Error", f) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                EgrInfo egrInfo = new EgrInfo(headTxt);
                egrInfo.setData(pidPayload);
                targetPanel.add(egrInfo);
            }
        }

        /// <summary>
        /// Four single-byte series at indexes 1 to 4, each scaled by 100/256. The payload needs at
        /// least five bytes when plotting.
        /// </summary>
        private void dieselIntakeInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = (double)pidPayload[3] * 100.0 / 256.0;
                double d = (double)pidPayload[4] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded Intake A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Relative Intake A", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Commanded Intake B", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Relative Intake B", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                DieselIntakeInfo dieselIntakeInfo = new DieselIntakeInfo(headTxt);
                dieselIntakeInfo.setData(pidPayload);
                targetPanel.add(dieselIntakeInfo);
            }
        }

        /// <summary>
        /// Four single-byte EGR temperature series at indexes 1 to 4. 255 plots as 99.6.
        /// </summary>
        private void egrTempInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = (double)pidPayload[3] * 100.0 / 256.0;
                double d = (double)pidPayload[4] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "EGR Temp A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "EGR Temp B", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "EGR Temp C", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "EGR Temp D", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                EgrTempInfo egrTempInfo = new EgrTempInfo(headTxt);
                egrTempInfo.setData(pidPayload);
                targetPanel.add(egrTempInfo);
            }
        }

        /// <summary>
        /// Four single-byte series at indexes 1 to 4, in the order commanded then relative for A,
        /// then for B.
        /// </summary>
        private void throttleActuatorInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = (double)pidPayload[3] * 100.0 / 256.0;
                double d = (double)pidPayload[4] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded Throttle A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Relative Throttle A", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Commanded Throttle B", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Relative Throttle B", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                ThrottleActuatorInfo throttleActuatorInfo = new ThrottleActuatorInfo(headTxt);
                throttleActuatorInfo.setData(pidPayload);
                targetPanel.add(throttleActuatorInfo);
            }
        }

        /// <summary>
        /// This layout mixes widths. Bytes 1-2, 3-4, 6-7 and 8-9 are 16-bit words scaled by
        /// 100/65536, and bytes 5 and 10 are single bytes scaled by 100/256. The payload needs at
        /// least 11 bytes when plotting.
        /// </summary>
        private void fuelPressureInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double c = (double)pidPayload[5] * 100.0 / 256.0;
                double d = ((pidPayload[6] << 8) | pidPayload[7]) * 100.0 / 65536.0;
                double e = ((pidPayload[8] << 8) | pidPayload[9]) * 100.0 / 65536.0;
                double f = (double)pidPayload[10] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Demanded Pressure A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Actual Pressure A", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Fuel Temp A (°C)", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Demanded Pressure B", d), new PlotDataItem.PlotDataItemValue(Color.Orange, "Actual Pressure B", e), new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Fuel Temp B (°C)", f) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                FuelPressureInfo fuelPressureInfo = new FuelPressureInfo(headTxt);
                fuelPressureInfo.setData(pidPayload);
                targetPanel.add(fuelPressureInfo);
            }
        }

        /// <summary>
        /// Four big-endian words at byte pairs 1-2, 3-4, 5-6 and 7-8, each a percentage of 65536.
        /// The payload needs nine bytes.
        /// </summary>
        private void injectionPressureInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double c = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                double d = ((pidPayload[7] << 8) | pidPayload[8]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Req. Press. A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Fuel Press. A", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. Press. B", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Fuel Press. B", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                InjectionPressureInfo injectionPressureInfo = new InjectionPressureInfo(headTxt);
                injectionPressureInfo.setData(pidPayload);
                targetPanel.add(injectionPressureInfo);
            }
        }

        /// <summary>
        /// Two single-byte series at indexes 1 and 2, each scaled by 100/256.
        /// </summary>
        private void turboInletPressureInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Inlet Press. A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Inlet Press. B", b) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                TurboInletPressureInfo turboInletPressureInfo = new TurboInletPressureInfo(headTxt);
                turboInletPressureInfo.setData(pidPayload);
                targetPanel.add(turboInletPressureInfo);
            }
        }

        /// <summary>
        /// Four words at byte pairs 1-2 to 7-8, in the order requested then actual, first for A,
        /// then for B.
        /// </summary>
        private void boostPressureControlInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double c = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                double d = ((pidPayload[7] << 8) | pidPayload[8]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Req. Press. A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Boost Press. A", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. Press. B", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Boost Press. B", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                BoostPressureControlInfo boostPressureControlInfo = new BoostPressureControlInfo(headTxt);
                boostPressureControlInfo.setData(pidPayload);
                targetPanel.add(boostPressureControlInfo);
            }
        }

        /// <summary>
        /// Four single-byte series at indexes 1 to 4, requested and actual VGT position for A, then
        /// for B.
        /// </summary>
        private void vgtControlInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = (double)pidPayload[3] * 100.0 / 256.0;
                double d = (double)pidPayload[4] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Req. VGT A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "VGT A", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. VGT B", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "VGT B", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                VgtControlInfo vgtControlInfo = new VgtControlInfo(headTxt);
                vgtControlInfo.setData(pidPayload);
                targetPanel.add(vgtControlInfo);
            }
        }

        /// <summary>
        /// Four single-byte series at indexes 1 to 4, requested and actual wastegate for A, then
        /// for B.
        /// </summary>
        private void wastegateControlInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = (double)pidPayload[3] * 100.0 / 256.0;
                double d = (double)pidPayload[4] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Req. WG A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "WG A", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. WG B", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "WG B", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                WastegateControlInfo wastegateControlInfo = new WastegateControlInfo(headTxt);
                wastegateControlInfo.setData(pidPayload);
                targetPanel.add(wastegateControlInfo);
            }
        }

        /// <summary>
        /// Two words, bank 1 from bytes 1-2 and bank 2 from bytes 3-4, each a percentage of 65536.
        /// </summary>
        private void exhaustPressureInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2", b) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                ExhaustPressureInfo exhaustPressureInfo = new ExhaustPressureInfo(headTxt);
                exhaustPressureInfo.setData(pidPayload);
                targetPanel.add(exhaustPressureInfo);
            }
        }

        /// <summary>
        /// Two words from bytes 1-2 and 3-4. 0xFF 0xFF plots as just under 100.
        /// </summary>
        private void turboRpmInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Turbo A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Turbo B", b) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                TurboRpmInfo turboRpmInfo = new TurboRpmInfo(headTxt);
                turboRpmInfo.setData(pidPayload);
                targetPanel.add(turboRpmInfo);
            }
        }

        /// <summary>
        /// This layout mixes widths. The compressor inlet and outlet values are single bytes at 1
        /// and 2, and the turbine values are words at 3-4 and 5-6, so the payload needs seven
        /// bytes.
        /// </summary>
        private void turboTemperatureInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double d = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Compressor IN", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Compressor OUT", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Turbine IN", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Turbine OUT", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                TurboTemperatureInfo turboTempInfo = new TurboTemperatureInfo(headTxt);
                turboTempInfo.setData(pidPayload);
                targetPanel.add(turboTempInfo);
            }
        }

        /// <summary>
        /// Four single-byte series at indexes 1 to 4, for bank 1 sensors 1 and 2, then bank 2.
        /// </summary>
        private void chargeAirCoolerTemperatureInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = (double)pidPayload[1] * 100.0 / 256.0;
                double b = (double)pidPayload[2] * 100.0 / 256.0;
                double c = (double)pidPayload[3] * 100.0 / 256.0;
                double d = (double)pidPayload[4] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1, Sensor 1", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1, Sensor 2", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2, Sensor 1", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2, Sensor 2", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                ChargeAirCoolerTemperatureInfo chargeAirCoolerTempInfo = new ChargeAirCoolerTemperatureInfo(headTxt);
                chargeAirCoolerTempInfo.setData(pidPayload);
                targetPanel.add(chargeAirCoolerTempInfo);
            }
        }

        /// <summary>
        /// Four words at byte pairs 1-2 to 7-8. The plot labels are always "Sensor 1" to "Sensor
        /// 4". startSensor is only passed on to the EgtInfo widget in text mode.
        /// </summary>
        private void egtInfo(byte[] pidPayload, int startSensor)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double c = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                double d = ((pidPayload[7] << 8) | pidPayload[8]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Sensor 1", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Sensor 2", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Sensor 3", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Sensor 4", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                EgtInfo egtInfo = new EgtInfo(headTxt, startSensor);
                egtInfo.setData(pidPayload);
                targetPanel.add(egtInfo);
            }
        }

        /// <summary>
        /// Three words at byte pairs 1-2, 3-4 and 5-6, for delta, inlet and outlet pressure. The
        /// payload needs seven bytes.
        /// </summary>
        private void dpfPressureInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double c = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Delta Pressure", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Inlet Pressure", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Outlet Pressure", c) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                DpfPressureInfo dpfPressureInfo = new DpfPressureInfo(headTxt);
                dpfPressureInfo.setData(pidPayload);
                targetPanel.add(dpfPressureInfo);
            }
        }

        /// <summary>
        /// Four words at byte pairs 1-2 to 7-8, for inlet and outlet of bank 1, then bank 2.
        /// </summary>
        private void dpfTemperatureInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double c = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                double d = ((pidPayload[7] << 8) | pidPayload[8]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Inlet", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1 Outlet", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2 Inlet", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2 Outlet", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                DpfTemperatureInfo dpfTemperatureInfo = new DpfTemperatureInfo(headTxt);
                dpfTemperatureInfo.setData(pidPayload);
                targetPanel.add(dpfTemperatureInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to NoxNteInfo, and nothing is plotted.
        /// </summary>
        private void noxNteInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                NoxNteInfo noxNteInfo = new NoxNteInfo(headTxt);
                noxNteInfo.setData(pidPayload);
                targetPanel.add(noxNteInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to PmNteInfo.
        /// </summary>
        private void pmNteInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                PmNteInfo pmNteInfo = new PmNteInfo(headTxt);
                pmNteInfo.setData(pidPayload);
                targetPanel.add(pmNteInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to RunTimeInfo. This is separate from runTime,
        /// which formats a single 16-bit counter.
        /// </summary>
        private void runTimeInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                RunTimeInfo runTimeInfo = new RunTimeInfo(headTxt);
                runTimeInfo.setData(pidPayload);
                targetPanel.add(runTimeInfo);
            }
        }

        /// <summary>
        /// Text-mode only. baseNum is passed to setData together with the payload, and the
        /// dispatcher uses 1, 6, 11 or 16 depending on the device PID.
        /// </summary>
        private void auxiliaryEmissionControlDeviceInfo(byte[] pidPayload, int baseNum)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                AuxiliaryEmissionControlDeviceInfo auxiliaryEmissionControlDeviceInfo = new AuxiliaryEmissionControlDeviceInfo(headTxt);
                auxiliaryEmissionControlDeviceInfo.setData(pidPayload, baseNum);
                targetPanel.add(auxiliaryEmissionControlDeviceInfo);
            }
        }

        /// <summary>
        /// Four words at byte pairs 1-2 to 7-8, for sensors 1 and 2 of bank 1, then bank 2.
        /// </summary>
        private void noxSensorInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double c = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                double d = ((pidPayload[7] << 8) | pidPayload[8]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1 Sensor 2", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2 Sensor 1", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2 Sensor 2", d) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                NoxSensorInfo noxSensorInfo = new NoxSensorInfo(headTxt);
                noxSensorInfo.setData(pidPayload);
                targetPanel.add(noxSensorInfo);
            }
        }

        /// <summary>
        /// Two words from bytes 1-2 and 3-4, average and requested average reagent use, each a
        /// percentage of 65536.
        /// </summary>
        private void noxControlInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Avg. Reagent Use", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Req. Avg. Reagent Use", b) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                NoxControlInfo noxControlInfo = new NoxControlInfo(headTxt);
                noxControlInfo.setData(pidPayload);
                targetPanel.add(noxControlInfo);
            }
        }

        /// <summary>
        /// Two words from bytes 1-2 and 3-4 for the two bank sensors.
        /// </summary>
        private void pmSensorInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2 Sensor 1", b) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                PmSensorInfo pmSensorInfo = new PmSensorInfo(headTxt);
                pmSensorInfo.setData(pidPayload);
                targetPanel.add(pmSensorInfo);
            }
        }

        /// <summary>
        /// Two words from bytes 1-2 and 3-4 for MAP sensors A and B.
        /// </summary>
        private void mapSensorInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "MAP A", a), new PlotDataItem.PlotDataItemValue(Color.Green, "MAP B", b) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                MapSensorInfo mapSensorInfo = new MapSensorInfo(headTxt);
                mapSensorInfo.setData(pidPayload);
                targetPanel.add(mapSensorInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to ScrInducementInfo.
        /// </summary>
        private void scrInducementInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                ScrInducementInfo scrInducementInfo = new ScrInducementInfo(headTxt);
                scrInducementInfo.setData(pidPayload);
                targetPanel.add(scrInducementInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to DieselAftertreatmentInfo.
        /// </summary>
        private void dieselAftertreatmentInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                DieselAftertreatmentInfo dieselAftertreatmentInfo = new DieselAftertreatmentInfo(headTxt);
                dieselAftertreatmentInfo.setData(pidPayload);
                targetPanel.add(dieselAftertreatmentInfo);
            }
        }

        /// <summary>
        /// Eight words at byte pairs 1-2 through 15-16: four concentration series, then four lambda
        /// series. The payload needs at least 17 bytes when plotting. Both PIDs 0x8C and 0x9C use
        /// this layout.
        /// </summary>
        private void oxygenSensorWideRangeInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[1] << 8) | pidPayload[2]) * 100.0 / 65536.0;
                double b = ((pidPayload[3] << 8) | pidPayload[4]) * 100.0 / 65536.0;
                double c = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                double d = ((pidPayload[7] << 8) | pidPayload[8]) * 100.0 / 65536.0;
                double e = ((pidPayload[9] << 8) | pidPayload[10]) * 100.0 / 65536.0;
                double f = ((pidPayload[11] << 8) | pidPayload[12]) * 100.0 / 65536.0;
                double g = ((pidPayload[13] << 8) | pidPayload[14]) * 100.0 / 65536.0;
                double h = ((pidPayload[15] << 8) | pidPayload[16]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Conc B1 S1", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Conc B1 S2", b), new PlotDataItem.PlotDataItemValue(Color.Blue, "Conc B2 S1", c), new PlotDataItem.PlotDataItemValue(Color.Magenta, "Conc B2 S2", d), new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Lambda B1 S1", e), new PlotDataItem.PlotDataItemValue(Color.Orange, "Lambda B1 S2", f), new PlotDataItem.PlotDataItemValue(Color.BlueViolet, "Lambda B2 S1", g), new PlotDataItem.PlotDataItemValue(Color.Brown, "Lambda B2 S2", h) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                OxygenSensorWideRangeInfo oxygenSensorWideRangeInfo = new OxygenSensorWideRangeInfo(headTxt);
                oxygenSensorWideRangeInfo.setData(pidPayload);
                targetPanel.add(oxygenSensorWideRangeInfo);
            }
        }

        /// <summary>
        /// Reads words at bytes 2-3 and 5-6, skipping bytes 0, 1 and 4. So the plot uses one word
        /// per bank sensor out of a three-byte group per sensor.
        /// </summary>
        private void pmSensorOutputInfo(byte[] pidPayload)
        {
            if (parent.isPlotting())
            {
                double a = ((pidPayload[2] << 8) | pidPayload[3]) * 100.0 / 65536.0;
                double b = ((pidPayload[5] << 8) | pidPayload[6]) * 100.0 / 65536.0;
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", a), new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2 Sensor 1", b) };
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);
                parent.plotData(plotDataItem);
            }
            else
            {
                string headTxt = getHeadTxt();
                PmSensorOutputInfo pmSensorOutputInfo = new PmSensorOutputInfo(headTxt);
                pmSensorOutputInfo.setData(pidPayload);
                targetPanel.add(pmSensorOutputInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to WwhVehicleObdInfo.
        /// </summary>
        private void wwhVehicleObdInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                WwhVehicleObdInfo wwhVehicleObdInfo = new WwhVehicleObdInfo(headTxt);
                wwhVehicleObdInfo.setData(pidPayload);
                targetPanel.add(wwhVehicleObdInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to WwhEcuObdInfo.
        /// </summary>
        private void wwhEcuObdInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                WwhEcuObdInfo wwhEcuObdInfo = new WwhEcuObdInfo(headTxt);
                wwhEcuObdInfo.setData(pidPayload);
                targetPanel.add(wwhEcuObdInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to FuelSystemControlStatusInfo.
        /// </summary>
        private void fuelSystemControlStatusInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                FuelSystemControlStatusInfo fuelSystemControlStatusInfo = new FuelSystemControlStatusInfo(headTxt);
                fuelSystemControlStatusInfo.setData(pidPayload);
                targetPanel.add(fuelSystemControlStatusInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to WwhObdCountersInfo.
        /// </summary>
        private void wwhObdCountersInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                WwhObdCountersInfo wwhObdCountersInfo = new WwhObdCountersInfo(headTxt);
                wwhObdCountersInfo.setData(pidPayload);
                targetPanel.add(wwhObdCountersInfo);
            }
        }

        /// <summary>
        /// Text-mode only. The raw payload goes to NoxControlInducementInfo.
        /// </summary>
        private void noxControlInducementInfo(byte[] pidPayload)
        {
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt();
                NoxControlInducementInfo noxControlInducementInfo = new NoxControlInducementInfo(headTxt);
                noxControlInducementInfo.setData(pidPayload);
                targetPanel.add(noxControlInducementInfo);
            }
        }

        /// <summary>
        /// Shows bytes A-B as four lowercase hex digits. 0x12 0x34 gives "1234 ".
        /// </summary>
        private void hex4Format(byte[] pidPayload)
        {
            int val = (pidPayload[0] << 8) | pidPayload[1];
            formatData(DT_HEX4, val);
        }

        /// <summary>
        /// Shared output path for the single-value decoders. The value is boxed, and each branch
        /// unboxes it with a fixed type. The float codes need a double, most int and hex codes need
        /// an int, and the 16-digit hex codes need a long. Unboxing to any other type throws
        /// InvalidCastException, so callers must pair each code with a value of exactly that type.
        /// A code not listed in a switch adds nothing in text mode and plots 0 before range
        /// scaling.
        /// </summary>
        private void formatData(int dataType, object value)
        {
            if (parent.isPlotting())
            {
                // Scale data value to a normalized value 'norm' between 0 and 100.
                
                double norm = 0;
                
                // A string value leaves norm at 0, so string results plot as the range minimum
                // mapped through the formula below.
                switch (dataType)
                {
                    case DT_DECIMAL_FLOAT3:
                    case DT_DECIMAL_FLOAT2:
                    case DT_DECIMAL_FLOAT1:
                        norm = (double)value;
                        break;
                    case DT_STRING:
                        break;
                    case DT_DECIMAL_INT:
                    case DT_HEX2:
                    case DT_HEX4:
                    case DT_HEX8:
                    case DT_HEX4_GROUP:
                    case DT_HEX8_GROUP:
                        norm = (int)value;
                        break;
                    case DT_HEX16:
                    case DT_HEX16_GROUP:
                    case DT_HEX16_2GROUP:
                    case DT_HEX16_4GROUP:
                        norm = (long)value;
                        break;

                }
                
                // PidGroup.pids is indexed from PID 1.
                int mainPidsIdx = pid - 1; 
                // The PID is used as a one-based index into PidGroup.pids, so pid must be at least
                // 1. The min/max values of that entry define the scale. For example, with min -40
                // and max 215, a value of 87.5 becomes (87.5 + 40) / 255 * 100 = 50. If min equals
                // max, the double division yields infinity or NaN.
                Pid mainPid = PidGroup.pids[mainPidsIdx];
                double range = mainPid.maxValue - mainPid.minValue;
                norm = norm - mainPid.minValue;
                norm = norm / range * 100;
                // Every plotted value is also logged to the form's parent text output, one per
                // line.
                parent.parent.appendText("scaled data=" + norm + "\r\n");

                // View values to Data Plot Item 
                
                PlotDataItem.PlotDataItemValue[] values = { new PlotDataItem.PlotDataItemValue(Color.Red, "", norm) };
                // Single-value plots are always 150 high, with one red series and an empty label.
                PlotDataItem plotDataItem = new PlotDataItem(150, getHeadTxt(), pid, values);    
                parent.plotData(plotDataItem);
            }
            else
            {
                // View values to Simple Data Item. 

                checkCreateSimpleData();

                // The row label is the PID as four lowercase hex digits in brackets, followed by
                // the configured name. For example, PID 0x0C gives "[0x000c] <name>".
                String valueTxt = "[" + String.Format("0x{0:x4}", pid) + "] " + getHeadTxt();
                
                switch (dataType)
                {
                    case DT_DECIMAL_FLOAT3:
                        // Each float code rounds to its number of decimals. 12.345 prints "12.345
                        // ", "12.35 " or "12.3 " for the three codes.
                        parent.simpleData.add(valueTxt, String.Format("{0:0.000} ", (double)value));
                        break;
                    case DT_DECIMAL_FLOAT2:
                        parent.simpleData.add(valueTxt, String.Format("{0:0.00} ", (double)value));
                        break;
                    case DT_DECIMAL_FLOAT1:
                        parent.simpleData.add(valueTxt, String.Format("{0:0.0} ", (double)value));
                        break;
                    case DT_STRING:
                        parent.simpleData.add(valueTxt, (String)value);
                        break;
                    case DT_DECIMAL_INT:
                        // Integer and hex codes all add a trailing space after the formatted
                        // number. DT_HEX2 prints 10 as "0a ".
                        parent.simpleData.add(valueTxt, String.Format("{0:d} ", (int)value));
                        break;
                    case DT_HEX2:
                        parent.simpleData.add(valueTxt, String.Format("{0:x2} ", (int)value));
                        break;
                    case DT_HEX4:
                        parent.simpleData.add(valueTxt, String.Format("{0:x4} ", (int)value));
                        break;
                    case DT_HEX8:
                        parent.simpleData.add(valueTxt, String.Format("{0:x8} ", (int)value));
                        break;
                    case DT_HEX16:
                        parent.simpleData.add(valueTxt, String.Format("{0:x16} ", (Int64)value));
                        break;
                    case DT_HEX4_GROUP:
                        // Splits the low 16 bits into two byte pairs. 0x1234 prints "12 34 ".
                        parent.simpleData.add(valueTxt, String.Format("{0:x2} {1:x2} ", ((int)value >> 8) & 0xFF, (int)value & 0xFF));
                        break;
                    case DT_HEX8_GROUP:
                        // Splits the int into four bytes from most to least significant.
                        // 0x01020304 prints "01 02 03 04 ".
                        parent.simpleData.add(valueTxt, String.Format("{0:x2} {1:x2} {2:x2} {3:x2} ", ((int)value >> 24) & 0xFF, ((int)value >> 16) & 0xFF, ((int)value >> 8) & 0xFF, (int)value & 0xFF));
                        break;
                    case DT_HEX16_GROUP:
                        // Splits the long into eight space-separated bytes, most significant
                        // first.
                        parent.simpleData.add(valueTxt, String.Format("{0:x2} {1:x2} {2:x2} {3:x2} {4:x2} {5:x2} {6:x2} {7:x2} ", ((long)value >> 56) & 0xFF, ((long)value >> 48) & 0xFF, ((long)value >> 40) & 0xFF, ((long)value >> 32) & 0xFF, ((long)value >> 24) & 0xFF, ((long)value >> 16) & 0xFF, ((long)value >> 8) & 0xFF, (long)value & 0xFF));
                        break;
                    case DT_HEX16_2GROUP:
                        // Prints the same eight bytes as two blocks of four, for example "01234567
                        // 89abcdef ".
                        parent.simpleData.add(valueTxt, String.Format("{0:x2}{1:x2}{2:x2}{3:x2} {4:x2}{5:x2}{6:x2}{7:x2} ", ((long)value >> 56) & 0xFF, ((long)value >> 48) & 0xFF, ((long)value >> 40) & 0xFF, ((long)value >> 32) & 0xFF, ((long)value >> 24) & 0xFF, ((long)value >> 16) & 0xFF, ((long)value >> 8) & 0xFF, (long)value & 0xFF));
                        break;
                    case DT_HEX16_4GROUP:
                        // Prints the same eight bytes as four blocks of two bytes each, for
                        // example "0123 4567 89ab cdef ".
                        parent.simpleData.add(valueTxt, String.Format("{0:x2}{1:x2} {2:x2}{3:x2} {4:x2}{5:x2} {6:x2}{7:x2} ", ((long)value >> 56) & 0xFF, ((long)value >> 48) & 0xFF, ((long)value >> 40) & 0xFF, ((long)value >> 32) & 0xFF, ((long)value >> 24) & 0xFF, ((long)value >> 16) & 0xFF, ((long)value >> 8) & 0xFF, (long)value & 0xFF));
                        break;
                }
            }
        }

        /// <summary>
        /// parent.simpleData is one container shared through the form. A new container is created
        /// when there is none, or when the current one is not on this parser's target panel. After
        /// switching panels, later rows go to a fresh container and the old one stops receiving
        /// rows. Callers must invoke this before simpleData.add.
        /// </summary>
        private void checkCreateSimpleData()
        {
            if (parent.simpleData == null || !targetPanel.Contains(parent.simpleData))
            {
                parent.simpleData = new SimpleData("Simple Data");
                targetPanel.add(parent.simpleData);
            }
        }

        /// <summary>
        /// Every plot title and result widget header comes from the configured PID name.
        /// </summary>
        private String getHeadTxt()
        {
            return pidItem.name;
        }

        /*
         * Supported PIDs
         */
        private void pidParser(byte[] pidPayload)
        {
            // Decodes a 32-bit supported-PID bitmap and logs it to the form's parent text output.
            // Bit 31 (from byte A) stands for the first PID after the bitmap PID, and bit 0
            // signals that the next bitmap PID is supported. For example, payload 80 00 00 01 on
            // PID 0x00 enables checkbox 1 of group 0 and checkbox 0 of group 1, then requests PID
            // 0x20.
            parent.parent.appendText("== PID RESULT ==\r\n");
            // Byte A ends up in the top eight bits, so val is negative when byte A's high bit is
            // set. That does not matter, because each bit is isolated by shifting and masking with
            // 1.
            int val = 0;
            for (int i = 0; i < 4; i++)
            {
                val = (val << 8) | ((int)pidPayload[i] & 255);
            }
            parent.parent.appendText("bitmap = " + String.Format("{0:x8} ", val) + "\r\n");
            // The group index runs from 0 to 6 for bitmap PIDs 0x00, 0x20, …, 0xC0. It selects the
            // checkbox row on the vehicle data panel.
            int group = 0;
            // A value of 0 means no follow-up request. Bitmap PID 0x00 is never requested from
            // here, so 0 can serve as that marker.
            byte nextPid = 0x00;

            switch (pid)
            {
                case 0x00:
                    group = 0;
                    if ((val & 1) != 0)
                    {
                        nextPid = 0x20;
                    }
                    break;
                case 0x20:
                    group = 1; 
                    if ((val & 1) != 0)
                    {
                        nextPid = 0x40;
                    }
                    break;
                case 0x40:
                    group = 2;
                    if ((val & 1) != 0)
                    {
                        nextPid = 0x60;
                    }
                    break;
                case 0x60:
                    group = 3;
                    if ((val & 1) != 0)
                    {
                        nextPid = 0x80;
                    }
                    break;
                case 0x80:
                    group = 4;
                    if ((val & 1) != 0)
                    {
                        nextPid = (byte)0xA0;
                    }
                    break;
                case 0xA0:
                    group = 5; 
                    if ((val & 1) != 0)
                    {
                        nextPid = (byte)0xC0;
                    }
                    break;
                // The last group never sets nextPid, so the chain of bitmap requests stops at 0xC0
                // whatever bit 0 says.
                case 0xC0:
                    group = 6;
                    break;
                // Any other PID keeps group 0 and sends no request. Only the bitmap PIDs are sent
                // here by parsePid.
                default:
                    break;
            }

            // Iterations 0 to 30 test bits 31 down to 1 and enable checkboxes 1 to 31 of the
            // group. Bit 0 is left for the next line.
            for (int i = 0; i <= 30; i++)
            {
                vehicleDataPanel.setCbEnabled(group, i + 1, (((val >> (31 - i)) & 1) == 1));
            }
            // Bit 0 enables checkbox 0 of the next group, the checkbox for the next bitmap PID
            // itself. For group 6 this passes group index 7.
            vehicleDataPanel.setCbEnabled(group + 1, 0, ((val & 1) == 1));

            // Sends a current-data request for the next bitmap PID. The walk through the groups
            // therefore advances only while each bitmap sets its last bit.
            if (nextPid != 0x00)
            {
                parent.sendMsg(new TxMsg(new byte[] { TxMsg.MODE_CURRENT, nextPid }));
            }
        }

        /// <summary>
        /// Returns the 1-based position of the lowest set bit, or 0 when data is 0. For example,
        /// 0x01 gives 1, 0x08 gives 4, and 0x0C gives 3. All 32 bit positions of the uint are
        /// tested.
        /// </summary>
        public static int getFirstBitSet(uint data)
        {
            int bit = 0;
            for (int i = 0; i < 32; i++)
            {
                if (((1 << i) & data) != 0)
                {
                    bit = i + 1;
                    break;
                }
            }
            return bit;
        }
    }
}
