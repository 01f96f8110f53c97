/*
 * Decodes SSM replies that ModeParser passes on. Its handleSsm dispatches init replies to the SSM
 * panel and memory-read replies into the form's simple-data list or its plot. Read replies are
 * matched by byte position against the form's ssmAddressList under the form's ssmLockObject, and
 * checkCreateSimpleData first makes sure a SimpleData block exists in the result panel.
 * getSensorValue turns one data byte into display text and a number, either from a bit field or
 * from an offset and scale factor. The form's plotting state decides whether that number is
 * clamped and scaled for the plot or shown as text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CanApp.Data;
using CanApp.DataMgmt;
using CanApp.DataMgmt.XmlClass;

namespace CanApp.Obd2.Protocol {
    public class SsmParser {
        /// <summary>
        /// Static label tables, each entry starting with the code text and followed by a
        /// description. This class does not read them itself.
        /// </summary>
        public static String[] modes = { "0xA0 Read Memory",
                                        "0xA8 Read Single Address",
                                        "0xAA Request Init Data (CAN)",

                                        "0xB0 Write Memory",
                                        "0xB8 Write Single Address",

                                        "0xBF ECU Init",
                                        "0x9F Alternate ECU Init"};

        public static String[] engineSsmIds = { "0x01 \t2.5L SOHC",
                                                "0x02 \t2.5L SOHC",
                                                "0x03 \t2.2L SOHC",

                                                "0x04 \t2.2L SOHC",
                                                "0x05 \t1.5L SOHC",

                                                "0x06 \t1.6L SOHC",
                                                "0x07 \t1.8L SOHC",
                                                "0x08 \t2.0L SOHC",

                                                "0x09 \t2.0L DOHC",
                                                "0x0A \t2.5L DOHC",
                                                "0x0B \t2.0L DOHC Turbo",

                                                "0x0C \t2.0L DOHC Turbo",
                                                "0x0D \t2.0L DOHC Turbo",
                                                "0x0E \t3.0L DOHC",

                                                "0x0F \t2.0L DOHC Turbo",
                                                "0x10 \t2.5L DOHC",
                                                "0x11 \t2.5L DOHC Turbo",

                                                "0x12 \t3.0L DOHC",
                                                "0x13 \t1.5L DOHC",
                                                "0x14 \t2.0L DOHC Turbo Diesel",

                                                "0x15 \t3.6L DOHC"};

        public static String[] gearboxSsmIds = { "0x01 \tE-4AT",
                                                 "0x02 \tE-4AT",
                                                 "0x03 \tE-4AT",

                                                 "0x04 \tE-4AT",
                                                 "0x05 \tE-4AT",

                                                 "0x06 \tE-4AT",
                                                 "0x07 \tE-4AT",
                                                 "0x08 \tE-4AT",

                                                 "0x09 \tE-4AT",
                                                 "0x10 \tE-4AT",
                                                 "0x11 \tE-4AT",

                                                 "0x12 \tE-4AT",
                                                 "0x13 \tE-4AT",
                                                 "0x20 \tE-4AT",

                                                 "0x21 \tE-4AT",
                                                 "0x22 \tE-5AT",
                                                 "0x23 \tE-4AT",

                                                 "0x24 \tE-4AT",
                                                 "0x25 \tE-4AT",
                                                 "0x30 \tCenter Differential",

                                                 "0x40 \tLineartronic (CVT)"};

        private Obd2Form obd2Form;
        private ModeParser modeParser;
        /// <summary>
        /// Loaded separately from ModeParser's copy of the same file.
        /// </summary>
        private PidGroupFileAccess pidGroupFileAccess;

        public SsmParser(Obd2Form obd2Form, ModeParser modeParser) {
            this.obd2Form = obd2Form;
            this.modeParser = modeParser;

            this.pidGroupFileAccess = new PidGroupFileAccess(this.obd2Form.parent, "pidgroups.xml");
            this.pidGroupFileAccess.load();
        }

        /// <summary>
        /// 0xEA is 0xAA ORed with 0x40 and 0xE8 is 0xA8 ORed with 0x40, the reply forms of two
        /// entries in modes. Any other first byte is ignored.
        /// </summary>
        public void handleSsm(byte[] payload) {
            switch (payload[0]) {
                case 0xea:
                this.handleSsmInit(payload);
                break;
                case 0xe8:
                this.handleSsmRead(payload);
                break;
            }
        }

        /// <summary>
        /// Recreates the SimpleData block when the form has none or when it has been removed from
        /// resultPanel, so later add calls always have a block that is on screen.
        /// </summary>
        private void checkCreateSimpleData() {
            if (this.obd2Form.simpleData == null || !this.obd2Form.resultPanel.Contains(this.obd2Form.simpleData)) {
                this.obd2Form.simpleData = new SimpleData("Simple Data");
                this.obd2Form.resultPanel.add(this.obd2Form.simpleData);
            }
        }

        /// <summary>
        /// Data byte i is looked up under key i in ssmAddressList, so the list's keys must be the
        /// positions of the requested addresses in the reply order, not the addresses themselves.
        /// </summary>
        private void handleSsmRead(byte[] payload) {
            byte[] data = ModeParser.extractData(payload, 1);
            string datastr = "";

            // The address list and simpleData are read and changed only while holding
            // ssmLockObject, which serialises this work against any other code that locks the same
            // object.
            lock (this.obd2Form.ssmLockObject) {
                checkCreateSimpleData();
                SortedDictionary<uint, pidgroup.pidlist> ssmAddressList = this.obd2Form.ssmAddressList;
                // An empty or missing list only logs a note. Every byte is then shown raw in the
                // else branch below.
                if ((ssmAddressList == null) || (ssmAddressList.Count == 0)) {
                    this.obd2Form.parent.appendText("Hmmm... Seems like we got SSM data without asking for it.\r\n");
                }
                for (uint index = 0; index < data.Length; index++) {
                    datastr += string.Format("{0:x2} ", data[index]);
                    uint ssmAddress = UInt32.MaxValue;
                    pidgroup.pidlist ssmItem = null;
                    // A key is used only when it is below the list count and present, so with keys
                    // 0..n-1 each of the first n bytes finds its item.
                    if (ssmAddressList != null && index < ssmAddressList.Count && ssmAddressList.Keys.Contains(index)) {
                        ssmItem = ssmAddressList[index];
                        ssmAddress = Utils.hexParse(ssmItem.pid);
                    }
                    if (ssmItem != null) {
                        List<PlotDataItem.PlotDataItemValue> plotValues = new List<PlotDataItem.PlotDataItemValue>();
                        PlotDataItem.PlotDataParameters plotParameters = null;
                        List<pidgroup.pidlist.sensordata> sensors = ssmItem.sensors;
                        // Only sensors with a non-blank plotColor that does not start with a space
                        // are processed, in both plotting and text mode. The rest are skipped.
                        if (sensors != null && sensors.Count > 0) {
                            foreach (pidgroup.pidlist.sensordata sensor in sensors) {
                                if (sensor.plotColor != null && sensor.plotColor.Trim().Length > 0 && !sensor.plotColor.StartsWith(" ")) {
                                    string sensorName = "";
                                    if (sensor.name != null && sensor.name.Trim().Length > 0) {
                                        sensorName = sensor.name.Trim();
                                    }
                                    if (sensor.unit != null && sensor.unit.Trim().Length > 0) {
                                        sensorName += " (" + sensor.unit.Trim() + ")";
                                    }
                                    double sensorNumeric = 0;
                                    string resultvalue = getSensorValue(data[index], sensor, out sensorNumeric);
                                    if (this.obd2Form.isPlotting()) {
                                        // Clamps the value to the presentation range before
                                        // scaling. For example, with min 0 and max 100, a value of
                                        // 120 plots as 100.
                                        sensorNumeric = sensorNumeric < sensor.presentation_min ? sensor.presentation_min : sensorNumeric;
                                        sensorNumeric = sensorNumeric > sensor.presentation_max ? sensor.presentation_max : sensorNumeric;
                                        double delta = sensor.presentation_max - sensor.presentation_min;
                                        double plotValue = PidParser.scaleData(sensor, sensorNumeric, delta);
                                        Color plotColor = System.Drawing.Color.FromName(sensor.plotColor.Trim());
                                        // The zone and baseline parameters come from the first
                                        // plotted sensor of this item and are reused for the
                                        // others.
                                        if (plotParameters == null) {
                                            plotParameters = new PlotDataItem.PlotDataParameters(
                                                PidParser.scaleData(sensor, 0, delta),
                                                PidParser.scaleData(sensor, sensor.red_zone_min, delta),
                                                PidParser.scaleData(sensor, sensor.red_zone_max, delta),
                                                PidParser.scaleData(sensor, sensor.yellow_zone_min, delta),
                                                PidParser.scaleData(sensor, sensor.yellow_zone_max, delta),
                                                PidParser.scaleData(sensor, sensor.blue_zone_min, delta),
                                                PidParser.scaleData(sensor, sensor.blue_zone_max, delta));
                                        }
                                        this.obd2Form.parent.appendText("plotColor=" + plotColor + ", plotValue=" + plotValue + "\r\n");
                                        plotValues.Add(new PlotDataItem.PlotDataItemValue(plotColor, sensorName, plotValue));
                                    } else {
                                        // In text mode each sensor gets its own row, labelled with
                                        // the item name and then the sensor name after a colon.
                                        // The value text comes from PidParser.getValueStr rather
                                        // than from getSensorValue's string.
                                        string valueName = ssmItem.name;
                                        if (sensor.name != null && sensor.name.Trim().Length > 0) {
                                            valueName += ": " + sensor.name.Trim();
                                        }
                                        string value = PidParser.getValueStr(sensor, sensorNumeric);
                                        this.obd2Form.simpleData.add(valueName, sensor.unit, value);
                                    }
                                }
                            }
                        }
                        // Emits one plot entry per address holding all of its sensor traces, using
                        // a height of 150 when the item gives 0.
                        if (this.obd2Form.isPlotting() && plotValues.Count > 0) {
                            uint plotHeight = ssmItem.plotHeight;
                            if (plotHeight == 0) {
                                plotHeight = 150;
                            }

                            PlotDataItem.PlotDataItemValue[] plotValuesArr = plotValues.ToArray();
                            // The address is parsed from the item's pid text, the same text used
                            // for the SSM address elsewhere.
                            int addr = (int) Utils.hexParse(ssmItem.pid);
                            PlotDataItem plotDataItem = new PlotDataItem(plotHeight, ssmItem.name, addr, plotValuesArr, plotParameters);
                            this.obd2Form.plotData(plotDataItem);
                        }

                    } else {
                        string valueName = "SSM Address: " + string.Format("0x{0:x8}", ssmAddress);
                        this.obd2Form.simpleData.add(valueName, "", string.Format("0x{0:x2}", data[index]));
                    }
                }
                // Logs all data bytes as two-digit hex separated by spaces, once per reply, after
                // every byte has been processed.
                this.obd2Form.parent.appendText("Read data: " + datastr + "\r\n");
            }


        }

        /// <summary>
        /// Returns display text and, through sensorNumeric, a number for plotting. Bit fields are
        /// used when both startbit and endbit are given; otherwise the offset and scale are
        /// applied.
        /// </summary>
        public static string getSensorValue(byte data, pidgroup.pidlist.sensordata sensor, out double sensorNumeric) {
            string value = "";
            if (sensor.startbit != null && sensor.endbit != null && sensor.startbit.Trim().Length > 0 && sensor.endbit.Trim().Length > 0) {
                // Special handling for Bit numbers...
                int startbit = Convert.ToInt32(sensor.startbit.Trim());
                // Both bounds are parsed as decimal integers, and text that is not a number makes
                // Convert throw.
                int endbit = Convert.ToInt32(sensor.endbit.Trim());
                sensorNumeric = 0;
                // A single bit is lifted into its own band so that several bit traces do not
                // overlap. For startbit 3, a set bit gives 0.8+0.05+0.06=0.91 and a clear bit
                // gives 0.11.
                if (startbit == endbit) {
                    bool _value = ((data >> startbit) & 1) != 0;
                    value = _value + "";
                    sensorNumeric = _value ? 1 : 0;
                    sensorNumeric = sensorNumeric * 0.8 + 0.05 + (startbit / 50.0);
                } else {
                    // Extracts bits startbit..endbit. For example, bits 2..4 of 0xB4 give mask 7,
                    // and (0xB4>>2)&7=5, shown as "[0x05] 5".
                    int bits = endbit - startbit + 1;
                    if (bits > 0) {
                        uint mask = (uint)Math.Pow(2, bits) - 1;
                        uint uvalue = (uint)((data >> startbit) & mask);
                        value = string.Format("[0x{0:x2}] {1:d}", uvalue, uvalue);
                        sensorNumeric = uvalue;
                    } else {
                        value = "Invalid sensor declaration of 'startbit' and 'endbit'";
                        sensorNumeric = 0L;
                    }
                }
            } else {
                // The offset is added before the factor is applied. For example, byte 100 with
                // offset -40 and factor 0.5 gives 30.
                double numvalue = (double)data;
                numvalue += sensor.scaleoffset;
                numvalue *= sensor.scalefactor;
                String datafmt = sensor.sensorPresentation_format;
                if (datafmt == null || datafmt.Trim().Length == 0) {
                    datafmt = "0.000";
                }
                // A malformed format string falls back to three decimals, with a trailing ¹ to
                // flag it.
                try {
                    value = numvalue.ToString(datafmt);
                } catch {
                    value = numvalue.ToString("0.000") + " ¹";
                }
                sensorNumeric = numvalue;
            }
            return value;
        }

        /// <summary>
        /// Needs at least 9 bytes, the first byte plus 8 id and name bytes. Shorter replies are
        /// logged and dropped.
        /// </summary>
        private void handleSsmInit(byte[] payload) {
            if (payload.Length < 9) {
                // seems like we got a 'response pending or something...', skip it
                this.obd2Form.parent.appendText("Crippled SSM init response?");
                return;
            }
            byte[] data = ModeParser.extractData(payload, 1);
            // Packs the first three data bytes big-endian. For example, 12 34 56 gives 0x123456.
            UInt32 ecuId = (UInt32)((data[0] << 16) | (data[1] << 8) | data[2]);
            // Formats data bytes 3..7 as hex, grouped one, two and two.
            String ecuName = String.Format("0x{0:x2} {1:x2}{2:x2} {3:x2}{4:x2}", data[3], data[4], data[5], data[6], data[7]);
            // Flags are every byte from payload index 9 onward, so a reply of exactly 9 bytes
            // passes an empty array.
            byte[] flags = ModeParser.extractData(payload, 9);
            this.obd2Form.ssmPanel.handleSsmInitResponse(ecuId, ecuName, flags);
        }
    }
}
