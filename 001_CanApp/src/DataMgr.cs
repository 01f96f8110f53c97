/*
 * Turns received OBD-II current-data responses into on-screen rows or plot samples for the form
 * that owns this object. currDataMgr reads the PID number at byte 5 of each message and dispatches
 * it to one decoder per PID or PID family; payload bytes start at byte 6. Each decoder checks
 * parent.isPlotting(). In plot mode it builds a PlotDataItem and hands it to parent.plotData.
 * Otherwise it either appends a labelled text row through formatData into one shared SimpleData
 * panel, or adds a dedicated panel object to targetPanel. Support-bitmap PIDs (multiples of 0x20)
 * go to pidParser, which enables checkboxes on vehicleDataPanel and requests the next bitmap group
 * until the chain ends.
 */
using System;
using CanApp.Data;
using CanApp.Obd2;
using System.Drawing;
using CanApp;

namespace CanApp
{
    /// <summary>
    /// Holds the three UI targets it writes to and the lazily created SimpleData panel. Apart from
    /// that panel, decoding one message never depends on an earlier one.
    /// </summary>
    public unsafe class DataMgr
    {

        /// <summary>
        /// Negative type codes select a fixed-point decimal format whose number of places equals
        /// the absolute value. With -3, 12.3456 is rendered as "12.346 ". Codes 0 and above select
        /// string, decimal-integer or hex layouts in formatData.
        /// </summary>
        public const int DT_DECIMAL_FLOAT3 = -3;
        public const int DT_DECIMAL_FLOAT2 = -2;
        public const int DT_DECIMAL_FLOAT1 = -1;
        public const int DT_STRING = 0;
        /// <summary>
        /// The caller must box an int for this code, because formatData unboxes it with an (int)
        /// cast and unboxing requires the exact boxed type.
        /// </summary>
        public const int DT_DECIMAL_INT = 1;
        public const int DT_HEX2 = 2; // 1 byte
        public const int DT_HEX4 = 3; // 2 bytes
        public const int DT_HEX8 = 4; // 4 bytes
        /// <summary>
        /// Sixteen hex digits; the value must arrive boxed as an Int64, since formatData unboxes it
        /// with an (Int64) cast.
        /// </summary>
        public const int DT_HEX16 = 5;
        /// <summary>
        /// The group variants print the same integer split into bytes. HEX4_GROUP gives 0x1234 as
        /// "12 34 ". The 16-digit variants differ only in where spaces go: after every byte, after
        /// every four bytes, or after every two bytes.
        /// </summary>
        public const int DT_HEX4_GROUP = 6;
        public const int DT_HEX8_GROUP = 7;
        public const int DT_HEX16_GROUP = 8;
        public const int DT_HEX16_2GROUP = 9;
        public const int DT_HEX16_4GROUP = 10;

        /// <summary>
        /// Owning form. It answers isPlotting, receives plot samples and outgoing requests, and
        /// through parent.parent gives access to the log text and the DTC description table.
        /// </summary>
        private Obd2Form parent;
        /// <summary>
        /// Receives every text-mode panel this class creates, including the shared SimpleData
        /// panel.
        /// </summary>
        private ResultPanel targetPanel;
        /// <summary>
        /// Receives the enable state of per-PID checkboxes and the final "view data" enable once
        /// the chain of support bitmaps ends.
        /// </summary>
        private VehicleDataPanel vehicleDataPanel;
        /// <summary>
        /// Stays null until the first scalar text row is written. After that, every formatData text
        /// row is appended to this single panel.
        /// </summary>
        private SimpleData sd = null;

        /// <summary>
        /// Stores the three collaborators only. No panel is created here, so nothing shows up until
        /// the first response is decoded.
        /// </summary>
        public DataMgr(Obd2Form parent, ResultPanel targetPanel, VehicleDataPanel vehicleDataPanel)
        {
            this.parent = parent;
            this.targetPanel = targetPanel;
            this.vehicleDataPanel = vehicleDataPanel;
        }

        /// <summary>
        /// Entry point for one received response. The PID at Data[5] selects a decoder, and that
        /// decoder reads its payload from Data[6] onward. Several PIDs share one decoder when their
        /// payload layout is the same.
        /// </summary>
        public void currDataMgr(PASSTHRU_MSG rxmsg)
        {
            switch (rxmsg.Data[5])
            {
                // Support bitmaps for the seven PID groups; pidParser turns each into checkbox
                // states and may request the next group.
                case 0x00:
                case 0x20:
                case 0x40:
                case 0x60:
                case 0x80:
                case 0xa0:
                case 0xc0:
                    pidParser(rxmsg);
                    break;
                // PID 0x01 and PID 0x41 share the MonitorStatus panel. The flag tells it whether
                // the data is since DTCs were cleared (false, here) or for the current drive cycle
                // (true, at 0x41).
                case 0x01:
                    parseMonitorStatus(rxmsg, false);
                    break;
                case 0x02:
                    parseDtc(rxmsg);
                    break;
                // A single decoder serves both fuel systems in the payload; see fuelSystemStatus
                // for how each byte is reduced to a bit position when plotting.
                case 0x03:
                    fuelSystemStatus(rxmsg);
                    break;
                case 0x04:
                    engineLoad(rxmsg);
                    break;
                case 0x05:
                    temperature(rxmsg);
                    break;
                // Short- and long-term fuel trims for two banks all use the same one-byte
                // signed-percent scaling.
                case 0x06:
                case 0x07:
                case 0x08:
                case 0x09:
                    fuelTrim(rxmsg);
                    break;
                case 0x0a:
                    fuelPressure(rxmsg);
                    break;
                case 0x0b:
                    intakeMap(rxmsg);
                    break;
                case 0x0c:
                    engineRpm(rxmsg);
                    break;
                case 0x0d:
                    vehicleSpeed(rxmsg);
                    break;
                case 0x0e:
                    timingAdvance(rxmsg);
                    break;
                // Intake air temperature uses the same A-40 conversion as coolant, so it reuses
                // temperature().
                case 0x0f:
                    temperature(rxmsg);
                    break;
                case 0x10:
                    mafAirFlow(rxmsg);
                    break;
                case 0x11:
                    throttlePosition(rxmsg);
                    break;
                case 0x12:
                    secondaryAirStatus(rxmsg);
                    break;
                case 0x13:
                    oxygenSensorsPresent(rxmsg);
                    break;
                // Eight oxygen sensor PIDs with identical layouts: voltage in A and short-term
                // trim in B.
                case 0x14:
                case 0x15:
                case 0x16:
                case 0x17:
                case 0x18:
                case 0x19:
                case 0x1a:
                case 0x1b:
                    oxygenSensorVoltAndPct(rxmsg);
                    break;
                case 0x1c:
                    obdStandards(rxmsg);
                    break;
                case 0x1d:
                    oxygenSensorsPresent2(rxmsg);
                    break;
                // The true flag selects the basic single-bit auxiliary input layout; PID 0x65
                // reuses the same panel with false.
                case 0x1e:
                    auxInputStatus(rxmsg, true);
                    break;
                case 0x1f:
                    runTime(rxmsg);
                    break;
                case 0x21:
                    milDistance(rxmsg);
                    break;
                case 0x22:
                    fuelRailPressure(rxmsg);
                    break;
                case 0x23:
                    fuelRailPressure2(rxmsg);
                    break;
                // Eight sensors that report equivalence ratio plus voltage in a four-byte payload.
                case 0x24:
                case 0x25:
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x29:
                case 0x2a:
                case 0x2b:
                    oxygenSensorLambdaVoltage(rxmsg);
                    break;
                case 0x2c:
                    commandedEgr(rxmsg);
                    break;
                case 0x2d:
                    egrError(rxmsg);
                    break;
                case 0x2e:
                    commandedEvapPurge(rxmsg);
                    break;
                case 0x2f:
                    fuelLevel(rxmsg);
                    break;
                case 0x30:
                    warmupsSinceCodeCleared(rxmsg);
                    break;
                case 0x31:
                    distanceSinceCodeCleared(rxmsg);
                    break;
                case 0x32:
                    evapPressure(rxmsg);
                    break;
                case 0x33:
                    barometricPressure(rxmsg);
                    break;
                // Eight sensors that report equivalence ratio plus current; the current is offset,
                // unlike the voltage variant.
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x39:
                case 0x3a:
                case 0x3b:
                    oxygenSensorLambdaCurrent(rxmsg);
                    break;
                // Four catalyst temperature PIDs sharing one word-based conversion.
                case 0x3c:
                case 0x3d:
                case 0x3e:
                case 0x3f:
                    // The catalyst decoder is catalystTemperature, not temperature(), because
                    // these PIDs carry a two-byte value with a tenth-of-a-unit scale.
                    catalystTemperature(rxmsg);
                    break;
                case 0x41:
                    parseMonitorStatus(rxmsg, true);
                    break;
                case 0x42:
                    controlModuleVoltage(rxmsg);
                    break;
                case 0x43:
                    absoluteLoadValue(rxmsg);
                    break;
                case 0x44:
                    commandEqRatio(rxmsg);
                    break;
                // These throttle and pedal PIDs all use one byte scaled to a percentage with one
                // decimal place, so they share relativeThrottlePos.
                case 0x45: // Relative throttle position"
                case 0x47: // Absolute throttle position B"
                case 0x48: // Absolute throttle position C"
                case 0x49: // Accelerator pedal position D"
                case 0x4a: // Accelerator pedal position E"
                case 0x4b: // Accelerator pedal position F"
                case 0x4c: // Commanded throttle actuator"
                case 0x5a: // Relative accelerator pedal position"
                    relativeThrottlePos(rxmsg);
                    break;
                // Ambient air temperature uses the same one-byte offset as the other temperature
                // PIDs.
                case 0x46: // Ambient air temperature"
                    ambientAirTemperature(rxmsg);
                    break;
                // 0x4d and 0x4e both carry a plain 16-bit minute count, so they share
                // timeInMinutes.
                case 0x4d: // Time run with MIL on"
                    timeInMinutes(rxmsg);
                    break;
                case 0x4e: // Time since DTCs cleared"
                    timeInMinutes(rxmsg);
                    break;
                case 0x4f: // Max for Fuel–Air equivalence ratio, oxygen sensor voltage, oxygen sensor current, and intake manifold absolute pressure"
                    maxValues(rxmsg);
                    break;
                case 0x51: // Fuel type"
                    fuelType(rxmsg);
                    break;
                case 0x52: // Ethanol fuel %"
                    ethanolFuelPct(rxmsg);
                    break;
                case 0x53: // Absolute Evap system Vapor Pressure"
                    absoluteEvapPressure(rxmsg);
                    break;
                case 0x54: // Evap system Vapor Pressure"
                    evapPressure2(rxmsg);
                    break;
                // The bank pairing (1 with 3, 2 with 4) only changes the labels; see
                // oxygenSensorTrim13 and oxygenSensorTrim24.
                case 0x55: // Short term secondary oxygen sensor trim, A: bank 1, B: bank 3"
                case 0x56: // Long term secondary oxygen sensor trim, A: bank 1, B: bank 3"
                    oxygenSensorTrim13(rxmsg);
                    break;
                case 0x57: // Short term secondary oxygen sensor trim, A: bank 2, B: bank 4"
                case 0x58: // Long term secondary oxygen sensor trim, A: bank 2, B: bank 4"
                    oxygenSensorTrim24(rxmsg);
                    break;
                case 0x59: // Fuel rail absolute pressure"
                    absoluteFuelRailPressure(rxmsg);
                    break;
                case 0x5B: // Hybrid battery pack remaining life"
                    hybridBatteryPackRemainingLife(rxmsg);
                    break;
                // Engine oil temperature uses the same one-byte offset conversion as coolant.
                case 0x5c: // Engine oil temperature"
                    temperature(rxmsg);
                    break;
                case 0x5d: // Fuel injection timing"
                    fuelInjTiming(rxmsg);
                    break;
                case 0x5e: // Engine fuel rate"
                    engineFuelRate(rxmsg);
                    break;
                case 0x5f: // Emission requirements to which vehicle is designed"
                    emissionDesign(rxmsg);
                    break;
                case 0x61: // Driver’s demand engine - percent torque"
                case 0x62: // Actual engine - percent torque"
                    torque(rxmsg);
                    break;
                case 0x63: // Engine reference torque"
                    refTorque(rxmsg);
                    break;
                case 0x64: // Engine percent torque data"
                    torqueData(rxmsg);
                    break;
                // False selects the extended auxiliary input layout in AuxInputStatus, as opposed
                // to the basic one used for 0x1e.
                case 0x65: // Auxiliary input / output supported"
                    auxInputStatus(rxmsg, false);
                    break;
                // From here through 0x94, most PIDs carry multi-value records; their decoders hand
                // the whole message to a dedicated panel class in text mode.
                case 0x66:
                    mafSensorInfo(rxmsg);
                    break;
                case 0x67:
                    coolantSensorInfo(rxmsg);
                    break;
                case 0x68:
                    iatSensorInfo(rxmsg);
                    break;
                case 0x69:
                    egrInfo(rxmsg);
                    break;
                case 0x6a:
                    dieselIntakeInfo(rxmsg);
                    break;
                case 0x6b:
                    egrTempInfo(rxmsg);
                    break;
                case 0x6c:
                    throttleActuatorInfo(rxmsg);
                    break;
                case 0x6d:
                    fuelPressureInfo(rxmsg);
                    break;
                case 0x6e:
                    injectionPressureInfo(rxmsg);
                    break;
                case 0x6f:
                    turboInletPressureInfo(rxmsg);
                    break;
                case 0x70:
                    boostPressureControlInfo(rxmsg);
                    break;
                case 0x71:
                    vgtControlInfo(rxmsg);
                    break;
                case 0x72:
                    wastegateControlInfo(rxmsg);
                    break;
                case 0x73:
                    exhaustPressureInfo(rxmsg);
                    break;
                case 0x74:
                    turboRpmInfo(rxmsg);
                    break;
                case 0x75:
                case 0x76:
                    turboTemperatureInfo(rxmsg);
                    break;
                case 0x77:
                    chargeAirCoolerTemperatureInfo(rxmsg);
                    break;
                // Exhaust gas temperature banks; the 1 tells EgtInfo to number the four sensors in
                // the payload starting at sensor 1.
                case 0x78:
                case 0x79:
                    egtInfo(rxmsg, 1);
                    break;
                case 0x7a:
                case 0x7b:
                    dpfPressureInfo(rxmsg);
                    break;
                case 0x7c:
                    dpfTemperatureInfo(rxmsg);
                    break;
                case 0x7d:
                    noxNteInfo(rxmsg);
                    break;
                case 0x7e:
                    pmNteInfo(rxmsg);
                    break;
                case 0x7f:
                    runTimeInfo(rxmsg);
                    break;
                // The base number passed to AuxiliaryEmissionControlDeviceInfo.setData is 1, 6, 11
                // and 16 for 0x81, 0x82, 0x89 and 0x8a. This lets the same panel class number the
                // devices of consecutive PIDs in steps of five.
                case 0x81:
                    auxiliaryEmissionControlDeviceInfo(rxmsg, 1);
                    break;
                case 0x82:
                    auxiliaryEmissionControlDeviceInfo(rxmsg, 6);
                    break;
                case 0x83:
                    noxSensorInfo(rxmsg);
                    break;
                // 0x84 is decoded with the plain one-byte A-40 conversion.
                case 0x84:
                    temperature(rxmsg);
                    break;
                case 0x85:
                    noxControlInfo(rxmsg);
                    break;
                case 0x86:
                    pmSensorInfo(rxmsg);
                    break;
                case 0x87:
                    mapSensorInfo(rxmsg);
                    break;
                case 0x88:
                    scrInducementInfo(rxmsg);
                    break;
                case 0x89:
                    auxiliaryEmissionControlDeviceInfo(rxmsg, 11);
                    break;
                case 0x8a:
                    auxiliaryEmissionControlDeviceInfo(rxmsg, 16);
                    break;
                case 0x8b:
                    dieselAftertreatmentInfo(rxmsg);
                    break;
                case 0x8c:
                    oxygenSensorWideRangeInfo(rxmsg);
                    break;
                // 0x8d reuses the one-byte percentage conversion of 0x11.
                case 0x8d:
                    throttlePosition(rxmsg);
                    break;
                // 0x8e reuses the A-125 torque offset used by 0x61 and 0x62.
                case 0x8e:
                    torque(rxmsg);
                    break;
                case 0x8f:
                    pmSensorOutputInfo(rxmsg);
                    break;
                case 0x90:
                    wwhVehicleObdInfo(rxmsg);
                    break;
                case 0x91:
                    wwhEcuObdInfo(rxmsg);
                    break;
                case 0x92:
                    fuelSystemControlStatusInfo(rxmsg);
                    break;
                case 0x93:
                    wwhObdCountersInfo(rxmsg);
                    break;
                case 0x94:
                    noxControlInducementInfo(rxmsg);
                    break;
                // The second pair of EGT PIDs numbers its sensors from 5, continuing after the
                // four of 0x78/0x79.
                case 0x98:
                case 0x99:
                    egtInfo(rxmsg, 5);
                    break;
                // 0x9c shares the wide-range oxygen sensor layout of 0x8c.
                case 0x9c:
                    oxygenSensorWideRangeInfo(rxmsg);
                    break;
                // Any PID not listed, such as 0x50 or 0xe0, ends up here and produces an
                // "Unsupported" row outside plot mode.
                default:
                    defaultAction(rxmsg);
                    break;
            }
        }

        /// <summary>
        /// Produces only a text row; while plotting, an unsupported PID is dropped silently. The
        /// PID is printed as two lowercase hex digits, for example "Unsupported PID: 5a ".
        /// </summary>
        private void defaultAction(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String str = "Unsupported PID: " + String.Format("{0:x2} ", rxmsg.Data[5]);
                formatData(rxmsg, DT_STRING, str);
            }
        }

        /// <summary>
        /// Has no plot branch, so monitor status is shown only in text mode. MonitorStatus decodes
        /// the message itself in setData, and the panel is added after it is filled.
        /// </summary>
        private void parseMonitorStatus(PASSTHRU_MSG rxmsg, bool currentDriveCycle)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                MonitorStatus monSta = new MonitorStatus(currentDriveCycle, title);
                monSta.setData(rxmsg);
                targetPanel.add(monSta);
            }
        }

        /// <summary>
        /// Decodes one DTC from the message and shows it with its description from the code table
        /// held two levels up the owner chain.
        /// </summary>
        private void parseDtc(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                // getDtc starts reading at byte 6 and takes the index by ref, so it can advance
                // past the bytes it consumed.
                int atIdx = 6;
                String code = Obd2Form.getDtc(rxmsg, ref atIdx);
                String desc = parent.parent.compositeObd.obdcodes[code];
                // A missing description is shown as " * Unknown * " instead of leaving the row
                // empty.
                if (desc == null)
                {
                    desc = " * Unknown * ";
                }
                formatData(rxmsg, DT_STRING, code + ": " + desc);
            }
        }

        /// <summary>
        /// In plot mode each fuel-system status byte is reduced to the position of its lowest set
        /// bit. In text mode FuelSystemStatus decodes the full bit meaning.
        /// </summary>
        private void fuelSystemStatus(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                // getFirstBitSet gives a 1-based bit position (0 when no bit is set), then *100/5
                // maps positions to a plot percentage. 0x02 gives position 2, and 2*100/5 = 40.
                // 0x04 gives 3 and 60.
                int bank1 = getFirstBitSet(rxmsg.Data[6]) * 100 / 5;
                int bank2 = getFirstBitSet(rxmsg.Data[7]) * 100 / 5;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "System 1", bank1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "System 2", bank2)
                };
                PlotDataItem pdi = new PlotDataItem(100, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData( pdi );
            } 
            else
            {
                FuelSystemStatus fss = new FuelSystemStatus(getHeadTxt(rxmsg));
                fss.setData(rxmsg);
                targetPanel.add(fss);
            }
        }

        /// <summary>
        /// Integer percentage of a one-byte value. 128 gives 12800/255 = 50, because integer
        /// division truncates 50.19.
        /// </summary>
        private void engineLoad(PASSTHRU_MSG rxmsg)
        {
            int el = rxmsg.Data[6] * 100 / 255;
            formatData(rxmsg, DT_DECIMAL_INT, el);
        }

        /// <summary>
        /// One-byte temperature with a -40 offset, so 0 maps to -40 and 255 to 215. 0x5a (90) gives
        /// 50. Shared by coolant, intake air, oil and PID 0x84.
        /// </summary>
        private void temperature(PASSTHRU_MSG rxmsg)
        {
            int temp = rxmsg.Data[6] - 40;
            formatData(rxmsg, DT_DECIMAL_INT, temp);
        }

        /// <summary>
        /// Signed percent around a 128 midpoint. 144 gives 16*100/128 = 12; 100 gives -2800/128 =
        /// -21, since C# integer division truncates toward zero.
        /// </summary>
        private void fuelTrim(PASSTHRU_MSG rxmsg)
        {
            int trimp = (rxmsg.Data[6] - 128) * 100 / 128;
            formatData(rxmsg, DT_DECIMAL_INT, trimp);
        }

        /// <summary>
        /// Three units per count, so the range is 0 to 765; 100 gives 300.
        /// </summary>
        private void fuelPressure(PASSTHRU_MSG rxmsg)
        {
            int kpa = rxmsg.Data[6] * 3;
            formatData(rxmsg, DT_DECIMAL_INT, kpa);
        }

        /// <summary>
        /// The raw byte is used as-is, with no scaling.
        /// </summary>
        private void intakeMap(PASSTHRU_MSG rxmsg)
        {
            int kpa = rxmsg.Data[6];
            formatData(rxmsg, DT_DECIMAL_INT, kpa);
        }

        /// <summary>
        /// Two-byte big-endian value in quarter-revolution units.
        /// </summary>
        private void engineRpm(PASSTHRU_MSG rxmsg)
        {
            // A=0x1a and B=0xf8 form 0x1af8 = 6904, and 6904/4 = 1726. The division is integer, so
            // the fraction is dropped.
            int rpm = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 4;
            formatData(rxmsg, DT_DECIMAL_INT, rpm);
        }

        /// <summary>
        /// The raw byte is used as-is, so the range is 0 to 255.
        /// </summary>
        private void vehicleSpeed(PASSTHRU_MSG rxmsg)
        {
            int vsp = rxmsg.Data[6];
            formatData(rxmsg, DT_DECIMAL_INT, vsp);
        }

        /// <summary>
        /// Half-unit steps with a -64 offset. 150 gives 75-64 = 11.0 and 0 gives -64.0. One decimal
        /// keeps the .5 steps visible.
        /// </summary>
        private void timingAdvance(PASSTHRU_MSG rxmsg)
        {
            double advance = rxmsg.Data[6] / 2.0 - 64;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, advance);
        }

        /// <summary>
        /// Hundredths of a unit. A=0x01 and B=0x2c give 300, shown as 3.00. The cast to double
        /// happens before dividing, so the fraction is kept.
        /// </summary>
        private void mafAirFlow(PASSTHRU_MSG rxmsg)
        {
            double flow = (double)((rxmsg.Data[6] << 8 | rxmsg.Data[7])) / 100;
            formatData(rxmsg, DT_DECIMAL_FLOAT2, flow);
        }

        /// <summary>
        /// Same one-byte percentage as engine load. Also used for PID 0x8d.
        /// </summary>
        private void throttlePosition(PASSTHRU_MSG rxmsg)
        {
            int tp = rxmsg.Data[6] * 100 / 255;
            formatData(rxmsg, DT_DECIMAL_INT, tp);
        }

        /// <summary>
        /// Text-only decoder: while plotting nothing is shown for this PID.
        /// </summary>
        private void secondaryAirStatus(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                SecondaryAirStatus sas = new SecondaryAirStatus(getHeadTxt(rxmsg));
                sas.setData(rxmsg);
                targetPanel.add(sas);
            }
        }

        /// <summary>
        /// Text-only: the sensor-presence bitmap goes to its own panel and is skipped while
        /// plotting.
        /// </summary>
        private void oxygenSensorsPresent(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                OxygenSensorsPresent ossp = new OxygenSensorsPresent(getHeadTxt(rxmsg));
                ossp.setData(rxmsg);
                targetPanel.add(ossp);
            }
        }

        /// <summary>
        /// Text and plot modes scale the bytes differently. Plotting maps the raw bytes onto a
        /// 0-100 range; text shows real volts and signed trim.
        /// </summary>
        private void oxygenSensorVoltAndPct(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                // Voltage byte as a percentage of its byte range, kept fractional. Trim is an
                // integer percentage of 255, not centred on 128 as in text mode.
                double volt = rxmsg.Data[6] * 100 / 255.0;
                int trimp = rxmsg.Data[7] * 100 / 255;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Volt", volt),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Trim %", trimp)
                };              
                PlotDataItem pdi = new PlotDataItem(100, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                // Voltage in 1/200 steps, so 0x5a (90) reads 0.45. Trim uses the same signed
                // 128-midpoint formula as fuelTrim.
                double volt = rxmsg.Data[6] / 200.0;
                int trimp = (rxmsg.Data[7] - 128) * 100 / 128;
                String str;
                // A trim byte of exactly 255 marks the sensor as not used for trim, so the
                // computed percentage is replaced by text.
                if (rxmsg.Data[7] == 255)
                {
                    str = String.Format("{0:0.00} ", volt) + "V, trim not used.";
                }
                else
                {
                    str = String.Format("{0:0.00} ", volt) + "V, trim pct=" + String.Format("{0:d} ", trimp) + ".";
                }
                formatData(rxmsg, DT_STRING, str);
            }
        }

        /// <summary>
        /// Maps the standard code in A to a fixed description. It calls formatData with DT_STRING
        /// even in plot mode, where a string leaves the plotted value at 0 before scaling.
        /// </summary>
        private void obdStandards(PASSTHRU_MSG rxmsg)
        {
            String sStd;
            switch (rxmsg.Data[6])
            {
                case 1:
                    sStd = "OBD-II as defined by the CARB";
                    break;
                case 2:
                    sStd = "OBD as defined by the EPA";
                    break;
                case 3:
                    sStd = "OBD and OBD-II";
                    break;
                case 4:
                    sStd = "OBD-I";
                    break;
                case 5:
                    sStd = "Not meant to comply with any OBD standard";
                    break;
                case 6:
                    sStd = "EOBD (Europe)";
                    break;
                case 7:
                    sStd = "EOBD and OBD-II";
                    break;
                case 8:
                    sStd = "EOBD and OBD";
                    break;
                case 9:
                    sStd = "EOBD, OBD and OBD II";
                    break;
                case 10:
                    sStd = "JOBD (Japan)";
                    break;
                case 11:
                    sStd = "JOBD and OBD II";
                    break;
                case 12:
                    sStd = "JOBD and EOBD";
                    break;
                case 13:
                    sStd = "JOBD, EOBD, and OBD II";
                    break;
                case 17:
                    sStd = "Engine Manufacturer Diagnostics (EMD) - Heavy-duty vehicles (>14,000) certified to EMD under title 13, CCR section 1971 (e.g., 2007-2009 model year diesel and gasoline engines)";
                    break;
                case 18:
                    sStd = "Engine Manufacturer Diagnostics Enhanced (EMD+) - Heavy-duty engines (>14,000) certified to EMD+ under title 13, CCR section 1971.1 (e.g., 2010-2012 model year diesel and gasoline engines not certified to HD OBD, 2013-2019 model year alternate fuel engines)";
                    break;
                case 19:
                    sStd = "Heavy Duty On-Board Diagnostics (Child/Partial) - Heavy-duty engines (>14,000) certified to HDOBD as an extrapolated/child rating under title 13, CCR section 1971.1(d)(7.1.2) or (7.2.3) (e.g., 2010-2015 model year diesel and gasoline engines that are subject to HDOBD but are not the full OBD/parent rating)";
                    break;
                case 20:
                    sStd = "Heavy Duty On-Board Diagnostics - Heavy-duty engines (>14,000) certified to HDOBD as a full OBD/parent rating under title 13, CCR section 1971.1(d)(7.1.1) or (7.2.2) (e.g., 2010 and beyond model year diesel and gasoline engines that are subject to full HDOBD)";
                    break;
                case 21:
                    sStd = "World Wide Harmonized OBD";
                    break;
                case 23:
                    sStd = "Heavy Duty Euro OBD Stage I without NOx control";
                    break;
                case 24:
                    sStd = "Heavy Duty Euro OBD Stage I with NOx control";
                    break;
                case 25:
                    sStd = "Heavy Duty Euro OBD Stage II without NOx control";
                    break;
                case 26:
                    sStd = "Heavy Duty Euro OBD Stage II with NOx control";
                    break;
                case 28:
                    sStd = "Brazil OBD Phase 1";
                    break;
                case 29:
                    sStd = "Brazil OBD Phase 2";
                    break;
                case 30:
                    sStd = "Korean OBD";
                    break;
                case 31:
                    sStd = "India OBD I";
                    break;
                case 32:
                    sStd = "India OBD II";
                    break;
                case 33:
                    sStd = "Heavy Duty Euro OBD Stage VI";
                    break;
                // Codes without a case, such as 14 to 16, 22, 27 or anything above 33, are printed
                // as hex so the raw value stays visible.
                default:
                    sStd = "ISO/SAE reserved or Undefined OBD standard: 0x" + String.Format("{0:x2} ", rxmsg.Data[6]);
                    break;
            }
            formatData(rxmsg, DT_STRING, sStd);
        }

        /// <summary>
        /// Text-only: the alternate sensor-presence layout gets its own panel and nothing is shown
        /// while plotting.
        /// </summary>
        private void oxygenSensorsPresent2(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                OxygenSensorsPresent2 ossp = new OxygenSensorsPresent2(getHeadTxt(rxmsg));
                ossp.setData(rxmsg);
                targetPanel.add(ossp);
            }
        }

        /// <summary>
        /// Text-only decoder shared by 0x1e and 0x65; the basic flag picks which layout
        /// AuxInputStatus decodes.
        /// </summary>
        private void auxInputStatus(PASSTHRU_MSG rxmsg, bool basic)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                AuxInputStatus auxSta = new AuxInputStatus(title, basic);
                auxSta.setData(rxmsg);
                targetPanel.add(auxSta);
            }
        }

        /// <summary>
        /// Plain 16-bit big-endian count, 0 to 65535.
        /// </summary>
        private void runTime(PASSTHRU_MSG rxmsg)
        {
            int time = rxmsg.Data[6] << 8 | rxmsg.Data[7];
            formatData(rxmsg, DT_DECIMAL_INT, time);
        }

        /// <summary>
        /// Plain 16-bit big-endian count with no scaling.
        /// </summary>
        private void milDistance(PASSTHRU_MSG rxmsg)
        {
            int kms = rxmsg.Data[6] << 8 | rxmsg.Data[7];
            formatData(rxmsg, DT_DECIMAL_INT, kms);
        }

        /// <summary>
        /// Word scaled by 0.079 and shown with two decimals. 1000 gives 79.00.
        /// </summary>
        private void fuelRailPressure(PASSTHRU_MSG rxmsg)
        {
            double kpa = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) * 0.079;
            formatData(rxmsg, DT_DECIMAL_FLOAT2, kpa);
        }

        /// <summary>
        /// Word times 10, held as a double so it matches DT_DECIMAL_FLOAT1 when formatData unboxes
        /// it. 0xffff gives 655350.0.
        /// </summary>
        private void fuelRailPressure2(PASSTHRU_MSG rxmsg)
        {
            double kpa = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) * 10;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, kpa);
        }

        /// <summary>
        /// Four-byte payload: ratio in the first word, voltage in the second. Plot and text modes
        /// scale the words differently.
        /// </summary>
        private void oxygenSensorLambdaVoltage(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                // For plotting, both words are taken as a fraction of 65536 times 100. 0x8000
                // plots as 50.
                double lambda = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 65536.0 * 100;
                double volt = (rxmsg.Data[8] << 8 | rxmsg.Data[9]) / 65536.0 * 100;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Equivalence Ratio (lambda)", lambda),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Oxygen Sensor Voltage (Bx-Sy)", volt)
                };
                PlotDataItem pdi = new PlotDataItem(100, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                // In text mode, 0x8000 in the first word is a ratio of 1.00, and 0x2000 in the
                // second word is 1.00 V (the second word is divided by 8192).
                double lambda = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 32768.0;
                double volt = (rxmsg.Data[8] << 8 | rxmsg.Data[9]) / 8192.0;
                String str = String.Format("{0:0.00} {1:0.00} ", lambda, volt);
                formatData(rxmsg, DT_STRING, str);
            }
        }

        /// <summary>
        /// Integer percentage of 255, truncated.
        /// </summary>
        private void commandedEgr(PASSTHRU_MSG rxmsg)
        {
            int pct = rxmsg.Data[6] * 100 / 255;
            formatData(rxmsg, DT_DECIMAL_INT, pct);
        }

        /// <summary>
        /// Signed percent around 128, like fuel trim. 0 gives -100 and 255 gives 99.
        /// </summary>
        private void egrError(PASSTHRU_MSG rxmsg)
        {
            int pct = (rxmsg.Data[6] - 128) * 100 / 128;
            formatData(rxmsg, DT_DECIMAL_INT, pct);
        }

        /// <summary>
        /// Same truncated one-byte percentage as engine load.
        /// </summary>
        private void commandedEvapPurge(PASSTHRU_MSG rxmsg)
        {
            int pct = rxmsg.Data[6] * 100 / 255;
            formatData(rxmsg, DT_DECIMAL_INT, pct);
        }

        /// <summary>
        /// Same truncated one-byte percentage as engine load.
        /// </summary>
        private void fuelLevel(PASSTHRU_MSG rxmsg)
        {
            int pct = rxmsg.Data[6] * 100 / 255;
            formatData(rxmsg, DT_DECIMAL_INT, pct);
        }

        /// <summary>
        /// Raw count of warm-ups, 0 to 255.
        /// </summary>
        private void warmupsSinceCodeCleared(PASSTHRU_MSG rxmsg)
        {
            int num = rxmsg.Data[6];
            formatData(rxmsg, DT_DECIMAL_INT, num);
        }

        /// <summary>
        /// 16-bit big-endian distance count, unscaled.
        /// </summary>
        private void distanceSinceCodeCleared(PASSTHRU_MSG rxmsg)
        {
            int kms = rxmsg.Data[6] << 8 | rxmsg.Data[7];
            formatData(rxmsg, DT_DECIMAL_INT, kms);
        }

        /// <summary>
        /// The only decoder here that treats the two bytes as a signed value.
        /// </summary>
        private void evapPressure(PASSTHRU_MSG rxmsg)
        {
            // The cast to Int16 reinterprets the word as two's complement. 0xfff0 becomes -16 and
            // divides to -4.0; without the cast it would be 65520 and give 16380.0.
            Int16 pa = (Int16)((rxmsg.Data[6] << 8 | rxmsg.Data[7]));
            double kpa = pa / 4.0;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, kpa);
        }

        /// <summary>
        /// The raw byte is used without scaling.
        /// </summary>
        private void barometricPressure(PASSTHRU_MSG rxmsg)
        {
            int kpa = rxmsg.Data[6];
            formatData(rxmsg, DT_DECIMAL_INT, kpa);
        }

        /// <summary>
        /// Like the voltage variant, except the second word is a current with a midpoint offset in
        /// text mode.
        /// </summary>
        private void oxygenSensorLambdaCurrent(PASSTHRU_MSG rxmsg)
        {          
            if (parent.isPlotting())
            {
                double lambda = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 65536.0 * 100;
                double current = (rxmsg.Data[8] << 8 | rxmsg.Data[9]) / 65536.0 * 100;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Equivalence Ratio (lambda)", lambda),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Oxygen Sensor Current (Bx-Sy)", current)
                };
                PlotDataItem pdi = new PlotDataItem(100, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                double lambda = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 32768.0;
                // The current is the second word over 256 minus 128, so 0x8000 gives 0.00, 0x0000
                // gives -128.00 and 0xffff about 127.99.
                double current = (rxmsg.Data[8] << 8 | rxmsg.Data[9]) / 256.0 - 128;
                String str = String.Format("{0:0.00} {1:0.00} ", lambda, current);
                formatData(rxmsg, DT_STRING, str);
            }
        }

        /// <summary>
        /// Tenths of a degree with a -40 offset. 0x0fa0 (4000) gives 400-40 = 360.0.
        /// </summary>
        private void catalystTemperature(PASSTHRU_MSG rxmsg)
        {
            double temp = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 10.0 - 40;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, temp);
        }

        /// <summary>
        /// Thousandths of a volt. 15000 gives 15.0, and one decimal is shown.
        /// </summary>
        private void controlModuleVoltage(PASSTHRU_MSG rxmsg)
        {
            double volt = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 1000.0;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, volt);
        }

        /// <summary>
        /// Uses the full 16-bit value over 255, so results can exceed 100. 0x00ff gives 100 and
        /// 0x01fe gives 200.
        /// </summary>
        private void absoluteLoadValue(PASSTHRU_MSG rxmsg)
        {
            int pct = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) * 100 / 255;
            formatData(rxmsg, DT_DECIMAL_INT, pct);
        }

        /// <summary>
        /// Ratio in 1/32768 steps, so 0x8000 is 1.0. Only one decimal is shown.
        /// </summary>
        private void commandEqRatio(PASSTHRU_MSG rxmsg)
        {
            double ratio = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 32768.0;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, ratio);
        }

        /// <summary>
        /// One-byte percentage kept fractional. 128 gives 50.2.
        /// </summary>
        private void relativeThrottlePos(PASSTHRU_MSG rxmsg)
        {
            double pct = rxmsg.Data[6] * 100.0 / 255.0;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, pct);
        }

        /// <summary>
        /// Same A-40 conversion as temperature(); kept as a separate decoder for PID 0x46.
        /// </summary>
        private void ambientAirTemperature(PASSTHRU_MSG rxmsg)
        {
            int temp = rxmsg.Data[6] - 40;
            formatData(rxmsg, DT_DECIMAL_INT, temp);
        }

        /// <summary>
        /// Shared by 0x4d and 0x4e: a 16-bit minute count with no scaling.
        /// </summary>
        private void timeInMinutes(PASSTHRU_MSG rxmsg)
        {
            int mins = rxmsg.Data[6] << 8 | rxmsg.Data[7];
            formatData(rxmsg, DT_DECIMAL_INT, mins);
        }

        /// <summary>
        /// Four maxima from one message. The first three bytes are shown raw; the pressure byte is
        /// multiplied by 10, so 25 shows as 250 kPa.
        /// </summary>
        private void maxValues(PASSTHRU_MSG rxmsg)
        {
            int ratio = rxmsg.Data[6];
            int volt = rxmsg.Data[7];
            int current = rxmsg.Data[8];
            int pa = rxmsg.Data[9] * 10;
            // The text says V and mA, but the raw bytes are inserted without conversion.
            String str = "Ratio: {0:d}, Voltage: {1:d} V, Current: {2:d} mA, Pressure: {3:d} kPa";
            String strData = String.Format(str, ratio, volt, current, pa);
            formatData(rxmsg, DT_STRING, strData);
        }

        /// <summary>
        /// Text-only: the fuel type code in A becomes a name, and nothing is plotted.
        /// </summary>
        private void fuelType(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String str;
                switch (rxmsg.Data[6])
                {
                    case 1:
                        str = "Gasoline";
                        break;
                    case 2:
                        str = "Methanol";
                        break;
                    case 3:
                        str = "Ethanol";
                        break;
                    case 4:
                        str = "Diesel";
                        break;
                    case 5:
                        str = "LPG";
                        break;
                    case 6:
                        str = "CNG";
                        break;
                    case 7:
                        str = "Propane";
                        break;
                    case 8:
                        str = "Electric";
                        break;
                    case 9:
                        str = "Bifuel running Gasoline";
                        break;
                    case 10:
                        str = "Bifuel running Methanol";
                        break;
                    case 11:
                        str = "Bifuel running Ethanol";
                        break;
                    case 12:
                        str = "Bifuel running LPG";
                        break;
                    case 13:
                        str = "Bifuel running CNG";
                        break;
                    case 14:
                        str = "Bifuel running Propane";
                        break;
                    case 15:
                        str = "Bifuel running Electricity";
                        break;
                    case 16:
                        str = "Bifuel mixed gas/electric";
                        break;
                    case 17:
                        str = "Hybrid gasoline";
                        break;
                    case 18:
                        str = "Hybrid Ethanol";
                        break;
                    case 19:
                        str = "Hybrid Diesel";
                        break;
                    case 20:
                        str = "Hybrid Electric";
                        break;
                    case 21:
                        str = "Hybrid Mixed fuel";
                        break;
                    case 22:
                        str = "Hybrid Regenerative";
                        break;
                    case 23:
                        str = "Bifuel running Diesel";
                        break;
                    // Code 0 and codes above 23 fall here.
                    default:
                        str = "Undefined fuel type.";
                        break;
                }
                formatData(rxmsg, DT_STRING, str);
            }
        }

        /// <summary>
        /// Fractional one-byte percentage. 255 gives 100.0.
        /// </summary>
        private void ethanolFuelPct(PASSTHRU_MSG rxmsg)
        {
            double pct = rxmsg.Data[6] * 100.0 / 255.0;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, pct);
        }

        /// <summary>
        /// Word over 200 with three decimals. 20000 gives 100.000.
        /// </summary>
        private void absoluteEvapPressure(PASSTHRU_MSG rxmsg)
        {
            double kpa = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) / 200.0;
            formatData(rxmsg, DT_DECIMAL_FLOAT3, kpa);
        }

        /// <summary>
        /// Offset binary: 0x8000 means 0, 0 means -32768 and 0xffff means 32767.
        /// </summary>
        private void evapPressure2(PASSTHRU_MSG rxmsg)
        {
            int pa = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) - 32768;
            formatData(rxmsg, DT_DECIMAL_INT, pa);
        }

        /// <summary>
        /// Two one-byte trims, for banks 1 and 3. The plot shows raw bytes as a share of 256; text
        /// shows signed percentages.
        /// </summary>
        private void oxygenSensorTrim13(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                // Plotting places the 128 midpoint at 50, so a zero trim sits mid-scale.
                double v1 = rxmsg.Data[6] * 100.0 / 256.0;
                double v2 = rxmsg.Data[7] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1", v1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 3", v2)
                };
                PlotDataItem pdi = new PlotDataItem(100, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                // 128 gives 0.00, 0 gives -100.00 and 255 gives 99.22.
                double v1 = (rxmsg.Data[6] - 128) * 100.0 / 128.0;
                double v2 = (rxmsg.Data[7] - 128) * 100.0 / 128.0;
                String str = String.Format("Bank 1: {0:0.00}, Bank 3: {1:0.00} ", v1, v2);
                formatData(rxmsg, DT_STRING, str);
            }
        }

        /// <summary>
        /// Same layout and scaling as oxygenSensorTrim13, labelled for banks 2 and 4.
        /// </summary>
        private void oxygenSensorTrim24(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double v1 = rxmsg.Data[6] * 100.0 / 256.0;
                double v2 = rxmsg.Data[7] * 100.0 / 256.0;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 2", v1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 4", v2)
                };
                PlotDataItem pdi = new PlotDataItem(100, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                double v1 = (rxmsg.Data[6] - 128) * 100.0 / 128.0;
                double v2 = (rxmsg.Data[7] - 128) * 100.0 / 128.0;
                String str = String.Format("Bank 2: {0:0.00}, Bank 4: {1:0.00} ", v1, v2);
                formatData(rxmsg, DT_STRING, str);
            }
        }

        /// <summary>
        /// Word times 10 as an int. 0xffff gives 655350, well within int range.
        /// </summary>
        private void absoluteFuelRailPressure(PASSTHRU_MSG rxmsg)
        {
            int kpa = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) * 10;
            formatData(rxmsg, DT_DECIMAL_INT, kpa);
        }

        /// <summary>
        /// Fractional one-byte percentage shown with one decimal.
        /// </summary>
        private void hybridBatteryPackRemainingLife(PASSTHRU_MSG rxmsg)
        {
            double pct = rxmsg.Data[6] * 100.0 / 255.0;
            formatData(rxmsg, DT_DECIMAL_FLOAT1, pct);
        }

        /// <summary>
        /// Offset by 26880 and divided by 128. 0x6900 (26880) gives 0.000 and 0x0000 gives
        /// -210.000.
        /// </summary>
        private void fuelInjTiming(PASSTHRU_MSG rxmsg)
        {
            double degree = ((rxmsg.Data[6] << 8 | rxmsg.Data[7]) - 26880) / 128.0;
            formatData(rxmsg, DT_DECIMAL_FLOAT3, degree);
        }

        /// <summary>
        /// Word in steps of 0.05. 200 gives 10.000.
        /// </summary>
        private void engineFuelRate(PASSTHRU_MSG rxmsg)
        {
            double rate = (rxmsg.Data[6] << 8 | rxmsg.Data[7]) * 0.05;
            formatData(rxmsg, DT_DECIMAL_FLOAT3, rate);
        }

        /// <summary>
        /// Only codes 0x0e to 0x10 are named; every other code is printed as hex.
        /// </summary>
        private void emissionDesign(PASSTHRU_MSG rxmsg)
        {
            String str;
            switch (rxmsg.Data[6])
            {
                case 0xe:
                    str = "Heavy Duty Vehicles (EURO IV) B1";
                    break;
                case 0xf:
                    str = "Heavy Duty Vehicles (EURO V) B2";
                    break;
                case 0x10:
                    str = "Heavy Duty Vehicles (EURO EEV) C";
                    break;
                default:
                    str = " * Unknown * 0x" + String.Format("{0:x2} ", rxmsg.Data[6]);
                    break;
            }
            formatData(rxmsg, DT_STRING, str);
        }

        /// <summary>
        /// Byte with a -125 offset, so 125 is 0 and 255 is 130. Shared by 0x61, 0x62 and 0x8e.
        /// </summary>
        private void torque(PASSTHRU_MSG rxmsg)
        {
            int pct = rxmsg.Data[6] - 125;
            formatData(rxmsg, DT_DECIMAL_INT, pct);
        }

        /// <summary>
        /// Raw 16-bit big-endian value with no scaling.
        /// </summary>
        private void refTorque(PASSTHRU_MSG rxmsg)
        {
            int val = rxmsg.Data[6] << 8 | rxmsg.Data[7];
            formatData(rxmsg, DT_DECIMAL_INT, val);
        }

        /// <summary>
        /// Five torque points from bytes 6 to 10, each with the same -125 offset. {0} formatting on
        /// doubles prints whole numbers without decimals, for example "Idle:-25".
        /// </summary>
        private void torqueData(PASSTHRU_MSG rxmsg)
        {
            double v1 = rxmsg.Data[6] - 125;
            double v2 = rxmsg.Data[7] - 125;
            double v3 = rxmsg.Data[8] - 125;
            double v4 = rxmsg.Data[9] - 125;
            double v5 = rxmsg.Data[10] - 125;
            String str = "Idle:{0}  P1:{1}, P2:{2}, P3:{3}, P4:{4} ";
            String strData = String.Format(str, v1, v2, v3, v4, v5);
            formatData(rxmsg, DT_STRING, strData);
        }

        private void rawData(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                RawData td = new RawData(getHeadTxt(rxmsg));
                td.setData(rxmsg);
                targetPanel.add(td);
            }
        }
        
        /// <summary>
        /// For 0x66 and the PIDs after it, the plot math starts at byte 7, so byte 6 is not
        /// plotted. The text panel receives the whole message instead.
        /// </summary>
        private void mafSensorInfo(PASSTHRU_MSG rxmsg) 
        {
            if (parent.isPlotting())
            {
                // Each word is normalised to 0-100 over its full 16-bit span. 0x4000 plots as 25.
                double mafA = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double mafB = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "MAF A g/s", mafA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "MAF B g/s", mafB)
                };
                PlotDataItem pdi = new PlotDataItem(100, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            } 
            else
            {
                String title = getHeadTxt(rxmsg);
                MafSensorInfo info = new MafSensorInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }            
        }

        /// <summary>
        /// Two single-byte readings from bytes 7 and 8, normalised to 0-100 of a byte's range.
        /// </summary>
        private void coolantSensorInfo(PASSTHRU_MSG rxmsg) 
        {
            if (parent.isPlotting())
            {
                double coolantA = rxmsg.Data[7] * 100.0 / 256;
                double coolantB = rxmsg.Data[8] * 100.0 / 256;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Temp A", coolantA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Temp B", coolantB)
                };
                PlotDataItem pdi = new PlotDataItem(100, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                CoolantSensorInfo info = new CoolantSensorInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Six byte readings, bytes 7 to 12, each normalised to 0-100. The item uses six colours
        /// and passes 150 rather than 100 as the first PlotDataItem argument, as all the decoders
        /// from 0x66 onward do.
        /// </summary>
        private void iatSensorInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double tempA = rxmsg.Data[7] * 100.0 / 256;
                double tempB = rxmsg.Data[8] * 100.0 / 256;
                double tempC = rxmsg.Data[9] * 100.0 / 256;
                double tempD = rxmsg.Data[10] * 100.0 / 256;
                double tempE = rxmsg.Data[11] * 100.0 / 256;
                double tempF = rxmsg.Data[12] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[6]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Temp A", tempA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Temp B", tempB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Temp C", tempC),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Temp D", tempD),
                    new PlotDataItem.PlotDataItemValue(Color.Orange, "Temp E", tempE),
                    new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Temp F", tempF)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                IatSensorInfo info = new IatSensorInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Bytes 7 to 9 and 10 to 12 hold commanded, actual and error values for A and B. Plotting
        /// shows them normalised, with no sign handling for the error bytes.
        /// </summary>
        private void egrInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA1 = rxmsg.Data[7] * 100.0 / 256;
                double dataA2 = rxmsg.Data[8] * 100.0 / 256;
                double dataA3 = rxmsg.Data[9] * 100.0 / 256;
                double dataB1 = rxmsg.Data[10] * 100.0 / 256;
                double dataB2 = rxmsg.Data[11] * 100.0 / 256;
                double dataB3 = rxmsg.Data[12] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[6]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded EGR A", dataA1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Actual EGR A", dataA2),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "EGR A Error", dataA3),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Commanded EGR B", dataB1),
                    new PlotDataItem.PlotDataItemValue(Color.Orange, "Actual EGR B", dataB2),
                    new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "EGR B Error", dataB3)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                EgrInfo info = new EgrInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Four byte values (bytes 7 to 10), paired as commanded and relative for A and B.
        /// </summary>
        private void dieselIntakeInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA1 = rxmsg.Data[7] * 100.0 / 256;
                double dataA2 = rxmsg.Data[8] * 100.0 / 256;
                double dataB1 = rxmsg.Data[9] * 100.0 / 256;
                double dataB2 = rxmsg.Data[10] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded Intake A", dataA1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Relative Intake A", dataA2),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Commanded Intake B", dataB1),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Relative Intake B", dataB2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                DieselIntakeInfo info = new DieselIntakeInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Four byte temperatures from bytes 7 to 10, normalised to the byte range for plotting.
        /// </summary>
        private void egrTempInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA = rxmsg.Data[7] * 100.0 / 256;
                double dataB = rxmsg.Data[8] * 100.0 / 256;
                double dataC = rxmsg.Data[9] * 100.0 / 256;
                double dataD = rxmsg.Data[10] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "EGR Temp A", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "EGR Temp B", dataB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "EGR Temp C", dataC),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "EGR Temp D", dataD)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                EgrTempInfo info = new EgrTempInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Same four-byte layout as dieselIntakeInfo: commanded and relative values for A and B.
        /// </summary>
        private void throttleActuatorInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA1 = rxmsg.Data[7] * 100.0 / 256;
                double dataA2 = rxmsg.Data[8] * 100.0 / 256;
                double dataB1 = rxmsg.Data[9] * 100.0 / 256;
                double dataB2 = rxmsg.Data[10] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Commanded Throttle A", dataA1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Relative Throttle A", dataA2),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Commanded Throttle B", dataB1),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Relative Throttle B", dataB2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                ThrottleActuatorInfo info = new ThrottleActuatorInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Mixed widths per bank: two 16-bit pressures then a one-byte temperature. Bank A uses
        /// bytes 7 to 11 and bank B bytes 12 to 16.
        /// </summary>
        private void fuelPressureInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA1 = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataA2 = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                // The fuel temperature byte is normalised like the others, so the plotted value is
                // a share of 256, not degrees.
                double dataA3 = rxmsg.Data[11] * 100.0 / 256;
                double dataB1 = (rxmsg.Data[12] << 8 | rxmsg.Data[13]) * 100.0 / 65536;
                double dataB2 = (rxmsg.Data[14] << 8 | rxmsg.Data[15]) * 100.0 / 65536;
                double dataB3 = rxmsg.Data[16] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[6]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Demanded Pressure A", dataA1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Actual Pressure A", dataA2),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Fuel Temp A (°C)", dataA3),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Demanded Pressure B", dataB1),
                    new PlotDataItem.PlotDataItemValue(Color.Orange, "Actual Pressure B", dataB2),
                    new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Fuel Temp B (°C)", dataB3)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                FuelPressureInfo info = new FuelPressureInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Four consecutive 16-bit words from bytes 7 to 14: requested and actual pressure for A,
        /// then for B.
        /// </summary>
        private void injectionPressureInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA1 = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataA2 = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                double dataB1 = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;
                double dataB2 = (rxmsg.Data[13] << 8 | rxmsg.Data[14]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Req. Press. A", dataA1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Fuel Press. A", dataA2),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. Press. B", dataB1),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Fuel Press. B", dataB2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                InjectionPressureInfo info = new InjectionPressureInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Two byte values at bytes 7 and 8.
        /// </summary>
        private void turboInletPressureInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double data1 = rxmsg.Data[7] * 100.0 / 256;
                double data2 = rxmsg.Data[8] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Inlet Press. A", data1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Inlet Press. B", data2)
                };

                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                TurboInletPressureInfo info = new TurboInletPressureInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Same four-word layout as injectionPressureInfo: requested and measured boost for A and
        /// B.
        /// </summary>
        private void boostPressureControlInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA1 = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataA2 = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                double dataB1 = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;
                double dataB2 = (rxmsg.Data[13] << 8 | rxmsg.Data[14]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Req. Press. A", dataA1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Boost Press. A", dataA2),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. Press. B", dataB1),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Boost Press. B", dataB2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                BoostPressureControlInfo info = new BoostPressureControlInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Four byte positions (bytes 7 to 10): requested and actual for A, then B.
        /// </summary>
        private void vgtControlInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA1 = rxmsg.Data[7] * 100.0 / 256;
                double dataA2 = rxmsg.Data[8] * 100.0 / 256;
                double dataB1 = rxmsg.Data[9] * 100.0 / 256;
                double dataB2 = rxmsg.Data[10] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Req. VGT A", dataA1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "VGT A", dataA2),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. VGT B", dataB1),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "VGT B", dataB2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                VgtControlInfo info = new VgtControlInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Same four-byte requested and actual layout as vgtControlInfo.
        /// </summary>
        private void wastegateControlInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA1 = rxmsg.Data[7] * 100.0 / 256;
                double dataA2 = rxmsg.Data[8] * 100.0 / 256;
                double dataB1 = rxmsg.Data[9] * 100.0 / 256;
                double dataB2 = rxmsg.Data[10] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Req. WG A", dataA1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "WG A", dataA2),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Req. WG B", dataB1),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "WG B", dataB2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                WastegateControlInfo info = new WastegateControlInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Two 16-bit pressures for banks 1 and 2 at bytes 7 to 10.
        /// </summary>
        private void exhaustPressureInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting() == true)
            {
                double data1 = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double data2 = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1", data1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2", data2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                ExhaustPressureInfo info = new ExhaustPressureInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Two 16-bit speeds at bytes 7 to 10, normalised to 0-100 over 65536.
        /// </summary>
        private void turboRpmInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting() == true)
            {
                double data1 = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double data2 = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Turbo A", data1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Turbo B", data2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                TurboRpmInfo info = new TurboRpmInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Mixed widths: the compressor temperatures are single bytes (7 and 8) and the turbine
        /// temperatures are words (9-10 and 11-12).
        /// </summary>
        private void turboTemperatureInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA = rxmsg.Data[7] * 100.0 / 256;
                double dataB = rxmsg.Data[8] * 100.0 / 256;
                // Word readings are normalised over 65536, so plotted values share one 0-100 axis
                // with the byte readings.
                double dataC = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                double dataD = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Compressor IN", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Compressor OUT", dataB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Turbine IN", dataC),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Turbine OUT", dataD)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                TurboTemperatureInfo info = new TurboTemperatureInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Four byte temperatures in bytes 7 to 10, two sensors for each bank.
        /// </summary>
        private void chargeAirCoolerTemperatureInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA = rxmsg.Data[7] * 100.0 / 256;
                double dataB = rxmsg.Data[8] * 100.0 / 256;
                double dataC = rxmsg.Data[9] * 100.0 / 256;
                double dataD = rxmsg.Data[10] * 100.0 / 256;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1, Sensor 1", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1, Sensor 2", dataB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2, Sensor 1", dataC),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2, Sensor 2", dataD)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                ChargeAirCoolerTemperatureInfo info = new ChargeAirCoolerTemperatureInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Four 16-bit sensor readings at bytes 7 to 14. The plot labels are always Sensor 1 to 4;
        /// only the text panel applies startSensor.
        /// </summary>
        private void egtInfo(PASSTHRU_MSG rxmsg, int startSensor) 
        {
            if (parent.isPlotting())
            {
                double dataA = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataB = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                double dataC = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;
                double dataD = (rxmsg.Data[13] << 8 | rxmsg.Data[14]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Sensor 1", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Sensor 2", dataB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Sensor 3", dataC),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Sensor 4", dataD)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                // startSensor (1 or 5) lets EgtInfo number the sensors of the second PID pair from
                // 5 to 8.
                EgtInfo info = new EgtInfo(title, startSensor);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Three 16-bit pressures: delta, inlet and outlet, at bytes 7 to 12.
        /// </summary>
        private void dpfPressureInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataB = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                double dataC = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[3]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Delta Pressure", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Inlet Pressure", dataB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Outlet Pressure",dataC)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                DpfPressureInfo info = new DpfPressureInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Four 16-bit temperatures, inlet and outlet for two banks, at bytes 7 to 14.
        /// </summary>
        private void dpfTemperatureInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataB = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                double dataC = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;
                double dataD = (rxmsg.Data[13] << 8 | rxmsg.Data[14]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Inlet", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1 Outlet", dataB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2 Inlet", dataC),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2 Outlet", dataD)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                DpfTemperatureInfo info = new DpfTemperatureInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only: the NTE status goes to its own panel and nothing is plotted.
        /// </summary>
        private void noxNteInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                NoxNteInfo info = new NoxNteInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only, like noxNteInfo.
        /// </summary>
        private void pmNteInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                PmNteInfo info = new PmNteInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only run-time record; nothing is plotted for it.
        /// </summary>
        private void runTimeInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                RunTimeInfo info = new RunTimeInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only. The base number is passed to setData, not to the constructor, so the panel
        /// numbers devices from the base chosen in currDataMgr.
        /// </summary>
        private void auxiliaryEmissionControlDeviceInfo(PASSTHRU_MSG rxmsg, int baseNum)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                AuxiliaryEmissionControlDeviceInfo info = new AuxiliaryEmissionControlDeviceInfo(title);
                info.setData(rxmsg, baseNum);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Four 16-bit concentrations, two sensors per bank, at bytes 7 to 14.
        /// </summary>
        private void noxSensorInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataB = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                double dataC = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;
                double dataD = (rxmsg.Data[13] << 8 | rxmsg.Data[14]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[4]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 1 Sensor 2", dataB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Bank 2 Sensor 1", dataC),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Bank 2 Sensor 2", dataD)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                NoxSensorInfo info = new NoxSensorInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Two 16-bit reagent values, average and requested, at bytes 7 to 10.
        /// </summary>
        private void noxControlInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double data1 = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double data2 = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Avg. Reagent Use", data1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Req. Avg. Reagent Use", data2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                NoxControlInfo info = new NoxControlInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Two 16-bit sensor values at bytes 7 to 10.
        /// </summary>
        private void pmSensorInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double data1 = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double data2 = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", data1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2 Sensor 1", data2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                PmSensorInfo info = new PmSensorInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Two 16-bit pressures at bytes 7 to 10.
        /// </summary>
        private void mapSensorInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataB = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "MAP A", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "MAP B", dataB)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                MapSensorInfo info = new MapSensorInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only inducement status panel.
        /// </summary>
        private void scrInducementInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                ScrInducementInfo info = new ScrInducementInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only aftertreatment status panel.
        /// </summary>
        private void dieselAftertreatmentInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                DieselAftertreatmentInfo info = new DieselAftertreatmentInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Eight 16-bit words at bytes 7 to 22: four concentrations followed by four ratios, all
        /// normalised onto one 0-100 axis.
        /// </summary>
        private void oxygenSensorWideRangeInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                double dataA = (rxmsg.Data[7] << 8 | rxmsg.Data[8]) * 100.0 / 65536;
                double dataB = (rxmsg.Data[9] << 8 | rxmsg.Data[10]) * 100.0 / 65536;
                double dataC = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;
                double dataD = (rxmsg.Data[13] << 8 | rxmsg.Data[14]) * 100.0 / 65536;
                double dataE = (rxmsg.Data[15] << 8 | rxmsg.Data[16]) * 100.0 / 65536;
                double dataF = (rxmsg.Data[17] << 8 | rxmsg.Data[18]) * 100.0 / 65536;
                double dataG = (rxmsg.Data[19] << 8 | rxmsg.Data[20]) * 100.0 / 65536;
                double dataH = (rxmsg.Data[21] << 8 | rxmsg.Data[22]) * 100.0 / 65536;

                // Eight series need eight colours; each item in the array becomes one plotted
                // line.
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[8]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Conc B1 S1", dataA),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Conc B1 S2", dataB),
                    new PlotDataItem.PlotDataItemValue(Color.Blue, "Conc B2 S1", dataC),
                    new PlotDataItem.PlotDataItemValue(Color.Magenta, "Conc B2 S2", dataD),
                    new PlotDataItem.PlotDataItemValue(Color.DarkCyan, "Lambda B1 S1", dataE),
                    new PlotDataItem.PlotDataItemValue(Color.Orange, "Lambda B1 S2", dataF),
                    new PlotDataItem.PlotDataItemValue(Color.BlueViolet, "Lambda B2 S1", dataG),
                    new PlotDataItem.PlotDataItemValue(Color.Brown, "Lambda B2 S2", dataH)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                OxygenSensorWideRangeInfo info = new OxygenSensorWideRangeInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// The plot reads words at bytes 8-9 and 11-12, skipping bytes 7 and 10 in this layout.
        /// </summary>
        private void pmSensorOutputInfo(PASSTHRU_MSG rxmsg)
        {
            if (parent.isPlotting())
            {
                // 0xffff plots as just under 100; 0x8000 plots as 50.
                double data1 = (rxmsg.Data[8] << 8 | rxmsg.Data[9]) * 100.0 / 65536;
                double data2 = (rxmsg.Data[11] << 8 | rxmsg.Data[12]) * 100.0 / 65536;

                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[2]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "Bank 1 Sensor 1", data1),
                    new PlotDataItem.PlotDataItemValue(Color.Green, "Bank 2 Sensor 1", data2)
                };
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                String title = getHeadTxt(rxmsg);
                PmSensorOutputInfo info = new PmSensorOutputInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only WWH vehicle information panel.
        /// </summary>
        private void wwhVehicleObdInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                WwhVehicleObdInfo info = new WwhVehicleObdInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only WWH ECU information panel.
        /// </summary>
        private void wwhEcuObdInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                WwhEcuObdInfo info = new WwhEcuObdInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only fuel system control status panel.
        /// </summary>
        private void fuelSystemControlStatusInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                FuelSystemControlStatusInfo info = new FuelSystemControlStatusInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only counters panel.
        /// </summary>
        private void wwhObdCountersInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                WwhObdCountersInfo info = new WwhObdCountersInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        /// <summary>
        /// Text-only NOx control inducement panel.
        /// </summary>
        private void noxControlInducementInfo(PASSTHRU_MSG rxmsg)
        {
            if (!parent.isPlotting())
            {
                String title = getHeadTxt(rxmsg);
                NoxControlInducementInfo info = new NoxControlInducementInfo(title);
                info.setData(rxmsg);
                targetPanel.add(info);
            }
        }

        private void hex4Format(PASSTHRU_MSG rxmsg)
        {
            int A = rxmsg.Data[6] << 8 | rxmsg.Data[7];
            formatData(rxmsg, DT_HEX4, A);
        }

        /// <summary>
        /// Shared sink for scalar decoders. In plot mode it turns the value into a 0-100 share of
        /// the PID's min/max range. In text mode it formats the value by dataType and appends one
        /// row to the shared SimpleData panel. value must be boxed as the exact type its dataType
        /// expects (double, int or Int64) or the unboxing cast throws.
        /// </summary>
        private void formatData(PASSTHRU_MSG rxmsg, int dataType, Object value)
        {
            if (parent.isPlotting())
            {
                // Stays 0 for DT_STRING, so a string value plots as the scaled position of zero.
                double dval = (double)0;
                switch (dataType)
                {
                    case DT_DECIMAL_FLOAT3:
                    case DT_DECIMAL_FLOAT2:
                    case DT_DECIMAL_FLOAT1:
                        // Float types are unboxed as double. An int boxed under a float code would
                        // not convert here.
                        dval = (double)value;
                        break;
                    case DT_STRING:
                        break;
                    case DT_DECIMAL_INT:
                    case DT_HEX2:
                    case DT_HEX4:
                    case DT_HEX8:
                    case DT_HEX4_GROUP:
                    case DT_HEX8_GROUP:
                        dval = (int)value;
                        break;
                    case DT_HEX16:
                    case DT_HEX16_GROUP:
                    case DT_HEX16_2GROUP:
                    case DT_HEX16_4GROUP:
                        dval = (Int64)value;
                        break;
                }

                // The PID table is zero-based while PIDs start at 1, so PID 0x0c uses pids[11].
                // The PID must be at least 1 and within the table or the index fails.
                int pidIdx = rxmsg.Data[5] - 1;
                Pid pid = PidGroup.pids[pidIdx];

                // Linear scaling into the entry's range. With minValue -40 and maxValue 215, a
                // reading of 10 gives (10+40)/255*100 ≈ 19.6. Equal min and max divide by zero and
                // give infinity or NaN.
                double dRange = pid.maxValue - pid.minValue;
                dval -= pid.minValue;
                dval = dval / dRange * 100;

                // Writes each scaled sample to the owner's log text, one line per message.
                parent.parent.appendText("scaled data=" + dval + "\r\n");
                PlotDataItem.PlotDataItemValue[] data = new PlotDataItem.PlotDataItemValue[1]
                {
                    new PlotDataItem.PlotDataItemValue(Color.Red, "", dval)
                };
                // Each scalar sample is plotted as one red series with an empty label.
                PlotDataItem pdi = new PlotDataItem(150, getHeadTxt(rxmsg), rxmsg.Data[5], data);
                parent.plotData(pdi);
            }
            else
            {
                // Creates and attaches the shared panel on first use, so sd is not null for the
                // switch below.
                checkCreateSimpleData();
                // The PID is shown as four hex digits followed by a space inside the brackets,
                // giving "[000c ] " followed by the PID label.
                String label = "[" + String.Format("{0:x4} ", rxmsg.Data[5]) + "] " + getHeadTxt(rxmsg);

                // Each case adds a trailing space after the formatted value. A dataType with no
                // case adds no row.
                switch (dataType)
                {
                    case DT_DECIMAL_FLOAT3:
                        sd.add(label, String.Format("{0:0.000} ", (double)value));
                        break;
                    case DT_DECIMAL_FLOAT2:
                        sd.add(label, String.Format("{0:0.00} ", (double)value));
                        break;
                    case DT_DECIMAL_FLOAT1:
                        sd.add(label, String.Format("{0:0.0} ", (double)value));
                        break;
                    case DT_STRING:
                        sd.add(label, (String)value);
                        break;
                    case DT_DECIMAL_INT:
                        sd.add(label, String.Format("{0:d} ", (int)value));
                        break;
                    case DT_HEX2:
                        sd.add(label, String.Format("{0:x2} ", (int)value));
                        break;
                    case DT_HEX4:
                        sd.add(label, String.Format("{0:x4} ", (int)value));
                        break;
                    case DT_HEX8:
                        sd.add(label, String.Format("{0:x8} ", (int)value));
                        break;
                    case DT_HEX16:
                        sd.add(label, String.Format("{0:x16} ", (Int64)value));
                        break;
                    case DT_HEX4_GROUP:
                        // Splits the low 16 bits into two bytes, high byte first. 0x1234 shows as
                        // "12 34 ".
                        sd.add(label, String.Format("{0:x2} {1:x2} ",
                            (int)value >> 8 & 255, (int)value & 255));
                        break;
                    // Four bytes, most significant first. 0x0a0b0c0d shows as "0a 0b 0c 0d ".
                    case DT_HEX8_GROUP:
                        sd.add(label, String.Format("{0:x2} {1:x2} {2:x2} {3:x2} ",
                            (int)value >> 24 & 255, (int)value >> 16 & 255, (int)value >> 8 & 255, (int)value & 255));
                        break;
                    // Eight bytes separated by spaces, most significant first. The & 255 after
                    // each shift keeps only one byte, so sign-extended bits of a negative value do
                    // not leak in.
                    case DT_HEX16_GROUP:
                        sd.add(label, String.Format("{0:x2} {1:x2} {2:x2} {3:x2} {4:x2} {5:x2} {6:x2} {7:x2} ",
                            (Int64)value >> 56 & 255, (Int64)value >> 48 & 255, (Int64)value >> 40 & 255, (Int64)value >> 32 & 255,
                            (Int64)value >> 24 & 255, (Int64)value >> 16 & 255, (Int64)value >> 8 & 255, (Int64)value & 255));
                        break;
                    // The same eight bytes printed as two runs of four with one space between
                    // them.
                    case DT_HEX16_2GROUP:
                        sd.add(label, String.Format("{0:x2}{1:x2}{2:x2}{3:x2} {4:x2}{5:x2}{6:x2}{7:x2} ",
                            (Int64)value >> 56 & 255, (Int64)value >> 48 & 255, (Int64)value >> 40 & 255, (Int64)value >> 32 & 255,
                            (Int64)value >> 24 & 255, (Int64)value >> 16 & 255, (Int64)value >> 8 & 255, (Int64)value & 255));
                        break;
                    // The same eight bytes printed as four pairs, for example "0102 0304 0506 0708
                    // ".
                    case DT_HEX16_4GROUP:
                        sd.add(label, String.Format("{0:x2}{1:x2} {2:x2}{3:x2} {4:x2}{5:x2} {6:x2}{7:x2} ",
                            (Int64)value >> 56 & 255, (Int64)value >> 48 & 255, (Int64)value >> 40 & 255, (Int64)value >> 32 & 255,
                            (Int64)value >> 24 & 255, (Int64)value >> 16 & 255, (Int64)value >> 8 & 255, (Int64)value & 255));
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the single "Simple Data" panel once and adds it to targetPanel right away, so
        /// the panel appears before its first row is added.
        /// </summary>
        private void checkCreateSimpleData()
        {
            if (sd == null)
            {
                sd = new SimpleData("Simple Data");
                targetPanel.add(sd);
            }
        }

        /// <summary>
        /// Looks up the display label for the message's PID. PIDs 1 to pids.Length map to
        /// pids[pid-1].label; anything else, including 0, becomes " * UNKNOWN: 0x" plus four hex
        /// digits.
        /// </summary>
        private String getHeadTxt(PASSTHRU_MSG rxmsg)
        {
            int pid = rxmsg.Data[5] & 0xff;
            String title = " * UNKNOWN: 0x" + String.Format("{0:x4}", pid);
            // The bounds check uses pid-1 indexing, so the last valid PID equals the table length.
            if (pid > 0 && pid <= PidGroup.pids.Length)
            {
                Pid dp = PidGroup.pids[pid-1];
                title = dp.label;
            }
            return title;
        }

        /// <summary>
        /// Handles a support bitmap for one group of 32 PIDs. It enables the matching checkboxes
        /// and, if the bitmap's last bit says the next group exists, sends a request for that
        /// group. Otherwise it enables viewing, which ends the chain.
        /// </summary>
        private void pidParser(PASSTHRU_MSG rxmsg)
        {
            parent.parent.appendText("== PID RESULT ==\r\n");
            int val = 0;
            // Packs bytes 6 to 9 big-endian into one 32-bit value. Bytes 0xbe 0x1f 0xa8 0x13 give
            // 0xbe1fa813.
            for (int i = 0; i < 4; i++)
            {
                val = (val << 8 | rxmsg.Data[i + 6] & 0xff);
            }
            parent.parent.appendText("bitmap = " + String.Format("{0:x8} ", val) + "\r\n");
            int gidx = 0;
            byte newPid = 0;
            // gidx is the group index used by vehicleDataPanel (0x00 is 0, 0x20 is 1, and so on).
            // Bit 0 of each bitmap flags whether the next group exists.
            switch (rxmsg.Data[5])
            {
                case 0x00:
                    gidx = 0;
                    // In 0xbe1fa813 the low byte is 0x13, bit 0 is set, so group 0x20 is requested
                    // next.
                    if ((val & 1) != 0)
                    {
                        newPid = 0x20;
                    }
                    break;
                case 0x20:
                    gidx = 1;
                    if ((val & 1) != 0)
                    {
                        newPid = 0x40;
                    }
                    break;
                case 0x40:
                    gidx = 2;
                    if ((val & 1) != 0)
                    {
                        newPid = 0x60;
                    }
                    break;
                case 0x60:
                    gidx = 3;
                    if ((val & 1) != 0)
                    {
                        newPid = (byte)0x80;
                    }
                    break;
                case 0x80:
                    gidx = 4;
                    if ((val & 1) != 0)
                    {
                        newPid = (byte)0xa0;
                    }
                    break;
                case 0xa0:
                    gidx = 5;
                    if ((val & 1) != 0)
                    {
                        newPid = (byte)0xc0;
                    }
                    break;
                // The last group has no follow-up request, so the chain always ends here if it
                // gets this far.
                case 0xc0:
                    gidx = 6;
                    break;
            }

            // The most significant bit is the group's first PID, so checkbox 0 reads bit 31 and
            // checkbox 31 reads bit 0. With 0xbe1fa813 checkbox 0 is enabled and checkbox 1 is
            // not.
            for (int i = 0; i < 32; i++)
            {
                vehicleDataPanel.setCbEnabled(gidx, i, (((val >> (31 - i)) & 1) == 1));
            }
            // newPid stays 0 when the next-group bit is clear. 0 is never a next-group value, so 0
            // here means "stop".
            if (newPid != 0)
            {
                // Two-byte request: the service byte 0x01 followed by the next bitmap PID. Its
                // response comes back through currDataMgr into this method again.
                byte[] data = { 0x01, newPid };
                TxMsg msg = new TxMsg(data);
                parent.sendMsg(msg);
            }
            else
            {
                // Viewing is enabled only after the last bitmap in the chain, so the checkbox
                // states are complete before the user can request data.
                vehicleDataPanel.setViewDataEnabled(true);
            }
        }

        /// <summary>
        /// Returns the 1-based position of the lowest set bit, or 0 when no bit is set. 0x04 gives
        /// 3 and 0x01 gives 1. The scan stops at the first match, so higher bits are ignored: 0x06
        /// gives 2.
        /// </summary>
        public static int getFirstBitSet(uint data)
        {
            int ret = 0;
            for(int i=0; i<32; i++)
            {
                // 1 << i is an int shift widened to long. At i = 31 it is negative and
                // sign-extends, but bit 31 is still the only bit it shares with a uint operand.
                long tst = 1 << i;
                if((tst & data) != 0)
                {
                    ret = i + 1;
                    break;
                }
            }
            return ret;
        }
    }
}
