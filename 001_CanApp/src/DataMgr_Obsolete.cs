/*
 * Decodes OBD-II PID response payloads into either text rows or plot samples. Each payload is laid
 * out as a mode byte, a PID byte, then data bytes. currDataMgr is the single public entry: it
 * switches on the PID byte and hands the whole payload to one decoder, with several PIDs sharing a
 * decoder and unlisted PIDs going to defaultAction. Each decoder asks parent.isPlotting() and then
 * either builds a PlotDataItem for parent.plotData, or builds a display object or text row for
 * targetPanel. Scalar decoders go through formatData, which in text mode appends to one lazily
 * created SimpleData and in plot mode rescales by the PID table's minimum and maximum;
 * supported-PID bitmaps instead enable checkboxes on vehicleDataPanel.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing;

using CanApp.Data;
using CanApp.Obd2;

namespace CanApp
{
    /// <summary>
    /// Holds no per-PID state between calls except the shared SimpleData, so the order in which
    /// payloads arrive only affects the order of rows inside that one SimpleData and on
    /// targetPanel.
    /// </summary>
    public class DataMgr_Obsolete
    {
        /// <summary>
        /// Indices into the payload array: index 0 is the mode byte, index 1 the PID byte, and data
        /// bytes A through Z start at index 2, so BYTE_Z is 27. Any decoder that reads BYTE_x needs
        /// a payload at least x+1 bytes long, or the indexer throws.
        /// </summary>
        public const int BYTE_MODE = 0;
        public const int BYTE_PID = 1;
        public const int BYTE_A = 2;
        public const int BYTE_B = 3;
        public const int BYTE_C = 4;
        public const int BYTE_D = 5;
        public const int BYTE_E = 6;
        public const int BYTE_F = 7;
        public const int BYTE_G = 8;
        public const int BYTE_H = 9;
        public const int BYTE_I = 10;
        public const int BYTE_J = 11;
        public const int BYTE_K = 12;
        public const int BYTE_L = 13;
        public const int BYTE_M = 14;
        public const int BYTE_N = 15;
        public const int BYTE_O = 16;
        public const int BYTE_P = 17;
        public const int BYTE_Q = 18;
        public const int BYTE_R = 19;
        public const int BYTE_S = 20;
        public const int BYTE_T = 21;
        public const int BYTE_U = 22;
        public const int BYTE_V = 23;
        public const int BYTE_W = 24;
        public const int BYTE_X = 25;
        public const int BYTE_Y = 26;
        public const int BYTE_Z = 27;

        /// <summary>
        /// Data-type codes understood by formatData. A negative code selects a fixed-point decimal
        /// with that many digits after the point, so -3 prints like "0.000". Zero passes a string
        /// through unchanged, and positive codes select integer or hex layouts. The boxed value
        /// given with a code must be exactly the type formatData unboxes it to.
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
        /// Supplies isPlotting() and plotData(). Through its own parent field it also supplies the
        /// text output used by pidParser and formatData and the DTC description table used by
        /// parseDtc.
        /// </summary>
        private Obd2Form parent;
        /// <summary>
        /// Receives every display object built in text mode, including the single shared
        /// SimpleData.
        /// </summary>
        private ResultPanel targetPanel;
        /// <summary>
        /// Used only by pidParser, which enables or disables PID checkboxes from a supported-PID
        /// bitmap.
        /// </summary>
        private VehicleDataPanel vehicleDataPanel;
        /// <summary>
        /// Stays null until the first text-mode scalar reaches formatData. checkCreateSimpleData
        /// then creates it and adds it to targetPanel once, and every later text-mode formatData
        /// call appends a row to this same instance.
        /// </summary>
        private SimpleData sd = null;

        // ============================
        public DataMgr_Obsolete(Obd2Form parent, ResultPanel targetPanel, VehicleDataPanel vehicleDataPanel)
        {
            // The three collaborators are stored as given with no checks. Decoders dereference
            // parent and targetPanel on almost every payload, and pidParser dereferences
            // vehicleDataPanel, so none of them can be null when payloads start arriving.
            this.parent = parent;
            this.targetPanel = targetPanel;
            this.vehicleDataPanel = vehicleDataPanel;
        }

        // ============================
        public void currDataMgr(byte[] payload)
        {
            // Dispatch looks only at the PID byte; the mode byte at index 0 is never examined
            // here. A PID byte of 0x0C, for example, routes to engineRpm. Every decoder receives
            // the complete payload and picks its own bytes through the BYTE_ constants.
            switch (payload[BYTE_PID])
            {
                // The seven supported-PID queries, one per 32-PID block, all go to pidParser.
                // pidParser turns the block's PID into a checkbox group index and reads the four
                // data bytes as a bitmap.
                case 0x00: // supported information
                case 0x20: // supported information
                case 0x40: // supported information
                case 0x60: // supported information
                case 0x80: // supported information
                case 0xa0: // supported information
                case 0xc0: // supported information
                    pidParser(payload);
                    break;
                case 0x01: // monitor status since DTC cleared
                    // PIDs 0x01 and 0x41 share parseMonitorStatus. The flag is false here and true
                    // for 0x41, and it is passed on unchanged to the MonitorStatus display object.
                    parseMonitorStatus(payload, false);
                    break;
                case 0x02: // DTC in the freeze frame
                    parseDtc(payload);
                    break;
                case 0x03: // fuel system status
                    fuelSystemStatus(payload);
                    break;
                case 0x04: // engine load
                    engineLoad(payload);
                    break;
                case 0x05: // coolant temperature
                    // The temperature decoder (byte A minus 40) is shared by 0x05, 0x0F, 0x5C and
                    // 0x84. These PIDs differ in the output only through the heading that
                    // getHeadTxt derives from the PID byte.
                    temperature(payload);
                    break;
                case 0x06: // fuel trim bank 1
                case 0x07: // fuel trim bank 2
                case 0x08: // fuel trim bank 3
                case 0x09: // fuel trim bank 4
                    // All four banks use the same centred percentage formula. The bank number
                    // reaches the output only through the PID-derived heading.
                    fuelTrim(payload);
                    break;
                case 0x0a: // fuel pressure
                    fuelPressure(payload);
                    break;
                case 0x0b: // inatke mnifold pressure
                    intakeMap(payload);
                    break;
                case 0x0c: // engine rpm
                    engineRpm(payload);
                    break;
                case 0x0d: // speed
                    vehicleSpeed(payload);
                    break;
                case 0x0e: // timing advance
                    timingAdvance(payload);
                    break;
                case 0x0f: // intake air temp
                    temperature(payload);
                    break;
                case 0x10: // MAF air flow
                    mafAirFlow(payload);
                    break;
                case 0x11: // throttle position
                    throttlePosition(payload);
                    break;
                case 0x12: // secondary air status
                    secondaryAirStatus(payload);
                    break;
                case 0x13: // o2 sensors present
                    oxygenSensorsPresent(payload);
                    break;
                case 0x14: // voltge sensor bank1 sensor1
                case 0x15: // voltge sensor bank1 sensor2
                case 0x16: // voltge sensor bank1 sensor3
                case 0x17: // voltge sensor bank1 sensor4
                case 0x18: // voltge sensor bank2 sensor1
                case 0x19: // voltge sensor bank2 sensor2
                case 0x1a: // voltge sensor bank2 sensor3
                case 0x1b: // voltge sensor bank2 sensor4
                    // All eight sensor PIDs share one decoder. As with the fuel trims, which
                    // sensor a value belongs to is visible only through the heading looked up from
                    // the PID.
                    oxygenSensorVoltAndPct(payload);
                    break;
                case 0x1c: // type of emision standards the veichle was desined to meet
                    obdStandards(payload);
                    break;
                case 0x1d: // o2 sensors present (4 banks)
                    oxygenSensorsPresent2(payload);
                    break;
                case 0x1e: // auxiliary input status
                    // True selects the basic form of AuxInputStatus; PID 0x65 further down reuses
                    // the same decoder with false.
                    auxInputStatus(payload, true);
                    break;
                case 0x1f: // time since engine satrt
                    runTime(payload);
                    break;
                case 0x21: // milfunction indicatior lamp(mil) on  (km)
                    milDistance(payload);
                    break;
                case 0x22: // fule rail pressure relative to manifold vacuum
                    fuelRailPressure(payload);
                    break;
                case 0x23: // fuel rail pressure
                    fuelRailPressure2(payload);
                    break;
                case 0x24: // o2s1_wr_lambda(1)
                case 0x25: // o2s2_wr_lambda(1)
                case 0x26: // o2s3_wr_lambda(1)
                case 0x27: // o2s4_wr_lambda(1)
                case 0x28: // o2s5_wr_lambda(1)
                case 0x29: // o2s6_wr_lambda(1)
                case 0x2a: // o2s7_wr_lambda(1)
                case 0x2b: // o2s8_wr_lambda(1)
                    // PIDs 0x24 to 0x2B read two 16-bit pairs, A-B and C-D. Text mode shows the
                    // second pair as a voltage.
                    oxygenSensorLambdaVoltage(payload);
                    break;
                case 0x2c: // commanded EGR
                    commandedEgr(payload);
                    break;
                case 0x2d: // EGR error
                    egrError(payload);
                    break;
                case 0x2e: // commanded evaporative purge
                    commandedEvapPurge(payload);
                    break;
                case 0x2f: // fuel level input
                    fuelLevel(payload);
                    break;
                case 0x30: // number of warm-ups since DTC cleared
                    warmupsSinceCodeCleared(payload);
                    break;
                case 0x31: // distance travelled since DTC clered
                    distanceSinceCodeCleared(payload);
                    break;
                case 0x32: // EVAP system vapour pressure
                    evapPressure(payload);
                    break;
                case 0x33: // atmospheric pressure                    
                    barometricPressure(payload);
                    break;
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x39:
                case 0x3a:
                case 0x3b:
                    // PIDs 0x34 to 0x3B use the same A-B pair as 0x24 to 0x2B. They read C-D as a
                    // current centred on 128 instead of as a voltage.
                    oxygenSensorLambdaCurrent(payload);
                    break;
                case 0x3c: // catalyst temperature
                case 0x3d: // catalyst temperature
                case 0x3e: // catalyst temperature
                case 0x3f: // catalyst temperature
                    // Four catalyst PIDs share one decoder that works in tenths with a 40 offset.
                    catalystTemperature(payload);
                    break;
                case 0x41: // monitor status
                    parseMonitorStatus(payload, true);
                    break;
                case 0x42: // control module voltage
                    controlModuleVoltage(payload);
                    break;
                case 0x43: // absolute load Value
                    absoluteLoadValue(payload);
                    break;
                case 0x44: // commanded equivalence ratio
                    commandEqRatio(payload);
                    break;
                case 0x45: // relative throttle position
                    relativeThrottlePos(payload);
                    break;
                case 0x46: // ambient air temperature                   
                    ambientAirTemperature(payload);
                    break;
                case 0x47: // absolute throttle position B
                case 0x48: // absolute throttle position C
                case 0x49: // accelerator pedal position D
                case 0x4A: // accelerator pedal position E
                case 0x4B: // accelerator pedal position F
                case 0x4C: // commanded throttl actuator
                case 0x5A: // relative accelerator pedal position
                    // These PIDs all reuse relativeThrottlePos. Each of them is therefore reported
                    // as byte A scaled to 0 to 100 with one decimal, regardless of the label.
                    relativeThrottlePos(payload);
                    break;
                case 0x4D: // time run with MIL on
                    // 0x4D and 0x4E both show the raw 16-bit count from A-B with no scaling.
                    timeInMinutes(payload);
                    break;
                case 0x4E: // Time since trouble codes cleared
                    timeInMinutes(payload);
                    break;
                case 0x4F: // Maximum values for equivalence ratio, oxygen sensor voltage ,oxygen sensor current, and intake manifold absolute pressure
                    maxValues(payload);
                    break;
                case 0x51: // Fuel Type
                    fuelType(payload);
                    break;
                case 0x52: // Ethanol fuel %
                    ethanolFuelPct(payload);
                    break;
                case 0x53: // Absolute Evap system Vapor Pressure                    
                    absoluteEvapPressure(payload);
                    break;
                case 0x54: //  Evap system Vapor Pressure
                    evapPressure2(payload);
                    break;
                case 0x55: // Short term secondary oxygen sensor trim(bank 1 and 3)
                case 0x56: // long term secondary oxygen sensor trim(bank 1 and 3)
                    // 0x55 and 0x56 share one decoder for banks 1 and 3; 0x57 and 0x58 below use
                    // the bank 2 and 4 variant.
                    oxygenSensorTrim13(payload);
                    break;
                case 0x57: // Short term secondary oxygen sensor trim(bank 2 and 4)
                case 0x58: // long term secondary oxygen sensor trim(bank 2 and 4)
                    oxygenSensorTrim24(payload);
                    break;
                case 0x59: // Fuel rail absolute pressure
                    absoluteFuelRailPressure(payload);                    
                    break;
                case 0x5B: // Hybrid battery pack remaining life
                    hybridBatteryPackRemainingLife(payload);
                    break;
                case 0x5C: // Engine oil temperature
                    temperature(payload);
                    break;
                case 0x5D: // Fuel injection timing
                    fuelInjTiming(payload);                    
                    break;
                case 0x5E: // Engine fuel rate
                    engineFuelRate(payload);
                    break;
                case 0x5F: // Emission requirements to which vehicle is designed
                    emissionDesign(payload);
                    break;
                case 0x61: // Drivers demand engine - percent torque
                case 0x62: // Actual engine - percent torque
                    // 0x61 and 0x62, and 0x8E further down, all use byte A minus 125.
                    torque(payload);
                    break;
                case 0x63: // Reference engine torque
                    refTorque(payload);
                    break;
                case 0x64: // Engine percent torque data
                    torqueData(payload);
                    break;
                case 0x65: // Auxquliary input/output supported
                    auxInputStatus(payload, false);
                    break;
                case 0x66: // MAF sensor Data
                    mafSensorInfo(payload);
                    break;
                case 0x67: // Engine coolant temperature
                    coolantSensorInfo(payload);
                    break;
                case 0x68: // Intake temperature sensor
                    iatSensorInfo(payload);                    
                    break;
                case 0x69: // Commanded EGR and EGR error
                    egrInfo(payload);
                    break;
                case 0x6A: // Commanded diesel intake air flow control and relative intake air flow position
                    dieselIntakeInfo(payload);
                    break;
                case 0x6B: // Exhaust gas recirculation temperature
                    egrTempInfo(payload);
                    break;
                case 0x6C: // Commanded throttle actuator control and relative throttle position
                    throttleActuatorInfo(payload);
                    break;
                case 0x6D: // Fuel pressure control system 
                    fuelPressureInfo(payload);
                    break;
                case 0x6E: // Comanded injection pressure control system and pressuer
                    injectionPressureInfo(payload);
                    break;
                case 0x6F: // Turbocharger compressor inlet pressure
                    turboInletPressureInfo(payload);
                    break;
                case 0x70: // Boost pressure control
                    boostPressureControlInfo(payload);
                    break;
                case 0x71: // Variable Geometry turbo(VGT) control
                    vgtControlInfo(payload);
                    break;
                case 0x72: // Wastegate control
                    wastegateControlInfo(payload);
                    break;
                case 0x73: // Exhaust pressure
                    exhaustPressureInfo(payload);
                    break;
                case 0x74: // Turbocharger RPM
                    turboRpmInfo(payload);
                    break;
                case 0x75: // Turbocharger temperature
                case 0x76:  // Turbocharger temperature
                    // 0x75 and 0x76 share one decoder. That decoder reads a mix of single bytes
                    // and 16-bit pairs.
                    turboTemperatureInfo(payload);
                    break;
                case 0x77: // Charge air cooler temperature
                    chargeAirCoolerTemperatureInfo(payload);
                    break;
                case 0x78: // Exhaust gas temperature sensor
                case 0x79: // Exhaust gas temperature sensor
                    // The second argument is the first sensor number handed to EgtInfo: 1 for
                    // 0x78/0x79 and 5 for 0x98/0x99. The plot labels do not use it.
                    egtInfo(payload, 1);                    
                    break;
                case 0x7A: // DPF    
                case 0x7B: // DPF    
                    dpfPressureInfo(payload);
                    break;
                case 0x7C: // DPF temperature
                    dpfTemperatureInfo(payload);                    
                    break;
                case 0x7D: // NOx NTE
                    noxNteInfo(payload);
                    break;
                case 0x7E: // PM NTE
                    pmNteInfo(payload);
                    break;
                case 0x7F: // Engine run time for AECD
                    runTimeInfo(payload);
                    break;
                case 0x81: // Engine AECD-1
                    // The base number passed to the AECD decoder steps by 5 across the four AECD
                    // PIDs: 1 here, then 6, 11 and 16. It is forwarded to the display object's
                    // setData together with the payload.
                    auxiliaryEmissionControlDeviceInfo(payload, 1);                
                    break;
                case 0x82: // Engine AECD-2
                    auxiliaryEmissionControlDeviceInfo(payload, 6);
                    break;
                case 0x83: // NOx sensor
                    noxSensorInfo(payload);
                    break;
                case 0x84: // PM sensor
                    // PID 0x84 is decoded with the same byte-A minus 40 rule as the temperature
                    // PIDs.
                    temperature(payload);
                    break;
                case 0x85: // NOx control
                    noxControlInfo(payload);                    
                    break;
                case 0x86: // PM sensor
                    pmSensorInfo(payload);
                    break;
                case 0x87: // MAP Senso
                    mapSensorInfo(payload);
                    break;
                case 0x88: // SCR inducement
                    scrInducementInfo(payload);
                    break;
                case 0x89: // AECD-3
                    auxiliaryEmissionControlDeviceInfo(payload, 11);                    
                    break;
                case 0x8A: // AECD-4
                    auxiliaryEmissionControlDeviceInfo(payload, 16);
                    break;
                case 0x8B: // Diesel Aftertreatment
                    dieselAftertreatmentInfo(payload);
                    break;
                case 0x8C: // O2 sensor WR
                    oxygenSensorWideRangeInfo(payload);
                    break;
                case 0x8D: // Throttle position G
                    // PID 0x8D reuses throttlePosition, the truncating integer 0 to 100 scaling of
                    // byte A.
                    throttlePosition(payload);
                    break;
                case 0x8E: // Engine friction PCT torque
                    torque(payload);
                    break;
                case 0x8F: // PM sensor Output
                    pmSensorOutputInfo(payload);                    
                    break;
                case 0x90: // WWH-OBD Vehicle OBD System Information
                    wwhVehicleObdInfo(payload);
                    break;
                case 0x91: // WWH-OBD ECU System Information
                    wwhEcuObdInfo(payload);
                    break;
                case 0x92: // Fuel System Control
                    fuelSystemControlStatusInfo(payload);                    
                    break;
                case 0x93: // WWH-OBD Counter Information
                    wwhObdCountersInfo(payload);                    
                    break;
                case 0x94: // NOx Control inducement
                    noxControlInducementInfo(payload);                    
                    break;
                case 0x98: // Exhaust gas temperature
                case 0x99: // Exhaust gas temperature
                    // Same decoder as 0x78/0x79, but sensor numbering starts at 5 for the text
                    // display.
                    egtInfo(payload, 5);
                    break;
                case 0x9c: // O2 sensor wr bank specification
                    // 0x8C and 0x9C share one decoder that reads eight 16-bit pairs.
                    oxygenSensorWideRangeInfo(payload);
                    break;

                default:
                    // Any PID without a case ends here, for example 0x50, 0x95 to 0x97, 0x9A,
                    // 0x9B, or anything above 0x9C other than 0xA0 and 0xC0.
                    defaultAction(payload);
                    break;
            }
        }

        // ============================
        private void defaultAction(byte[] payload)
        {
            // In plot mode an unlisted PID is dropped silently. In text mode it becomes a row such
            // as "Unsupported PID: 50 " in the shared SimpleData, with the PID shown as two
            // lowercase hex digits.
            if (!parent.isPlotting())
            {
                string txt = "Unsupported PID: " + String.Format("{0:x2} ", (int)payload[BYTE_PID]);
                formatData(payload, DT_STRING, txt);
            }
        }

        // ============================
        private void parseMonitorStatus(byte[] payload, bool currentDriveCycle)
        {
            // Monitor status has no plot form, so nothing happens while plotting. MonitorStatus
            // receives the heading and the drive-cycle flag, decodes the payload itself in
            // setData, and is then added to the panel as its own entry.
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt(payload);
                var data = new MonitorStatus(currentDriveCycle, headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================
        private void parseDtc(byte[] payload)
        {
            // DTCs are shown only in text mode, as a single row in the shared SimpleData.
            if (!parent.isPlotting())
            {
                // Index 2 is BYTE_A, so the code is read starting at the first data byte. getDtc
                // takes the index by reference.
                int index = 2;
                string dtc = Obd2Form.getDtc(payload, ref index);
                // The description is looked up in the code table on the parent's parent, keyed by
                // the code text that getDtc returned.
                string desc = parent.parent.compositeObd.obdcodes[dtc];
                // A null lookup result is replaced by a fixed unknown marker, so the row still
                // shows the code followed by ": ".
                if (desc == null)
                {
                    desc = " * Unknown * ";
                }

                formatData(payload, DT_STRING, dtc + ": " + desc);
            }
        }

        // ============================
        private void fuelSystemStatus(byte[] payload)
        {
            // Plot mode reduces each status byte to the position of its lowest set bit times 20.
            // The position is 1 to 8, or 0 when the byte is clear: A = 0x02 gives bit 2 and plots
            // 40, A = 0x00 plots 0, and A = 0x80 plots 160. Text mode hands the whole payload to
            // FuelSystemStatus instead.
            if (parent.isPlotting())
            {
                int value1 = getFirstBitSet(payload[BYTE_A]) * 100 / 5;
                int value2 = getFirstBitSet(payload[BYTE_B]) * 100 / 5;
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "System 1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "System 2", value2) };
                var pd = new PlotDataItem(100, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                var fss = new FuelSystemStatus(getHeadTxt(payload));
                fss.setData(payload);
                targetPanel.add(fss);
            }
        }

        // ============================
        private void engineLoad(byte[] payload)
        {
            // Integer arithmetic truncates: A = 128 gives 12800 / 255 = 50, and A = 255 gives
            // exactly 100. The result then goes through formatData, which decides between a text
            // row and a scaled plot point.
            int value = payload[BYTE_A] * 100 / 255;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void temperature(byte[] payload)
        {
            // The offset of 40 maps the byte onto -40 (A = 0) through 215 (A = 255). The value
            // stays an int so it matches DT_DECIMAL_INT's unboxing.
            int value = payload[BYTE_A] - 40;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void fuelTrim(byte[] payload)
        {
            // The trim is centred on 128: A = 0 gives -100 and A = 128 gives 0. A = 255 gives 127
            // * 100 / 128 = 99 after integer truncation, so +100 cannot be produced.
            int value = (payload[BYTE_A] - 128) * 100 / 128;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void fuelPressure(byte[] payload)
        {
            // Three units per count, giving 0 to 765.
            int value = payload[BYTE_A] * 3;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void intakeMap(byte[] payload)
        {
            // The raw byte is shown with no scaling, 0 to 255.
            int value = payload[BYTE_A];

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void engineRpm(byte[] payload)
        {
            // Byte A is the high byte. The shift binds tighter than the OR, so A = 0x1A and B =
            // 0xF8 give 6904, which integer division by 4 turns into 1726.
            int value = ((payload[BYTE_A] << 8 | payload[BYTE_B]) / 4);

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void vehicleSpeed(byte[] payload)
        {
            // The raw byte is shown with no scaling, 0 to 255.
            int value = payload[BYTE_A];

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void timingAdvance(byte[] payload)
        {
            // Half-unit steps offset by 64: A = 0 gives -64.0, A = 128 gives 0.0, and A = 255
            // gives 63.5. The value is a double to match DT_DECIMAL_FLOAT1.
            double value = payload[BYTE_A] / 2.0 - 64;

            formatData(payload, DT_DECIMAL_FLOAT1, value);
        }

        // ============================
        private void mafAirFlow(byte[] payload)
        {
            // The 16-bit count is in hundredths, so 0xFFFF gives 655.35, which exactly fills the
            // two-decimal format.
            double value = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 100.0;

            formatData(payload, DT_DECIMAL_FLOAT2, value);
        }

        // ============================
        private void throttlePosition(byte[] payload)
        {
            // Same truncating 0 to 100 integer scaling as engineLoad.
            int value = payload[BYTE_A] * 100 / 255;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void secondaryAirStatus(byte[] payload)
        {
            // Secondary air status has no plot form. In text mode SecondaryAirStatus decodes the
            // payload itself.
            if (!parent.isPlotting())
            {
                var sas = new SecondaryAirStatus(getHeadTxt(payload));
                sas.setData(payload);
                targetPanel.add(sas);
            }
        }

        // ============================
        private void oxygenSensorsPresent(byte[] payload)
        {
            // Text only: OxygenSensorsPresent decodes the sensor map from the payload.
            if (!parent.isPlotting())
            {
                var data = new OxygenSensorsPresent(getHeadTxt(payload));
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================
        private void oxygenSensorVoltAndPct(byte[] payload)
        {
            // Plot and text apply different scalings to the same two bytes. The plot shows both A
            // and B as percent of 255, so both fit on a 0 to 100 axis even though A is labelled
            // "Volt".
            if (parent.isPlotting())
            {
                double value1 = payload[BYTE_A] * 100 / 255.0;
                int value2 = payload[BYTE_B] * 100 / 255;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Volt", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Trim %", value2) };
                var pd = new PlotDataItem(100, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                // Text mode reads A as volts at 1/200 per count, so A = 255 is 1.275 V. B is read
                // as a trim centred on 128 using truncating integer arithmetic.
                double value1 = payload[BYTE_A] / 200.0;
                int value2 = (payload[BYTE_B] - 128) * 100 / 128;

                string data;
                // B = 0xFF is treated as "trim not used", and the percentage computed from it is
                // not shown.
                if (payload[BYTE_B] == 0xff)
                {
                    data = string.Format("{0:0.00} ", value1) + "V, trim not used.";
                }
                else
                {
                    data = string.Format("{0:0.00} ", value1) + "V, trim pct=" + String.Format("{0:d} ", value2) + ".";
                }

                formatData(payload, DT_STRING, data);
            }
        }

        // ============================
        private void obdStandards(byte[] payload)
        {
            // https://en.wikipedia.org/wiki/OBD-II_PIDs
            string dataTxt;
            // Maps the standard code in byte A to fixed text. Codes without a case go to default
            // and show the byte in hex: 0x0E to 0x10, 0x16, 0x1B, zero, and everything above 0x21.
            switch (payload[BYTE_A])
            {
                case 0x01:
                    dataTxt = "OBD-II as defined by the CARB";
                    break;
                case 0x02:
                    dataTxt = "OBD as defined by the EPA";
                    break;
                case 0x03:
                    dataTxt = "OBD and OBD-II";
                    break;
                case 0x04:
                    dataTxt = "OBD-I";
                    break;
                case 0x05:
                    dataTxt = "Not meant to comply with any OBD standard";
                    break;
                case 0x06:
                    dataTxt = "EOBD (Europe)";
                    break;
                case 0x07:
                    dataTxt = "EOBD and OBD-II";
                    break;
                case 0x08:
                    dataTxt = "EOBD and OBD";
                    break;
                case 0x09:
                    dataTxt = "EOBD, OBD and OBD II";
                    break;
                case 0x0a:
                    dataTxt = "JOBD (Japan)";
                    break;
                case 0x0b:
                    dataTxt = "JOBD and OBD II";
                    break;
                case 0x0c:
                    dataTxt = "JOBD and EOBD";
                    break;
                case 0x0d:
                    dataTxt = "JOBD, EOBD, and OBD II";
                    break;
                case 0x11:
                    dataTxt = "Engine Manufacturer Diagnostics (EMD) - Heavy-duty vehicles (>14,000) certified to EMD under title 13, CCR section 1971 (e.g., 2007-2009 model year diesel and gasoline engines)";
                    break;
                case 0x12:
                    dataTxt = "Engine Manufacturer Diagnostics Enhanced (EMD+) - Heavy-duty engines (>14,000) certified to EMD+ under title 13, CCR section 1971.1 (e.g., 2010-2012 model year diesel and gasoline engines not certified to HD OBD, 2013-2019 model year alternate fuel engines)";
                    break;
                case 0x13:
                    dataTxt = "Heavy Duty On-Board Diagnostics (Child/Partial) - Heavy-duty engines (>14,000) certified to HDOBD as an extrapolated/child rating under title 13, CCR section 1971.1(d)(7.1.2) or (7.2.3) (e.g., 2010-2015 model year diesel and gasoline engines that are subject to HDOBD but are not the full OBD/parent rating)";
                    break;
                case 0x14:
                    dataTxt = "Heavy Duty On-Board Diagnostics - Heavy-duty engines (>14,000) certified to HDOBD as a full OBD/parent rating under title 13, CCR section 1971.1(d)(7.1.1) or (7.2.2) (e.g., 2010 and beyond model year diesel and gasoline engines that are subject to full HDOBD)";
                    break;
                case 0x15:
                    dataTxt = "World Wide Harmonized OBD";
                    break;
                case 0x17:
                    dataTxt = "Heavy Duty Euro OBD Stage I without NOx control";
                    break;
                case 0x18:
                    dataTxt = "Heavy Duty Euro OBD Stage I with NOx control";
                    break;
                case 0x19:
                    dataTxt = "Heavy Duty Euro OBD Stage II without NOx control";
                    break;
                case 0x1A:
                    dataTxt = "Heavy Duty Euro OBD Stage II with NOx control";
                    break;
                case 0x1C:
                    dataTxt = "Brazil OBD Phase 1";
                    break;
                case 0x1D:
                    dataTxt = "Brazil OBD Phase 2";
                    break;
                case 0x1E:
                    dataTxt = "Korean OBD";
                    break;
                case 0x1F:
                    dataTxt = "India OBD I";
                    break;
                case 0x20:
                    dataTxt = "India OBD II";
                    break;
                case 0x21:
                    dataTxt = "Heavy Duty Euro OBD Stage VI";
                    break;
                default:
                    dataTxt = "ISO/SAE reserved or Undefined OBD standard: 0x" + String.Format("{0:x2} ", (int)payload[BYTE_A]);
                    break;
            }

            // This decoder has no plot guard. In plot mode the string reaches formatData, where
            // DT_STRING contributes a raw 0 before min-max scaling.
            formatData(payload, DT_STRING, dataTxt);
        }

        // ============================
        private void oxygenSensorsPresent2(byte[] payload)
        {
            // Text only. OxygenSensorsPresent2 is the four-bank counterpart of the PID 0x13
            // display.
            if (!parent.isPlotting())
            {
                var data = new OxygenSensorsPresent2(getHeadTxt(payload));
                data.setData(payload);
                targetPanel.add(data);                
            }
        }

        // ============================
        private void auxInputStatus(byte[] payload, bool basic)
        {
            // basic is forwarded unchanged to AuxInputStatus, which interprets the payload
            // according to it.
            if (!parent.isPlotting())
            {
                string headTxt = getHeadTxt(payload);
                var data = new AuxInputStatus(headTxt, basic);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================
        private void runTime(byte[] payload)
        {

            // A big-endian 16-bit count from A and B, 0 to 65535, shown without scaling.
            int value = (payload[BYTE_A] << 8 | payload[BYTE_B]);

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void milDistance(byte[] payload)
        {
            // Same big-endian 16-bit combination as runTime, shown as a plain integer.
            int value = payload[BYTE_A] << 8 | payload[BYTE_B];

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void fuelRailPressure(byte[] payload)
        {
            // Scaled at 0.079 per count: 1000 counts gives 79.00 and 0xFFFF gives about 5177.27,
            // printed with two decimals.
            double value = (payload[BYTE_A] << 8 | payload[BYTE_B]) * 0.079;

            formatData(payload, DT_DECIMAL_FLOAT2, value);
        }

        // ============================
        private void fuelRailPressure2(byte[] payload)
        {
            // Ten per count, so 0xFFFF gives 655350.0. The single decimal is always 0 because the
            // factor is a whole number.
            double value = (payload[BYTE_A] << 8 | payload[BYTE_B]) * 10.0;

            formatData(payload, DT_DECIMAL_FLOAT1, value);
        }

        // ============================
        private void oxygenSensorLambdaVoltage(byte[] payload)
        {
            // Plot mode maps both 16-bit pairs to percent of 65536, so 0x8000 plots 50.
            if (parent.isPlotting())
            {
                double value1 = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 65536.0 * 100;
                double value2 = (payload[BYTE_C] << 8 | payload[BYTE_D]) / 65536.0 * 100;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Equivalence Ratio (lambda)", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Oxygen Sensor Voltage (Bx-Sy)", value2) };
                var pd = new PlotDataItem(100, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                // Text mode divides A-B by 32768, so 0x8000 reads 1.00. It divides C-D by 8192, so
                // 0xFFFF reads about 8.00. Both values go into one two-decimal string.
                double value1 = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 32768.0;
                double value2 = (payload[BYTE_C] << 8 | payload[BYTE_D]) / 8192.0;

                string data = string.Format("{0:0.00} {1:0.00} ", value1, value2);

                formatData(payload, DT_STRING, data);
            }
        }

        // ============================
        private void commandedEgr(byte[] payload)
        {
            // Truncating 0 to 100 scaling of byte A, the same as engineLoad.
            int value = payload[BYTE_A] * 100 / 255;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void egrError(byte[] payload)
        {
            // Centred on 128 like fuelTrim, giving -100 to 99 after truncation.
            int value = (payload[BYTE_A] - 128) * 100 / 128;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void commandedEvapPurge(byte[] payload)
        {
            // Same truncating percentage of 255 as engineLoad.
            int value = payload[BYTE_A] * 100 / 255;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void fuelLevel(byte[] payload)
        {
            // Same truncating percentage of 255; A = 64 gives 25.
            int value = payload[BYTE_A] * 100 / 255;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void warmupsSinceCodeCleared(byte[] payload)
        {
            // The raw count in byte A, shown unscaled.
            int value = payload[BYTE_A];

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void distanceSinceCodeCleared(byte[] payload)
        {
            // The big-endian 16-bit count from A and B, shown unscaled.
            int value = (payload[BYTE_A] << 8 | payload[BYTE_B]);

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void evapPressure(byte[] payload)
        {
            // The cast to short reinterprets the pair as signed two's complement before dividing.
            // 0xFFFC becomes -4 and reads -1.0, while 0x7FFF reads 8191.75.
            short sx = (short)((payload[BYTE_A] << 8) | payload[BYTE_B]);            
            double value = sx / 4.0;            

            formatData(payload, DT_DECIMAL_FLOAT1, value);

        }

        // ============================
        private void barometricPressure(byte[] payload)
        {
            // The raw byte, 0 to 255.
            int value = payload[BYTE_A];

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void oxygenSensorLambdaCurrent(byte[] payload)
        {
            // The plot branch normalises both pairs to percent of 65536, the same as the voltage
            // variant; only the second label differs.
            if (parent.isPlotting())
            {
                double value1 = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 65536.0 * 100;
                double value2 = (payload[BYTE_C] << 8 | payload[BYTE_D]) / 65536.0 * 100;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Equivalence Ratio (lambda)", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Oxygen Sensor Current (Bx-Sy)", value2) };
                var pd = new PlotDataItem(100, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                // Text mode reads A-B as a ratio where 0x8000 is 1.00. It reads C-D as a value
                // centred on 128: 0x8000 gives 0.00, 0x0000 gives -128.00, and 0xFFFF gives about
                // 128.00.
                double value1 = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 32768.0;
                double value2 = (payload[BYTE_C] << 8 | payload[BYTE_D]) / 256.0 - 128;

                string data = string.Format("{0:0.00} {1:0.00} ", value1, value2);

                formatData(payload, DT_STRING, data);
            }
        }

        // ============================
        private void catalystTemperature(byte[] payload)
        {
            // The value is in tenths with an offset of 40: 0x0FA0 (4000) gives 360.0, and 0 gives
            // -40.0.
            double value = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 10.0 - 40;

            formatData(payload, DT_DECIMAL_FLOAT1, value);
        }

        // ============================
        private void controlModuleVoltage(byte[] payload)
        {
            // Thousandths shown with only one decimal, so 12345 counts prints 12.3.
            double value = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 1000.0;

            formatData(payload, DT_DECIMAL_FLOAT1, value);
        }
        
        // ============================
        private void absoluteLoadValue(byte[] payload)
        {
            // The 16-bit count is scaled by 100/255 in integer arithmetic, so results run from 0
            // to 25700. 0x00FF gives exactly 100.
            int value = (payload[BYTE_A] << 8 | payload[BYTE_B]) * 100 / 255;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void commandEqRatio(byte[] payload)
        {
            // 0x8000 gives 1.0. Because only one decimal is printed, 0x7000 (0.875) is rounded to
            // 0.9 in the display.
            double value = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 32768.0;

            formatData(payload, DT_DECIMAL_FLOAT1, value);
        }

        // ============================
        private void relativeThrottlePos(byte[] payload)
        {
            // Floating-point division, so A = 128 gives 50.2 instead of truncating to 50 as
            // throttlePosition does. The many PIDs routed here all share this scaling.
            double value = payload[BYTE_A] * 100.0 / 255;

            formatData(payload, DT_DECIMAL_FLOAT1, value);
        }

        // ============================
        private void ambientAirTemperature(byte[] payload)
        {
            // The same minus-40 offset as temperature, kept separate only as its own dispatch
            // target.
            int value = payload[BYTE_A] - 40;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void timeInMinutes(byte[] payload)
        {
            // The raw 16-bit count from A and B.
            int value = (payload[BYTE_A] << 8 | payload[BYTE_B]);

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void maxValues(byte[] payload)
        {
            // A, B and C are shown as raw bytes; only D is multiplied by 10, so D = 0x0A reads 100
            // kPa. There is no plot guard, so in plot mode the string reaches formatData.
            int value1 = payload[BYTE_A];
            int value2 = payload[BYTE_B];
            int value3 = payload[BYTE_C];
            int value4 = payload[BYTE_D] * 10;

            string data = "Ratio: {0:d}, Voltage: {1:d} V, Current: {2:d} mA, Pressure: {3:d} kPa";
            string rawData = string.Format(data, value1, value2, value3, value4);

            formatData(payload, DT_STRING, rawData);
        }

        // ============================
        private void fuelType(byte[] payload)
        {
            // Fuel type is shown only in text mode; while plotting the payload is ignored.
            if (!parent.isPlotting())
            {
                string dataTxt;
                // Codes 0x01 to 0x17 have names. Zero and anything above 0x17 read "Undefined fuel
                // type."
                switch (payload[BYTE_A])
                {
                    case 0x01:
                        dataTxt = "Gasoline";
                        break;
                    case 0x02:
                        dataTxt = "Methanol";
                        break;
                    case 0x03:
                        dataTxt = "Ethanol";
                        break;
                    case 0x04:
                        dataTxt = "Diesel";
                        break;
                    case 0x05:
                        dataTxt = "LPG";
                        break;
                    case 0x06:
                        dataTxt = "CNG";
                        break;
                    case 0x07:
                        dataTxt = "Propane";
                        break;
                    case 0x08:
                        dataTxt = "Electric";
                        break;
                    case 0x09:
                        dataTxt = "Bifuel running Gasoline";
                        break;
                    case 0x0a:
                        dataTxt = "Bifuel running Methanol";
                        break;
                    case 0x0b:
                        dataTxt = "Bifuel running Ethanol";
                        break;
                    case 0x0c:
                        dataTxt = "Bifuel running LPG";
                        break;
                    case 0x0d:
                        dataTxt = "Bifuel running CNG";
                        break;
                    case 0x0e:
                        dataTxt = "Bifuel running Propane";
                        break;
                    case 0x0f:
                        dataTxt = "Bifuel running Electricity";
                        break;
                    case 0x10:
                        dataTxt = "Bifuel mixed gas/electric";
                        break;
                    case 0x11:
                        dataTxt = "Hybrid gasoline";
                        break;
                    case 0x12:
                        dataTxt = "Hybrid Ethanol";
                        break;
                    case 0x13:
                        dataTxt = "Hybrid Diesel";
                        break;
                    case 0x14:
                        dataTxt = "Hybrid Electric";
                        break;
                    case 0x15:
                        dataTxt = "Hybrid Mixed fuel";
                        break;
                    case 0x16:
                        dataTxt = "Hybrid Regenerative";
                        break;
                    case 0x17:
                        dataTxt = "Bifuel running Diesel";
                        break;
                    default:
                        dataTxt = "Undefined fuel type.";
                        break;
                }

                formatData(payload, DT_STRING, dataTxt);
            }
        }

        // ============================
        private void ethanolFuelPct(byte[] payload)
        {
            // Floating-point percentage of 255 with one decimal: A = 255 gives 100.0.
            double value = payload[BYTE_A] * 100.0 / 255;

            formatData(payload, DT_DECIMAL_FLOAT1, value);
        }

        // ============================
        private void absoluteEvapPressure(byte[] payload)
        {
            // Steps of 1/200, so 0xFFFF gives 327.675. Three decimals are enough to show every
            // step.
            double value = (payload[BYTE_A] << 8 | payload[BYTE_B]) / 200.0;

            formatData(payload, DT_DECIMAL_FLOAT3, value);
        }

        // ============================
        private void evapPressure2(byte[] payload)
        {
            // Offset binary rather than two's complement: 0x8000 gives 0, 0x0000 gives -32768, and
            // 0xFFFF gives 32767.
            int value = (payload[BYTE_A] << 8 | payload[BYTE_B]) - 32768;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void oxygenSensorTrim13(byte[] payload)
        {
            // Plot mode shows each byte as percent of 256, so 0x80 plots 50.
            if (parent.isPlotting())
            {
                double value1 = payload[BYTE_A] * 100.0 / 256;
                double value2 = payload[BYTE_B] * 100.0 / 256;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 3", value2) };
                var pd = new PlotDataItem(100, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                // Text mode centres on 128 in floating point: 0x80 gives 0.00, 0x00 gives -100.00,
                // and 0xFF gives 99.22.
                double value1 = (payload[BYTE_A] - 128) * 100.0 / 128;
                double value2 = (payload[BYTE_B] - 128) * 100.0 / 128;

                var str = string.Format("Bank 1: {0:0.00}, Bank 3: {1:0.00} ", value1, value2);

                formatData(payload, DT_STRING, str);
            }
        }

        // ============================
        private void oxygenSensorTrim24(byte[] payload)
        {
            // Mirrors oxygenSensorTrim13 in both modes; only the bank labels (2 and 4) differ.
            if (parent.isPlotting())
            {
                double value1 = payload[BYTE_A] * 100.0 / 256;
                double value2 = payload[BYTE_B] * 100.0 / 256;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 2", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 4", value2) };
                var pd = new PlotDataItem(100, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                double value1 = (payload[BYTE_A] - 128) * 100.0 / 128;
                double value2 = (payload[BYTE_B] - 128) * 100.0 / 128;

                var str = string.Format("Bank 2: {0:0.00}, Bank 4: {1:0.00} ", value1, value2);

                formatData(payload, DT_STRING, str);
            }
        }

        // ============================
        private void absoluteFuelRailPressure(byte[] payload)
        {
            // The 16-bit count times ten in int arithmetic, reaching at most 655350.
            int value = (payload[BYTE_A] << 8 | payload[BYTE_B]) * 10;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void hybridBatteryPackRemainingLife(byte[] payload)
        {
            // Floating-point percentage of 255 with one decimal.
            double value = payload[BYTE_A] * 100.0 / 255;

            formatData(payload, DT_DECIMAL_FLOAT1, value);
        }

        // ============================
        private void fuelInjTiming(byte[] payload)
        {
            // An offset of 26880 (0x6900) and steps of 1/128. 26880 gives 0.000, 0 gives -210.000,
            // and 0xFFFF gives about 301.992.
            double value = ((payload[BYTE_A] << 8 | payload[BYTE_B]) - 26880) / 128.0;

            formatData(payload, DT_DECIMAL_FLOAT3, value);
        }

        // ============================
        private void engineFuelRate(byte[] payload)
        {
            // 0.05 per count: 200 gives 10.000 and 0xFFFF gives 3276.750.
            double value = (payload[BYTE_A] << 8 | payload[BYTE_B]) * 0.05;

            formatData(payload, DT_DECIMAL_FLOAT3, value);
        }

        // ============================
        private void emissionDesign(byte[] payload)
        {
            string dataTxt;
            // The case labels are decimal 14, 15 and 16, that is 0x0E to 0x10. Every other value
            // is shown as "Unknown" with the byte in hex.
            switch (payload[BYTE_A])
            {
                case 14:
                    dataTxt = "Heavy Duty Vehicles (EURO IV) B1";
                    break;
                case 15:
                    dataTxt = "Heavy Duty Vehicles (EURO V) B2";
                    break;
                case 16:
                    dataTxt = "Heavy Duty Vehicles (EURO EEV) C";
                    break;
                default:
                    dataTxt = " * Unknown * 0x" + String.Format("{0:x2} ", (int)payload[BYTE_A]);
                    break;
            }
            formatData(payload, DT_STRING, dataTxt);
        }

        // ============================
        private void torque(byte[] payload)
        {
            // Offset of 125: A = 0 gives -125, A = 125 gives 0, and A = 255 gives 130.
            int value = payload[BYTE_A] - 125;

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void refTorque(byte[] payload)
        {
            // The raw big-endian 16-bit value from A and B.
            int value = payload[BYTE_A] << 8 | payload[BYTE_B];

            formatData(payload, DT_DECIMAL_INT, value);
        }

        // ============================
        private void torqueData(byte[] payload)
        {
            // Five bytes, each minus 125. They are stored as doubles but printed with default
            // formatting, so A = 100 prints "-25" with no decimals.
            double value1 = payload[BYTE_A] - 125;
            double value2 = payload[BYTE_B] - 125;
            double value3 = payload[BYTE_C] - 125;
            double value4 = payload[BYTE_D] - 125;
            double value5 = payload[BYTE_E] - 125;

            string data = "Idle:{0}  P1:{1}, P2:{2}, P3:{3}, P4:{4} ";
            string dataTxt = string.Format(data, value1, value2, value3, value4, value5);

            formatData(payload, DT_STRING, dataTxt);
        }


        private void rawData(byte[] payload)
        {
            // Text only: RawData receives the heading and decodes the payload itself in setData.
            if (!parent.isPlotting())
            {
                var data = new RawData(getHeadTxt(payload));
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x66
        private void mafSensorInfo(byte[] payload)
        {
            // Plot mode reads B-C and D-E as 16-bit pairs scaled to percent of 65536; byte A is
            // not plotted. Text mode hands the whole payload to MafSensorInfo.
            if (parent.isPlotting())
            {
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536.0;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536.0;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "MAF A g/s", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "MAF B g/s", value2) };
                var pd = new PlotDataItem(100, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new MafSensorInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x67
        private void coolantSensorInfo(byte[] payload)
        {
            // Plot mode shows bytes B and C each as percent of 256, skipping A. Text mode uses
            // CoolantSensorInfo.
            if (parent.isPlotting())
            {
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Temp A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Temp B", value2) };
                var pd = new PlotDataItem(100, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new CoolantSensorInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x68
        private void iatSensorInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Six single bytes, B through G, each as percent of 256, so 0x80 plots 50.0. The
                // payload must reach index 8.
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = payload[BYTE_D] * 100.0 / 256;
                double value4 = payload[BYTE_E] * 100.0 / 256;
                double value5 = payload[BYTE_F] * 100.0 / 256;
                double value6 = payload[BYTE_G] * 100.0 / 256;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Temp A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Temp B", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Temp C", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Temp D", value4),
                            new PlotDataItem.PlotDataItemValue(Color.Orange, "Temp E", value5),
                            new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Temp F", value6)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new IatSensorInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x69
        private void egrInfo(byte[] payload)
        {
            // Six single bytes, B through G, plotted in the order commanded, actual and error for
            // A, then the same three for B.
            if (parent.isPlotting())
            {
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = payload[BYTE_D] * 100.0 / 256;
                double value4 = payload[BYTE_E] * 100.0 / 256;
                double value5 = payload[BYTE_F] * 100.0 / 256;
                double value6 = payload[BYTE_G] * 100.0 / 256;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded EGR A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Actual EGR A", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "EGR A Error", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Commanded EGR B", value4),
                            new PlotDataItem.PlotDataItemValue(Color.Orange, "Actual EGR B", value5),
                            new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "EGR B Error", value6)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new EgrInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x6A
        private void dieselIntakeInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Four single bytes, B through E, each as percent of 256; byte A is not plotted.
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = payload[BYTE_D] * 100.0 / 256;
                double value4 = payload[BYTE_E] * 100.0 / 256;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded Intake A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Relative Intake A", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Commanded Intake B", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Relative Intake B", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new DieselIntakeInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x6B
        private void egrTempInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Four single bytes, B through E, each as percent of 256.
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = payload[BYTE_D] * 100.0 / 256;
                double value4 = payload[BYTE_E] * 100.0 / 256;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "EGR Temp A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "EGR Temp B", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "EGR Temp C", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "EGR Temp D", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new EgrTempInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x6C
        private void throttleActuatorInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Four single bytes, B through E, alternating commanded and relative values for A
                // and then B.
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = payload[BYTE_D] * 100.0 / 256;
                double value4 = payload[BYTE_E] * 100.0 / 256;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded Throttle A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Relative Throttle A", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Commanded Throttle B", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Relative Throttle B", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new ThrottleActuatorInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x6D
        private void fuelPressureInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // The widths are mixed: B-C, D-E, G-H and I-J are 16-bit pairs, while F and K are
                // single bytes. The layout reaches BYTE_K, so the payload must be at least 13
                // bytes long.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value3 = payload[BYTE_F] * 100.0 / 256;
                double value4 = (payload[BYTE_G] << 8 | payload[BYTE_H]) * 100.0 / 65536;
                double value5 = (payload[BYTE_I] << 8 | payload[BYTE_J]) * 100.0 / 65536;
                double value6 = payload[BYTE_K] * 100.0 / 256;
                            
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Demanded Pressure A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Actual Pressure A", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Fuel Temp A (°C)", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Demanded Pressure B", value4),
                            new PlotDataItem.PlotDataItemValue(Color.Orange, "Actual Pressure B", value5),
                            new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Fuel Temp B (°C)", value6)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new FuelPressureInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);                
            }
        }

        // ============================0x6E
        private void injectionPressureInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Four 16-bit pairs from B through I, each as percent of 65536. The payload must
                // be at least 11 bytes long.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value3 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;
                double value4 = (payload[BYTE_H] << 8 | payload[BYTE_I]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Req. Press. A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Fuel Press. A", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. Press. B", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Fuel Press. B", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new InjectionPressureInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x6F
        private void turboInletPressureInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Two single bytes, B and C, each as percent of 256.
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Inlet Press. A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Inlet Press. B", value2)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new TurboInletPressureInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x70
        private void boostPressureControlInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Four 16-bit pairs from B through I, alternating requested and actual boost for A
                // and then B.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value3 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;
                double value4 = (payload[BYTE_H] << 8 | payload[BYTE_I]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Req. Press. A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Boost Press. A", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. Press. B", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Boost Press. B", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new BoostPressureControlInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x71
        private void vgtControlInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Four single bytes, B through E, alternating requested and actual positions.
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = payload[BYTE_D] * 100.0 / 256;
                double value4 = payload[BYTE_E] * 100.0 / 256;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Req. VGT A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "VGT A", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. VGT B", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "VGT B", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new VgtControlInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }
        
        // ============================0x72
        private void wastegateControlInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Same four-byte layout and scaling as vgtControlInfo.
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = payload[BYTE_D] * 100.0 / 256;
                double value4 = payload[BYTE_E] * 100.0 / 256;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Req. WG A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "WG A", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. WG B", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "WG B", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new WastegateControlInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x73
        private void exhaustPressureInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Two 16-bit pairs, B-C and D-E, one per bank.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2", value2)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new ExhaustPressureInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x74
        private void turboRpmInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Two 16-bit pairs, B-C and D-E, one per turbocharger.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Turbo A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Turbo B", value2)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new TurboRpmInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x75
        private void turboTemperatureInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // The widths are mixed: B and C are single bytes scaled by 256, while D-E and F-G
                // are 16-bit pairs scaled by 65536.
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value4 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Compressor IN", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Compressor OUT", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Turbine IN", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Turbine OUT", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new TurboTemperatureInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x77
        private void chargeAirCoolerTemperatureInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                double value1 = payload[BYTE_B] * 100.0 / 256;
                double value2 = payload[BYTE_C] * 100.0 / 256;
                double value3 = payload[BYTE_D] * 100.0 / 256;
                double value4 = payload[BYTE_E] * 100.0 / 256;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1, Sensor 1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1, Sensor 2", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2, Sensor 1", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2, Sensor 2", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new ChargeAirCoolerTemperatureInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x78/79/98/99
        private void egtInfo(byte[] payload, int startSensor)
        {
            if (parent.isPlotting())
            {
                // Four 16-bit pairs from B through I. startSensor reaches only EgtInfo in text
                // mode; the plot labels always read Sensor 1 to 4, whichever PID arrived.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value3 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;
                double value4 = (payload[BYTE_H] << 8 | payload[BYTE_I]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Sensor 1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Sensor 2", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Sensor 3", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Sensor 4", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new EgtInfo(headTxt, startSensor);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x7A/7B
        private void dpfPressureInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Three 16-bit pairs from B through G: delta, inlet and outlet pressure.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value3 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Delta Pressure", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Inlet Pressure", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Outlet Pressure", value3)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new DpfPressureInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x7c
        private void dpfTemperatureInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Four 16-bit pairs from B through I: inlet and outlet for bank 1, then for bank
                // 2.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value3 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;
                double value4 = (payload[BYTE_H] << 8 | payload[BYTE_I]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Inlet", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1 Outlet", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2 Inlet", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2 Outlet", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                                
            }
            else
            {
                string headTxt = getHeadTxt(payload);
                var data = new DpfTemperatureInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x7d
        private void noxNteInfo(byte[] payload)
        {
            // Text only. NoxNteInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new NoxNteInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x7e
        private void pmNteInfo(byte[] payload)
        {
            // Text only. PmNteInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new PmNteInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }            
        }

        // ============================0x7f
        private void runTimeInfo(byte[] payload)
        {
            // Text only. RunTimeInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new RunTimeInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x81/82/89/8A
        private void auxiliaryEmissionControlDeviceInfo(byte[] payload, int baseNum)
        {
            // Text only. Unlike the other display objects, this one gets baseNum alongside the
            // payload in setData.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new AuxiliaryEmissionControlDeviceInfo(headTxt);
                data.setData(payload, baseNum); 
                targetPanel.add(data);
            }
        }

        // ============================0x83
        private void noxSensorInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Four 16-bit pairs from B through I, one per bank and sensor position.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value3 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;
                double value4 = (payload[BYTE_H] << 8 | payload[BYTE_I]) * 100.0 / 65536;
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1 Sensor 2", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2 Sensor 1", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2 Sensor 2", value4)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                                
            }
            else
            {
                var headTxt = getHeadTxt(payload);
                var data = new NoxSensorInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x85
        private void noxControlInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Two 16-bit pairs, B-C and D-E: actual and required average reagent use.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;                
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Avg. Reagent Use", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Req. Avg. Reagent Use", value2)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                                
            }
            else
            {
                var headTxt = getHeadTxt(payload);
                var data = new NoxControlInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x86
        private void pmSensorInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Two 16-bit pairs, B-C and D-E, one per bank.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;                
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2 Sensor 1", value2)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                                
            }
            else
            {
                var headTxt = getHeadTxt(payload);
                var data = new PmSensorInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x87
        private void mapSensorInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Two 16-bit pairs, B-C and D-E, for MAP A and MAP B.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;                
                
                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "MAP A", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "MAP B", value2)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                                
            }
            else
            {
                var headTxt = getHeadTxt(payload);
                var data = new MapSensorInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x88
        private void scrInducementInfo(byte[] payload)
        {
            // Text only. ScrInducementInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new ScrInducementInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x8b
        private void dieselAftertreatmentInfo(byte[] payload)
        {
            // Text only. DieselAftertreatmentInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new DieselAftertreatmentInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x8c/9c
        private void oxygenSensorWideRangeInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // Eight 16-bit pairs from B through Q, so the payload must be at least 19 bytes
                // long. The first four are plotted as concentrations and the last four as lambda
                // values.
                double value1 = (payload[BYTE_B] << 8 | payload[BYTE_C]) * 100.0 / 65536;
                double value2 = (payload[BYTE_D] << 8 | payload[BYTE_E]) * 100.0 / 65536;
                double value3 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;
                double value4 = (payload[BYTE_H] << 8 | payload[BYTE_I]) * 100.0 / 65536;
                double value5 = (payload[BYTE_J] << 8 | payload[BYTE_K]) * 100.0 / 65536;
                double value6 = (payload[BYTE_L] << 8 | payload[BYTE_M]) * 100.0 / 65536;
                double value7 = (payload[BYTE_N] << 8 | payload[BYTE_O]) * 100.0 / 65536;
                double value8 = (payload[BYTE_P] << 8 | payload[BYTE_Q]) * 100.0 / 65536;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Conc B1 S1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Conc B1 S2", value2),
                            new PlotDataItem.PlotDataItemValue(Color.Blue, "Conc B2 S1", value3),
                            new PlotDataItem.PlotDataItemValue(Color.Magenta, "Conc B2 S2", value4),                            
                            new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Lambda B1 S1", value5),
                            new PlotDataItem.PlotDataItemValue(Color.Orange, "Lambda B1 S2", value6),
                            new PlotDataItem.PlotDataItemValue(Color.BlueViolet, "Lambda B2 S1", value7),
                            new PlotDataItem.PlotDataItemValue(Color.Brown, "Lambda B2 S2", value8)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                var headTxt = getHeadTxt(payload);
                var data = new OxygenSensorWideRangeInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x8f
        private void pmSensorOutputInfo(byte[] payload)
        {
            if (parent.isPlotting())
            {
                // The plot reads the pairs C-D and F-G, skipping bytes B and E.
                double value1 = (payload[BYTE_C] << 8 | payload[BYTE_D]) * 100.0 / 65536;
                double value2 = (payload[BYTE_F] << 8 | payload[BYTE_G]) * 100.0 / 65536;

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", value1),
                            new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2 Sensor 1", value2)};
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);                
            }
            else
            {
                var headTxt = getHeadTxt(payload);
                var data = new PmSensorOutputInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x90
        private void wwhVehicleObdInfo(byte[] payload)
        {
            // Text only. WwhVehicleObdInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new WwhVehicleObdInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x91
        private void wwhEcuObdInfo(byte[] payload)
        {
            // Text only. WwhEcuObdInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new WwhEcuObdInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================0x92
        private void fuelSystemControlStatusInfo(byte[] payload)
        {
            // Text only. FuelSystemControlStatusInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new FuelSystemControlStatusInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }
        
        // ============================0x93
        private void wwhObdCountersInfo(byte[] payload)
        {
            // Text only. WwhObdCountersInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new WwhObdCountersInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }
        
        // ============================0x94
        private void noxControlInducementInfo(byte[] payload)
        {
            // Text only. NoxControlInducementInfo decodes the payload itself.
            if (!parent.isPlotting())
            {
                var headTxt = getHeadTxt(payload);
                var data = new NoxControlInducementInfo(headTxt);
                data.setData(payload);
                targetPanel.add(data);
            }
        }

        // ============================
        private void hex4Format(byte[] payload)
        {
            // Combines A and B into 16 bits and prints four hex digits through DT_HEX4, so 0x12
            // and 0x0A give "120a ".
            int value = (payload[BYTE_A] << 8 | payload[BYTE_B]);

            formatData(payload, DT_HEX4, value);
        }

        // ============================
        private void formatData(byte[] payload, int dataType, object value)
        {
            // Plot branch: converts the value to a double, rescales it into the PID's range as a
            // percentage, and sends a single red series.
            if (parent.isPlotting())
            {
                double scaledValue = 0;
                // Each case unboxes to the exact type its code expects: a double for the FLOAT
                // codes, an int for DECIMAL_INT, HEX2, HEX4, HEX8 and the 4/8 groups, and a long
                // for the HEX16 codes. A mismatch, such as an int sent with DT_DECIMAL_FLOAT1,
                // throws InvalidCastException. DT_STRING leaves the value at 0.
                switch (dataType)
                {
                    case DT_DECIMAL_FLOAT3:
                    case DT_DECIMAL_FLOAT2:
                    case DT_DECIMAL_FLOAT1:
                        scaledValue = (double)value;
                        break;
                    case DT_STRING:
                        break;
                    case DT_DECIMAL_INT:
                    case DT_HEX2:
                    case DT_HEX4:
                    case DT_HEX8:
                    case DT_HEX4_GROUP:
                    case DT_HEX8_GROUP:
                        scaledValue = (int)value;
                        break;
                    case DT_HEX16:
                    case DT_HEX16_GROUP:
                    case DT_HEX16_2GROUP:
                    case DT_HEX16_4GROUP:
                        scaledValue = (long)value; 
                        break;
                }

                // The PID table is ordered so that entry n-1 holds PID n, which lets the PID byte
                // index it directly.
                int index = payload[BYTE_PID] - 1; // pid 0001 is first element on list
                Pid pid = PidGroup.pids[index];
                double range = pid.maxValue - pid.minValue;

                // Maps min..max onto 0..100. With a minimum of -40 and a maximum of 215, a value
                // of 90 plots as 130 / 255 * 100, about 50.98. Values outside the table range plot
                // below 0 or above 100. A zero range gives infinity or NaN rather than an
                // exception, because this is floating-point division.
                scaledValue = scaledValue - pid.minValue;
                scaledValue = scaledValue / range * 100.0;
                // Each scaled value is also written to the parent's parent text output, one line
                // per call.
                parent.parent.appendText("scaled data=" + scaledValue + "\r\n");

                var valuelist = new[] { new PlotDataItem.PlotDataItemValue(Color.Red, "", scaledValue) };
                var pd = new PlotDataItem(150, getHeadTxt(payload), payload[BYTE_PID], valuelist);

                parent.plotData(pd);
            }
            else
            {
                // Must run before any sd.add below, because it creates and registers the shared
                // SimpleData on first use.
                checkCreateSimpleData();
                // The heading is the PID as four hex digits in brackets followed by the table
                // label. PID 0x0C gives "[000c ] " followed by its label.
                string headTxt = "[" + String.Format("{0:x4} ", (int)payload[BYTE_PID]) + "] " + getHeadTxt(payload);
                switch (dataType)
                {
                    case DT_DECIMAL_FLOAT3:
                        sd.add(headTxt, string.Format("{0:0.000} ", (double)value));
                        break;
                    case DT_DECIMAL_FLOAT2:
                        sd.add(headTxt, string.Format("{0:0.00} ", (double)value));
                        break;
                    case DT_DECIMAL_FLOAT1:
                        sd.add(headTxt, string.Format("{0:0.0} ", (double)value));
                        break;
                    case DT_STRING:
                        sd.add(headTxt, (string)value);
                        break;
                    case DT_DECIMAL_INT:
                        sd.add(headTxt, String.Format("{0:d} ", (int)value));
                        break;
                    case DT_HEX2:
                        sd.add(headTxt, String.Format("{0:x2} ", (int)value));
                        break;
                    case DT_HEX4:
                        sd.add(headTxt, String.Format("{0:x4} ", (int)value));
                        break;
                    case DT_HEX8:
                        sd.add(headTxt, String.Format("{0:x8} ", (int)value));
                        break;
                    case DT_HEX16:
                        sd.add(headTxt, String.Format("{0:x16} ", (long)value));
                        break;
                    case DT_HEX4_GROUP:
                        // Splits the low 16 bits into two bytes, high first: 0x1234 prints "12 34
                        // ".
                        sd.add(headTxt, String.Format("{0:x2} {1:x2} ", (int)value >> 8 & 0xff, (int)value & 0xff));
                        break;
                    case DT_HEX8_GROUP:
                        // Four bytes, high first: 0x0A0B0C0D prints "0a 0b 0c 0d ".
                        sd.add(headTxt, String.Format("{0:x2} {1:x2} {2:x2} {3:x2} ",
                            (int)value >> 24 & 0xff, (int)value >> 16 & 0xff, (int)value >> 8 & 0xff, (int)value & 0xff));
                        break;
                    case DT_HEX16_GROUP:
                        // The three HEX16 group codes print the same eight bytes of the long, high
                        // byte first. They differ only in spacing: a space after every byte here,
                        // after every four bytes ("01020304 05060708 "), or after every two ("0102
                        // 0304 0506 0708 ").
                        sd.add(headTxt, String.Format("{0:x2} {1:x2} {2:x2} {3:x2} {4:x2} {5:x2} {6:x2} {7:x2} ",
                            (long)value >> 56 & 0xff, (long)value >> 48 & 0xff, (long)value >> 40 & 0xff, (long)value >> 32 & 0xff,
                            (long)value >> 24 & 0xff, (long)value >> 16 & 0xff, (long)value >> 8 & 0xff, (long)value & 0xff));
                        break;
                    case DT_HEX16_2GROUP:
                        sd.add(headTxt, String.Format("{0:x2}{1:x2}{2:x2}{3:x2} {4:x2}{5:x2}{6:x2}{7:x2} ",
                            (long)value >> 56 & 0xff, (long)value >> 48 & 0xff, (long)value >> 40 & 0xff, (long)value >> 32 & 0xff,
                            (long)value >> 24 & 0xff, (long)value >> 16 & 0xff, (long)value >> 8 & 0xff, (long)value & 0xff));
                        break;
                    case DT_HEX16_4GROUP:
                        sd.add(headTxt, String.Format("{0:x2}{1:x2} {2:x2}{3:x2} {4:x2}{5:x2} {6:x2}{7:x2} ",
                            (long)value >> 56 & 0xff, (long)value >> 48 & 0xff, (long)value >> 40 & 0xff, (long)value >> 32 & 0xff,
                            (long)value >> 24 & 0xff, (long)value >> 16 & 0xff, (long)value >> 8 & 0xff, (long)value & 0xff));
                        break;
                }
            }
        }

        // ============================
        private void checkCreateSimpleData()
        {
            // Lazy creation guarantees a single SimpleData panel entry however many scalar values
            // arrive. Later calls only return.
            if (sd == null)
            {
                sd = new SimpleData("Simple Data");
                targetPanel.add(sd);
            }
        }

        // ============================
        private string getHeadTxt(byte[] payload)
        {
            // Reads the PID byte as an unsigned value from 0 to 255.
            int pid = payload[BYTE_PID] & 0xff;
            // This default covers PIDs outside the table; PID 0 gives " * UNKNOWN: 0x0000".
            string headTxt = " * UNKNOWN: 0x" + String.Format("{0:x4}", pid);
            // Entry n-1 holds PID n, so only 1 through Length are valid. PID 0x0C reads pids[11].
            if (pid > 0 && pid <= PidGroup.pids.Length)
            {
                Pid obdPid = PidGroup.pids[pid - 1];
                headTxt = obdPid.label;
            }
            return headTxt;
        }

        // ============================
        private void pidParser(byte[] payload)
        {
            // Runs in both plot and text modes. It always writes its header and bitmap lines to
            // the parent's parent text output.
            parent.parent.appendText("== PID RESULT ==\r\n");
            int value = 0;
            // Packs bytes A through D big-endian: 0xBE, 0x1F, 0xA8, 0x13 give 0xBE1FA813. When A
            // is 0x80 or more the int is negative, but the shift-and-mask reads below still take
            // each bit correctly.
            for (int i = 0; i < 4; i++)
            {
                value = (value << 8 | payload[i + BYTE_A] & 0xff);
            }
            parent.parent.appendText("bitmap = " + String.Format("{0:x8} ", value) + "\r\n");

            int nextPidGroup = 0;
            byte nextPid = 0;

            // Each query PID selects checkbox group PID / 0x20, from 0x00 to group 0 up to 0xC0 to
            // group 6. Bit 0, the lowest bit of D, flags the following block, and nextPid records
            // that block's query PID.
            switch (payload[BYTE_PID])
            {
                case 0x00:
                    nextPidGroup = 0;
                    if ((value & 1) != 0)
                    {
                        nextPid = 0x20;
                    }
                    break;
                case 0x20:
                    nextPidGroup = 1;
                    if ((value & 1) != 0)
                    {
                        nextPid = 0x40;
                    }
                    break;
                case 0x40:
                    nextPidGroup = 2;
                    if ((value & 1) != 0)
                    {
                        nextPid = 0x60;
                    }
                    break;
                case 0x60:
                    nextPidGroup = 3;
                    if ((value & 1) != 0)
                    {
                        nextPid = unchecked((byte)0x80);
                    }
                    break;
                case 0x80:
                    nextPidGroup = 4;
                    if ((value & 1) != 0)
                    {
                        nextPid = (byte)0xA0;
                    }
                    break;
                case 0xa0:
                    nextPidGroup = 5;
                    if ((value & 1) != 0)
                    {
                        nextPid = (byte)0xC0;
                    }
                    break;
                case 0xc0:
                    nextPidGroup = 6;
                    break;
            }

            // Bit 31 drives checkbox 0 and bit 0 drives checkbox 31 of the selected group. With
            // 0xBE1FA813, bit 31 is set so checkbox 0 is enabled, and bit 30 is clear so checkbox
            // 1 is disabled.
            for (int i = 0; i < 32; i++)
            {
                vehicleDataPanel.setCbEnabled(nextPidGroup, i, ((value >> (31 - i)) & 1) == 1);
            }
        }

        // ============================
        public static int getFirstBitSet(uint data)
        {
            // Scans upward from bit 0 and returns the 1-based position of the lowest set bit, or 0
            // when data is 0. So 0x08 gives 4 and 0x0A gives 2, because bit 1 is found before bit
            // 3.
            int bit = 0;
            for (int i = 0; i < 32; i++)
            {
                if ((1u << i & data) != 0)
                {
                    bit = i + 1;
                    break;
                }
            }
            return bit;
        }
    }
}
