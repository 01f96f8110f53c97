using CanApp.Api;
using CanApp.DataMgmt;
using CanApp.DataMgmt.XmlClass;
using CanApp.Obd2;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CanApp
{
    public partial class CanMain : Form
    {
        // The common application data folder for all users, where every data file is kept.
        public static string DATA_FILE_DIR = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CanApp") + Path.DirectorySeparatorChar;

        public ObdCodeFileAccess compositeObd;
        public bool is29bit { get; private set; }

        private IPassThru[] devices;
        private PassThruGlue ptg = null;
        private int connectedProtocol = -1;
        private PreferencesFileAccess preferencesFileAccess;
        private VehicleFileAccess vehicleFileAccess;
        private CommspeedFileAccess commspeedFileAccess;
        private TextWriter logWriter = null;
        private long logStartTicks = 0;

        private delegate void appendTextFunc(string text, int level);

        public CanMain()
        {
            InitializeComponent();

            devices = PassThruGlue.getInterfaces(this);
            foreach (IPassThru device in devices)
            {
                deviceCB.Items.Add(device.getName());
            }
            if (devices.Length > 0)
            {
                deviceCB.SelectedIndex = 0;
            }
            else
            {
                appendText("No J2534 device found.\r\n", 4);
            }

            foreach (Protocols protocol in Protocols.protocols)
            {
                protocolCB.Items.Add(protocol.id + " " + protocol.name);
            }
            // The default protocol is the sixth entry of Protocols.protocols, so that list must
            // hold at least six entries.
            protocolCB.SelectedIndex = 5;

            commspeedFileAccess = new CommspeedFileAccess(this, "commspeeds.xml");
            loadCommspeeds();

            // Preferences must be loaded before loadVehicles, which reads the last vehicle from
            // them. Setting the vehicle selection there also fires vehicleCB_SelectedIndexChanged,
            // which saves preferences.
            preferencesFileAccess = new PreferencesFileAccess(this, "preferences.xml");
            preferencesFileAccess.load();
            vehicleFileAccess = new VehicleFileAccess(this, "vehicles.xml");
            loadVehicles();

            compositeObd = new ObdCodeFileAccess(this, true);
            compositeObd.loadObdCodes("obdcodes.txt", false);
            appendText(compositeObd.obdcodes.Count + " OBD codes loaded.\r\n");
        }

        #region Log

        public void appendText(string text)
        {
            appendText(text, 2);
        }

        // level: 1 trace, 3 found, 4 warning, 5 exception; may be called from any thread.
        public void appendText(string text, int level)
        {
            // BeginInvoke needs a window handle, so calls made before the handle exists (as in the
            // constructor) write to logTB directly.
            if (IsHandleCreated && InvokeRequired)
            {
                // The call returns without waiting, and the text is appended later on the UI
                // thread.
                BeginInvoke(new appendTextFunc(appendText), text, level);
                return;
            }
            // Trace messages are dropped unless tracing is switched on.
            if (level == 1 && !traceCB.Checked)
            {
                return;
            }
            logTB.AppendText(level >= 4 ? "*** " + text : text);
        }

        #endregion

        #region Helpers used by the other windows

        // An empty message of a protocol; for CAN the 4 id bytes, else 1 byte.
        public static PASSTHRU_MSG getMaskedMsg(int protocolId)
        {
            PASSTHRU_MSG msg = new PASSTHRU_MSG();
            msg.ProtocolID = protocolId;
            msg.DataSize = (protocolId == 5 || protocolId == 6) ? 4 : 1;
            return msg;
        }

        /// <summary>
        /// ORs together the values of the checked items. Indices beyond the flags array are
        /// skipped. For example, checked values 0x100 and 0x800 give 0x900.
        /// </summary>
        public static uint getSelectedFlags(CanFlags[] flags, CheckedListBox lb)
        {
            uint value = 0;
            foreach (int index in lb.CheckedIndices)
            {
                if (index < flags.Length)
                {
                    value |= flags[index].value;
                }
            }
            return value;
        }

        // ISO 9141 / ISO 14230 checksum: the sum of the bytes, low 8 bits.
        public static unsafe int getChecksum(byte* data, int start, int count)
        {
            int sum = 0;
            for (int i = start; i < start + count; i++)
            {
                sum += data[i];
            }
            return sum & 0xFF;
        }

        public bool errTest(int ret)
        {
            string err;
            return errTest(ret, out err);
        }

        /// <summary>
        /// Zero means success and returns true. Codes inside J2534_Error.errors get their name and
        /// text, and any other code gets "Error n". The glue's last error is appended when a
        /// connection is open.
        /// </summary>
        public bool errTest(int ret, out string err)
        {
            err = "";
            if (ret == 0)
            {
                return true;
            }
            if (ret > 0 && ret < J2534_Error.errors.Length)
            {
                err = J2534_Error.errors[ret].name + ": " + J2534_Error.errors[ret].text;
            }
            else
            {
                err = "Error " + ret;
            }
            if (ptg != null && !string.IsNullOrEmpty(ptg.lastError))
            {
                err += " (" + ptg.lastError + ")";
            }
            return false;
        }

        public int getProtocol()
        {
            return connectedProtocol;
        }

        public TextWriter getLogWriter()
        {
            return logWriter;
        }

        /// <summary>
        /// Seconds since the log started, padded to 11 characters. For example, 15,000,000 ticks
        /// (1.5 s at 10,000,000 ticks per second) gives "   1.500000".
        /// </summary>
        public string getSecondsStr(long ticks)
        {
            return string.Format("{0,11:0.000000}", (ticks - logStartTicks) / (double)TimeSpan.TicksPerSecond);
        }

        public void childClosed()
        {
            // The log writer is closed before the connection so no frame is written after the
            // close.
            if (logWriter != null)
            {
                logWriter.Close();
                logWriter = null;
            }
            disconnect();
        }

        #endregion

        #region Device, protocol, speeds and vehicles

        private void deviceCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            IPassThru device = devices[deviceCB.SelectedIndex];
            fillFlags(connFlagsCLB, device.getConnFlags());
            fillFlags(txMsgFlagsLB, device.getMessageFlags());
        }

        private static void fillFlags(CheckedListBox lb, CanFlags[] flags)
        {
            lb.Items.Clear();
            foreach (CanFlags flag in flags)
            {
                lb.Items.Add(flag.name, flag.defaultChecked);
            }
        }

        /// <summary>
        /// If several speeds are marked default, the last one wins. If none is, nothing is selected
        /// and connect falls back to 500000.
        /// </summary>
        private void loadCommspeeds()
        {
            commspeedFileAccess.load();
            commSpeedCB.Items.Clear();
            foreach (commspeed speed in commspeedFileAccess.commspeeds)
            {
                int index = commSpeedCB.Items.Add(speed.name + " (" + speed.bps + ")");
                if (speed.defaultval)
                {
                    commSpeedCB.SelectedIndex = index;
                }
            }
        }

        private void loadVehicles()
        {
            vehicleFileAccess.load();
            vehicleCB.Items.Clear();
            // Without a stored vehicle, the first one is selected. If the stored name is no longer
            // in the list, nothing is selected.
            string last = preferencesFileAccess.preferences.ContainsKey(PreferencesFileAccess.VEHICLE) ? preferencesFileAccess.preferences[PreferencesFileAccess.VEHICLE].value : null;
            foreach (vehicle v in vehicleFileAccess.vehicles)
            {
                int index = vehicleCB.Items.Add(v.name);
                if (v.name == last || (last == null && index == 0))
                {
                    vehicleCB.SelectedIndex = index;
                }
            }
        }

        private vehicle getVehicle()
        {
            // The list items were added in the same order as vehicles, so the index maps directly.
            return vehicleCB.SelectedIndex >= 0 ? vehicleFileAccess.vehicles[vehicleCB.SelectedIndex] : null;
        }

        private void vehicleCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            vehicle v = getVehicle();
            ecuCLB.Items.Clear();
            foreach (vehicle.ecuData ecu in v.ecus)
            {
                ecuCLB.Items.Add(ecu.id + " " + ecu.name, true);
            }
            ecuCLB.Invalidate();   // Mono paints each added item before its check is set
            showPidgroups(v);

            preference p = new preference();
            p.name = PreferencesFileAccess.VEHICLE;
            p.value = v.name;
            // The preferences file is written only when the stored vehicle name changes.
            if (!preferencesFileAccess.preferences.ContainsKey(p.name) || preferencesFileAccess.preferences[p.name].value != p.value)
            {
                preferencesFileAccess.preferences[p.name] = p;
                preferencesFileAccess.save();
            }
        }

        private void showPidgroups(vehicle v)
        {
            pidgroupLB.Items.Clear();
            foreach (vehicle.pidgroup pg in v.pidgroups)
            {
                pidgroupLB.Items.Add(pg.id + ":" + pg.name + " (" + pg.mode + ")");
            }
        }

        #endregion

        #region Connect

        // Opens the selected device and connects it on a protocol; null, and all logged, when that fails.
        private unsafe PassThruGlue connect(Protocols protocol)
        {
            if (ptg != null)
            {
                appendText("Already connected, close the open window first.\r\n", 4);
                return null;
            }
            if (deviceCB.SelectedIndex < 0)
            {
                appendText("No J2534 device to connect to.\r\n", 4);
                return null;
            }
            uint testerAddr;
            try
            {
                testerAddr = Utils.hexParse(testerAddrCB.Text);
            }
            catch
            {
                appendText("Invalid tester address '" + testerAddrCB.Text + "', it must be hex like 0xF1.\r\n", 4);
                return null;
            }
            string err;
            PassThruGlue glue = new PassThruGlue(devices[deviceCB.SelectedIndex], this);
            // ptg is set before Open so that errTest can append the glue's last error to the
            // messages.
            ptg = glue;
            if (!errTest(glue.Gl_PassThruOpen(), out err))
            {
                appendText("Open failed: " + err + "\r\n", 4);
                ptg = null;
                return null;
            }
            string apiVersion, dllVersion, firmwareVersion;
            if (errTest(glue.Gl_PassThruReadVersion(out apiVersion, out dllVersion, out firmwareVersion)))
            {
                appendText("Firmware: " + firmwareVersion + ", DLL: " + dllVersion + ", API: " + apiVersion + "\r\n", 3);
            }
            uint flags = getSelectedFlags(glue.getConnFlags(), connFlagsCLB);
            if (checksumCB.Checked)
                flags |= PassThruGlue.connflags.ISO9141_NO_CHECKSUM;   // the application adds and checks the K-line checksums
            // When no speed is selected, 500000 is used.
            uint speed = commSpeedCB.SelectedIndex >= 0 ? commspeedFileAccess.commspeeds[commSpeedCB.SelectedIndex].bps : 500000;
            if (!errTest(glue.Gl_PassThruConnect(protocol.id, flags, speed), out err))
            {
                appendText("Connect on " + protocol.name + " failed: " + err + "\r\n", 4);
                // The device is closed again so a failed connect leaves nothing open.
                glue.Gl_PassThruClose();
                ptg = null;
                return null;
            }
            connectedProtocol = protocol.id;
            // Reflects the flags actually sent, including the default checked ones.
            is29bit = (flags & PassThruGlue.connflags.CAN_29BIT_ID) != 0;
            appendText("Connected on " + protocol.name + ".\r\n", 3);

            // Init failures are only logged; the connection is still returned.
            if (protocol.id == 3)
            {
                uint keyword1, keyword2;
                if (errTest(glue.IoctlFiveBaudInit(0x33, out keyword1, out keyword2), out err))
                    appendText(string.Format("Five baud init: key bytes 0x{0:x2} 0x{1:x2}\r\n", keyword1, keyword2), 3);
                else
                    appendText("Five baud init failed: " + err + "\r\n", 4);
            }
            else if (protocol.id == 4)
            {
                PASSTHRU_MSG response;
                if (errTest(glue.IoctlFastInit(4, testerAddr, out response), out err))
                    PassThruGlue.printMsgData(this, "Fast init response", &response);
                else
                    appendText("Fast init failed: " + err + "\r\n", 4);
            }
            uint vbatt;
            if (errTest(glue.IoctlReadVbatt(out vbatt), out err))
                appendText("Battery voltage: " + (vbatt / 1000.0).ToString("0.00") + " V\r\n", 3);
            else
                appendText("Read battery voltage failed: " + err + "\r\n", 4);
            return glue;
        }

        /// <summary>
        /// Does nothing when not connected, so every closing path may call it.
        /// </summary>
        private void disconnect()
        {
            if (ptg != null)
            {
                ptg.Gl_PassThruClose();
                ptg = null;
                connectedProtocol = -1;
            }
        }

        private Protocols getSelectedProtocol()
        {
            // The combo box items were added in the same order as Protocols.protocols.
            return Protocols.protocols[protocolCB.SelectedIndex];
        }

        private void obd2BT_Click(object sender, EventArgs e)
        {
            vehicle v = getVehicle();
            if (v == null)
            {
                appendText("No vehicle selected.\r\n", 4);
                return;
            }
            Protocols protocol = getSelectedProtocol();
            PassThruGlue glue = connect(protocol);
            if (glue != null)
            {
                try
                {
                    Obd2Form obd2Form = new Obd2Form(this, glue, v, protocol);
                    // The connection is released when the OBD-II window closes.
                    obd2Form.FormClosed += delegate { disconnect(); };
                }
                catch (Exception ex)
                {
                    appendText("OBD-II window failed: " + ex.Message + "\r\n", 5);
                    // If the window cannot be built, the already opened connection is closed here.
                    disconnect();
                }
            }
        }

        private void canLoggerBT_Click(object sender, EventArgs e)
        {
            // The logger always uses the fifth protocol entry, whatever is selected in protocolCB.
            Protocols protocol = Protocols.protocols[4];
            PassThruGlue glue = connect(protocol);
            if (glue != null)
            {
                if (logFileCB.Checked)
                {
                    // The name has a per-second timestamp, so two loggers started within the same
                    // second would target the same file.
                    string file = DATA_FILE_DIR + "CanLog_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".asc";
                    logWriter = new StreamWriter(file);
                    // The start time is taken before any frame is written, so getSecondsStr counts
                    // from here.
                    logStartTicks = DateTime.Now.Ticks;
                    logWriter.WriteLine("date " + DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy"));
                    appendText("Logging CAN frames to " + file + "\r\n", 3);
                }
                new DataListForm(this, glue, protocol).Show();
            }
        }

        private void CanMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            disconnect();
        }

        #endregion

        #region Editors

        private void sensorsMI_Click(object sender, EventArgs e)
        {
            new SensorManager(this).ShowDialog(this);
        }

        private void modesMI_Click(object sender, EventArgs e)
        {
            new ModeManager(this).ShowDialog(this);
        }

        private void commSpeedsMI_Click(object sender, EventArgs e)
        {
            new CommSpeedManager(this, "commspeeds.xml").ShowDialog(this);
            // The editor may have changed the file, so the speeds are reread.
            loadCommspeeds();
        }

        private void parametersMI_Click(object sender, EventArgs e)
        {
            new ParametersManager(this).ShowDialog(this);
        }

        // Adds a PID group with its mode to the selected vehicle, or changes the one selected in its list.
        private void pidgroupBT_Click(object sender, EventArgs e)
        {
            vehicle v = getVehicle();
            if (v == null)
            {
                appendText("No vehicle selected.\r\n", 4);
                return;
            }
            // The file is reread on each click so changes made in the other editors are picked up.
            PidGroupFileAccess pidGroupFileAccess = new PidGroupFileAccess(this, "pidgroups.xml");
            pidGroupFileAccess.load();
            List<vehicle.pidgroup> all = new List<vehicle.pidgroup>();
            foreach (pidgroup pg in pidGroupFileAccess.pidgrouplist)
            {
                vehicle.pidgroup item = new vehicle.pidgroup();
                item.id = pg.id;
                item.name = pg.name;
                item.mode = pg.mode;
                all.Add(item);
            }
            int current = pidgroupLB.SelectedIndex;
            // The list shows v.pidgroups in order, so its selected index indexes that list.
            PidgroupSelector selector = new PidgroupSelector(this, all, current >= 0 ? v.pidgroups[current] : null);
            if (selector.ShowDialog(this) == DialogResult.OK)
            {
                if (current >= 0)
                    v.pidgroups[current] = selector.selectedItem;
                else
                    v.pidgroups.Add(selector.selectedItem);
                // Sorting after each change keeps the list order and the indexes used above
                // matched.
                v.pidgroups.Sort(Utils.pidgroups_sorter);
                vehicleFileAccess.save();
                showPidgroups(v);
                appendText("Vehicle " + v.name + ": PID group " + selector.selectedItem.name + " with mode " + selector.selectedItem.mode + " saved.\r\n");
            }
        }

        #endregion
    }
}
