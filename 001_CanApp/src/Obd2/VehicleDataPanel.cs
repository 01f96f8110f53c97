/*
 * Shows the vehicle's PID groups as panels of checkboxes and turns the checked, enabled PIDs into
 * TxMsg requests sent through the owning Obd2Form. The constructor loads group definitions from an
 * XML file, matches them to the vehicle's groups and splits each group into side-by-side panels of
 * at most 32 PIDs. Buttons request current or freeze-frame data once, or start a poll thread that
 * repeats the current-data request at the pollUpDown interval until stopPlotting clears the flag
 * and aborts the thread. Every request is marshalled onto the UI thread and built under the form's
 * SSM lock, which also guards the form's SSM address list that each request rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CanApp.DataMgmt.XmlClass;
using CanApp.DataMgmt;
using System.ComponentModel;
using System.Linq;
using System.Drawing;

namespace CanApp.Obd2
{
    // This class shows the UI for the Vehicle, and handle which PID request should be "performed". It translates the selected pids in the List of "pidgroup" into TxMsg.
    public class VehicleDataPanel : UserControl
    {
        /// <summary>
        /// Matches requestSelectedPids so that a call from another thread can be passed to Invoke
        /// with the same two arguments.
        /// </summary>
        public delegate void requestSelectedPidsFunc(byte mode, Boolean plot);
        /// <summary>
        /// Matches setViewDataEnabled for the same Invoke re-dispatch.
        /// </summary>
        public delegate void setViewDataEnabledFunc(Boolean enabled);

        /// <summary>
        /// Method to perform the request against the ECU
        /// </summary>
        /// <param name="mode">2 options, TxMsg.MODE_FREEZE_FRAME = 02, TxMsg.MODE_CURRENT = 01</param>
        /// <param name="plot">if the request should be ploted in a graph as well</param>
        private void requestSelectedPids(byte mode, Boolean plot)
        {
            // From the poll thread the call is re-dispatched through the synchronous Invoke, so
            // performRequest always runs on the UI thread and the poll thread blocks until it
            // returns. ThreadAbortException is rethrown so an abort still ends the thread, and
            // ObjectDisposedException from a closed control is dropped.
            if (this.InvokeRequired)
            {
                // Called the method from another thread, which is OK, but for this method we need to call from working thread eg. OnPaint.
                try
                {
                    requestSelectedPidsFunc dg = new requestSelectedPidsFunc(requestSelectedPids);
                    Object[] arguments = { mode, plot };
                    this.Invoke((Delegate)dg, arguments);

                }
                catch (ThreadAbortException e) { throw; }
                catch (System.Reflection.TargetParameterCountException x)
                {
                    MessageBox.Show("Exception: " + x.Message + "\r\n");
                }
                catch (System.ObjectDisposedException) { }
            }
            else
            {
                try
                {
                    // Any other failure is shown in a message box and then rethrown, so it still
                    // reaches the caller, which is the poll thread when plotting.
                    performRequest(mode, plot);
                }
                catch (ThreadAbortException) { throw; }   // the poll thread stopped while it waited for a send
                catch (Exception e)
                {
                    MessageBox.Show(e.Message + "\r\n\r\n" + e.StackTrace);
                    throw;
                }
            }
        }

        /// <summary>
        /// Only one-shot requests (plot false) switch the form's tab. A freeze-frame request also
        /// clears the form's freeze-frame data before new requests go out. Plot requests leave the
        /// tab unchanged.
        /// </summary>
        private void performRequest(byte mode, Boolean plot)
        {
            if (!plot)
            {
                switch (mode)
                {
                    case TxMsg.MODE_CURRENT:
                        parent.setTab(6);
                        break;

                    case TxMsg.MODE_FREEZE_FRAME:
                        parent.setTab(3);
                        parent.clearFreezeFrame();
                        break;
                }
            }

            // The whole build and send runs under ssmLockObject, so code that takes the same lock
            // sees either the old SSM list or the complete new one.
            lock (parent.ssmLockObject)
            {
                // A fresh dictionary on every request keeps SSM addresses from an earlier request
                // out of this one.
                parent.ssmAddressList = new SortedDictionary<uint, pidgroup.pidlist>();

                // Running key for SSM entries only, starting at 0. Because keys rise in checkbox
                // order, the SortedDictionary iterates in that order, and two checkboxes with the
                // same PID still get distinct keys, so Add never sees a duplicate.
                uint i = 0;


                // create the TxMsg
                for (int j = 0; j < pidGroups.Length; j++)
                {
                    byte modeFromVehicle = 0;
                    // request each pid from selected checkbox.
                    pidgroup pidGroup = pidGroups[j].pidGroup;

                    // A group whose mode parses to 1 follows the caller's mode, so the same groups
                    // serve both Current and Freeze Frame. Any other group mode is used as-is,
                    // masked to its low byte; a parsed 0x1A8 would become 0xA8.
                    uint modeParsed = Utils.hexParse(pidGroup.mode);
                    if (modeParsed == 1)
                    {
                        modeFromVehicle = mode;
                    }
                    else
                    {
                        modeFromVehicle = (byte)(modeParsed & 0x000000FF);
                    }

                    for (int k = 0; k < pidGroups[j].cbArr.Length; k++)
                    {
                        // Only checkboxes that are both enabled and checked are requested. A
                        // checked box that resetPids disabled is skipped.
                        if (pidGroups[j].cbArr[k].Enabled)
                        {
                            if (pidGroups[j].cbArr[k].Checked)
                            {
                                uint pidId = Utils.hexParse(pidGroups[j].cbArr[k].pid.pid);

                                switch (modeFromVehicle)
                                {
                                    // SSM PIDs are not sent here. They are collected and packed
                                    // into one message after the loop.
                                    case 0xA8: // if mode is 0xA8 then we have SSM.
                                        // Each SSM request is for 1 PID, so we need to "batch" them
                                        parent.ssmAddressList.Add(i++, pidGroups[j].cbArr[k].pid);
                                        break;
                                    case 0x22:
                                        // The PID goes out as two big-endian bytes: pidId 0x1234
                                        // gives {0x22, 0x12, 0x34}. Bits above 16 are dropped.
                                        parent.sendMsg(new TxMsg(new byte[] { modeFromVehicle, (byte)((pidId >> 0x08) & 0x000000FF), (byte)(pidId & 0x000000FF) }));
                                        break;
                                    case TxMsg.MODE_FREEZE_FRAME: // 02 pid frame
                                        // One PID byte followed by a 0x00 byte: PID 0x0C gives
                                        // {mode, 0x0C, 0x00}.
                                        parent.sendMsg(new TxMsg(new byte[] { modeFromVehicle, (byte)(pidId & 0x000000FF), 0x00 }));
                                        break;
                                    default:
                                        // Mode plus the PID's low byte only. PID 0x10D would be
                                        // sent as 0x0D.
                                        parent.sendMsg(new TxMsg(new byte[] { modeFromVehicle, (byte)(pidId & 0x000000FF) }));
                                        break;
                                }
                            }
                        }
                    }
                }

                // last part of SSM for-loop.
                int length = parent.ssmAddressList.Count;
                // When no SSM PID was checked, nothing extra is sent.
                if (length > 0)
                {
                    // Two header bytes plus three bytes per address: two addresses give 2*3+2 = 8
                    // bytes.
                    byte[] txdata = new byte[(length * 3) + 2];
                    int txindx = 0;
                    txdata[txindx++] = 0xA8;
                    txdata[txindx++] = 0x00; // SSM only supports passing one value back at a time in Mode 0xA8

                    foreach (uint id in parent.ssmAddressList.Keys)
                    {
                        pidgroup.pidlist p = parent.ssmAddressList[id];
                        uint addr = Utils.hexParse(p.pid);
                        // Each address is written as a 24-bit big-endian value. Address 0x012345
                        // becomes 01 23 45, and any bits above 24 are lost.
                        txdata[txindx++] = (byte)((addr >> 0x10) & 0x000000FF);
                        txdata[txindx++] = (byte)((addr >> 0x08) & 0x000000FF);
                        txdata[txindx++] = (byte)(addr & 0x000000FF);
                    }
                    parent.sendMsg(new TxMsg(txdata));
                }
            }

        }

        /// <summary>
        /// One-time current-data request. It is made on the UI thread, so no Invoke happens.
        /// </summary>
        private void viewDataBT_Click(object sender, EventArgs e)
        {
            requestSelectedPids(TxMsg.MODE_CURRENT, false);
        }


        /// <summary>
        /// Every checkbox in groups that have a map is disabled before the fixed freeze-frame PID
        /// query is sent, so only PIDs enabled afterwards are requested.
        /// </summary>
        private void getFfPidsButton_Click(object sender, EventArgs e)
        {
            resetPids();
            parent.sendMsg(new TxMsg(TxMsg.GET_FREEZEFRAME_PIDS));
        }

        private void getFfDataButton_Click(object sender, EventArgs e)
        {
            requestSelectedPids(TxMsg.MODE_FREEZE_FRAME, false);
        }

        /// <summary>
        /// In groups that have a map, every non-map checkbox is enabled. Boxes that were already
        /// enabled are tinted light yellow, and boxes enabled only by this click keep their color.
        /// </summary>
        private void anyPidBT_Click(object sender, EventArgs e)
        {
            for (int j = 0; j < pidGroups.Length; j++)
            {
                if (pidGroups[j].hasMap)
                {
                    for (int k = 0; k < pidGroups[j].cbArr.Length; k++)
                    {
                        if (!pidGroups[j].cbArr[k].pid.pidIsMap)
                        {
                            if (pidGroups[j].cbArr[k].Enabled)
                            {
                                pidGroups[j].cbArr[k].BackColor = Color.LightYellow;
                            }
                            pidGroups[j].cbArr[k].Enabled = true;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// The request buttons are disabled while polling, so no manual request competes with the
        /// poll loop. plotting is set before the thread starts because poll exits at once when the
        /// flag is false.
        /// </summary>
        private void startPlot_Click(object sender, EventArgs e)
        {
            stopPlot.Enabled = true;
            startPlot.Enabled = false;
            getPidsButton.Enabled = false;
            viewDataBT.Enabled = false;
            getFfPidsButton.Enabled = false;
            getFfDataButton.Enabled = false;
            getFfDataButton.Enabled = false;
            plotting = true;
            pollThread = new Thread(poll);
            pollThread.Start();
            parent.setTab(7);
        }

        private void stopPlot_Click(object sender, EventArgs e)
        {
            stopPlotting();
        }


        /// <summary>
        /// Applies only to groups that have a map. It disables every checkbox in them, map ones
        /// included, and clears the yellow tint that anyPidBT may have set.
        /// </summary>
        private void resetPids()
        {
            for (int j = 0; j < pidGroups.Length; j++)
            {
                if (pidGroups[j].hasMap)
                {
                    for (int k = 0; k < pidGroups[j].cbArr.Length; k++)
                    {
                        pidGroups[j].cbArr[k].Enabled = false;
                        pidGroups[j].cbArr[k].BackColor = Color.Transparent;
                    }
                }
            }
        }


        /// <summary>
        /// InitializeComponent never assigns components, so only base.Dispose has work to do here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Stays null here, which skips the container step in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.infoText = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.getFfDataButton = new System.Windows.Forms.Button();
            this.getFfPidsButton = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.getPidsButton = new System.Windows.Forms.Button();
            this.viewDataBT = new System.Windows.Forms.Button();
            this.anyPidBT = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pollUpDown = new System.Windows.Forms.NumericUpDown();
            this.stopPlot = new System.Windows.Forms.Button();
            this.startPlot = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.pidPanel = new System.Windows.Forms.Panel();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // infoText
            // 
            this.infoText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.infoText.Location = new System.Drawing.Point(992, 453);
            this.infoText.Multiline = true;
            this.infoText.Name = "infoText";
            this.infoText.ReadOnly = true;
            this.infoText.Size = new System.Drawing.Size(120, 151);
            this.infoText.TabIndex = 9;
            this.infoText.Text = "Underlined items can be plotted.\r\n\r\n\"Any PID\" is if the ECU lies about which PIDs" +
                " it supports.";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.getFfDataButton);
            this.groupBox5.Controls.Add(this.getFfPidsButton);
            this.groupBox5.Location = new System.Drawing.Point(993, 93);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(120, 84);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Freeze Frame";
            // 
            // getFfDataButton
            // 
            this.getFfDataButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.getFfDataButton.Location = new System.Drawing.Point(6, 48);
            this.getFfDataButton.Name = "getFfDataButton";
            this.getFfDataButton.Size = new System.Drawing.Size(108, 23);
            this.getFfDataButton.TabIndex = 4;
            this.getFfDataButton.Text = "Get Data";
            this.getFfDataButton.UseVisualStyleBackColor = true;
            this.getFfDataButton.Click += new System.EventHandler(this.getFfDataButton_Click);
            // 
            // getFfPidsButton
            // 
            this.getFfPidsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.getFfPidsButton.Location = new System.Drawing.Point(7, 19);
            this.getFfPidsButton.Name = "getFfPidsButton";
            this.getFfPidsButton.Size = new System.Drawing.Size(106, 23);
            this.getFfPidsButton.TabIndex = 3;
            this.getFfPidsButton.Text = "Get PIDs";
            this.getFfPidsButton.UseVisualStyleBackColor = true;
            this.getFfPidsButton.Click += new System.EventHandler(this.getFfPidsButton_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.getPidsButton);
            this.groupBox4.Controls.Add(this.viewDataBT);
            this.groupBox4.Location = new System.Drawing.Point(992, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(120, 84);
            this.groupBox4.TabIndex = 13;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Current Data";
            // 
            // getPidsButton
            // 
            this.getPidsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.getPidsButton.Location = new System.Drawing.Point(6, 19);
            this.getPidsButton.Name = "getPidsButton";
            this.getPidsButton.Size = new System.Drawing.Size(108, 23);
            this.getPidsButton.TabIndex = 1;
            this.getPidsButton.Text = "Get PIDs";
            this.getPidsButton.UseVisualStyleBackColor = true;
            this.getPidsButton.Click += new System.EventHandler(this.getPidsButton_Click);
            // 
            // viewDataBT
            // 
            this.viewDataBT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.viewDataBT.Location = new System.Drawing.Point(6, 48);
            this.viewDataBT.Name = "viewDataBT";
            this.viewDataBT.Size = new System.Drawing.Size(108, 23);
            this.viewDataBT.TabIndex = 2;
            this.viewDataBT.Text = "Get Data";
            this.viewDataBT.UseVisualStyleBackColor = true;
            this.viewDataBT.Click += new System.EventHandler(this.viewDataBT_Click);
            // 
            // anyPidBT
            // 
            this.anyPidBT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.anyPidBT.Location = new System.Drawing.Point(999, 183);
            this.anyPidBT.Name = "anyPidBT";
            this.anyPidBT.Size = new System.Drawing.Size(108, 23);
            this.anyPidBT.TabIndex = 5;
            this.anyPidBT.Text = "Any PID";
            this.anyPidBT.UseVisualStyleBackColor = true;
            this.anyPidBT.Click += new System.EventHandler(this.anyPidBT_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.pollUpDown);
            this.groupBox3.Controls.Add(this.stopPlot);
            this.groupBox3.Controls.Add(this.startPlot);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Location = new System.Drawing.Point(992, 212);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(121, 87);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Plot Current Data";
            // 
            // pollUpDown
            // 
            this.pollUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.pollUpDown.Location = new System.Drawing.Point(6, 32);
            this.pollUpDown.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.pollUpDown.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.pollUpDown.Name = "pollUpDown";
            this.pollUpDown.Size = new System.Drawing.Size(109, 20);
            this.pollUpDown.TabIndex = 6;
            this.pollUpDown.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // stopPlot
            // 
            this.stopPlot.Enabled = false;
            this.stopPlot.Location = new System.Drawing.Point(70, 58);
            this.stopPlot.Name = "stopPlot";
            this.stopPlot.Size = new System.Drawing.Size(44, 23);
            this.stopPlot.TabIndex = 8;
            this.stopPlot.Text = "Stop";
            this.stopPlot.UseVisualStyleBackColor = true;
            this.stopPlot.Click += new System.EventHandler(this.stopPlot_Click);
            // 
            // startPlot
            // 
            this.startPlot.Location = new System.Drawing.Point(6, 58);
            this.startPlot.Name = "startPlot";
            this.startPlot.Size = new System.Drawing.Size(44, 23);
            this.startPlot.TabIndex = 7;
            this.startPlot.Text = "Start";
            this.startPlot.UseVisualStyleBackColor = true;
            this.startPlot.Click += new System.EventHandler(this.startPlot_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 16);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(64, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "Interval (ms)";
            // 
            // pidPanel
            // 
            this.pidPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pidPanel.AutoScroll = true;
            this.pidPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pidPanel.Location = new System.Drawing.Point(3, 3);
            this.pidPanel.Name = "pidPanel";
            this.pidPanel.Size = new System.Drawing.Size(983, 601);
            this.pidPanel.TabIndex = 10;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // VehicleDataPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.infoText);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.anyPidBT);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.pidPanel);
            this.Name = "VehicleDataPanel";
            this.Size = new System.Drawing.Size(1122, 613);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pollUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        
        private TextBox infoText;
        private GroupBox groupBox5;
        private Button getFfDataButton;
        private Button getFfPidsButton;
        private GroupBox groupBox4;
        private Button getPidsButton;
        private Button viewDataBT;
        private Button anyPidBT;
        private GroupBox groupBox3;
        /// <summary>
        /// Public poll interval in ms, from 100 to 30000 in steps of 100, starting at 1000. The
        /// poll thread reads it on every loop.
        /// </summary>
        public NumericUpDown pollUpDown;
        private Button stopPlot;
        private Button startPlot;
        private Label label14;
        private Panel pidPanel;
        private BackgroundWorker backgroundWorker1;



        /// <summary>
        /// Set by startPlot_Click and cleared by stopPlotting; null whenever no poll thread is
        /// running.
        /// </summary>
        private Thread pollThread = null;
        /// <summary>
        /// Loop condition for poll. startPlot_Click sets it and stopPlotting clears it.
        /// </summary>
        private Boolean plotting = false;


        /// <summary>
        /// Each pass makes a plot request (plot true, so the tab is left alone) and then sleeps.
        /// The sleep starts after the request finishes, so the period is the request time plus the
        /// interval. A 1000 ms interval with a 50 ms request repeats about every 1050 ms.
        /// </summary>
        protected void poll()
        {
            while (plotting)
            {
                requestSelectedPids(TxMsg.MODE_CURRENT, true);
                int interval = (int)pollUpDown.Value;
                Thread.Sleep(interval);
            }
            parent.parent.appendText("Poll Thread ended.\r\n");
        }


        /// <summary>
        /// Owning form. It provides sendMsg, the SSM lock and list, the tabs and the progress bar,
        /// and its own parent provides the log text.
        /// </summary>
        private Obd2Form parent;
        /// <summary>
        /// One entry per panel of up to 32 PIDs, not per XML group. setCbEnabled indexes into this
        /// array.
        /// </summary>
        public PidGroup[] pidGroups;
        private PidGroupFileAccess pidGroupFileAccess;
        private vehicle vehicle;

        /// <summary>
        /// Order matters: the XML must be loaded before addPidPanels reads pidgrouplist, and
        /// InitializeComponent must create pidPanel before panels are added to it.
        /// </summary>
        public VehicleDataPanel(Obd2Form parent, vehicle vehicle)
        {
            this.parent = parent;
            this.vehicle = vehicle;
            pidGroupFileAccess = new PidGroupFileAccess(parent.parent, "pidgroups.xml");
            pidGroupFileAccess.load();
            InitializeComponent();
            pidGroups = addPidPanels(pidPanel);
            new CustomToolTip(anyPidBT, "Use if the ECU lies about which PIDs that are supported.");
        }

        public Boolean isPlotting()
        {
            return plotting;
        }

        /// <summary>
        /// Clearing the flag first lets a poll loop that is between requests exit on its own. Abort
        /// handles a loop that is blocked, and Join waits up to 4 s. When no thread exists, only
        /// the buttons are reset.
        /// </summary>
        public void stopPlotting()
        {
            plotting = false;
            if (pollThread != null)
            {
                parent.parent.appendText("Poll Thread stopping.\r\n");
                pollThread.Abort();
                pollThread.Join(4000);
                pollThread = null;
                parent.parent.appendText("Poll Thread stopped.\r\n");
            }
            stopPlot.Enabled = false;
            startPlot.Enabled = true;
            getPidsButton.Enabled = true;
            viewDataBT.Enabled = true;
            getFfPidsButton.Enabled = true;
            getFfDataButton.Enabled = true;
            getFfDataButton.Enabled = true;
        }

        /// <summary>
        /// Vehicle groups are handled in vehicle order, and each one uses the first XML group with
        /// the same id. Unmatched or empty groups give no panel. A group with 70 PIDs gives three
        /// panels: PIDs 0–31, 32–63 and 64–69.
        /// </summary>
        private PidGroup[] addPidPanels(Panel pidPanel)
        {
            List<PidGroup> pidGroupList = new List<PidGroup>();

            // Left edge for the next panel, advanced by each addGroup call.
            int x = 0x00;

            foreach (vehicle.pidgroup pGroup in vehicle.pidgroups)
            {
                pidgroup currentGroup = null;
                foreach (pidgroup group in pidGroupFileAccess.pidgrouplist)
                {
                    if (group.id == pGroup.id)
                    {
                        currentGroup = group;
                        break;
                    }
                }

                if (currentGroup != null)
                {
                    if (currentGroup.pids != null && currentGroup.pids.Count > 0)
                    {
                        List<pidgroup.pidlist> pidList = new List<pidgroup.pidlist>();
                        String firstPid = currentGroup.pids[0].pid;
                        // Always overwritten before any flush, so "N/A" never reaches a panel
                        // title.
                        String lastPid = "N/A";

                        for (int j = 0; j < currentGroup.pids.Count; j++)
                        {
                            // When j reaches a multiple of 32 and PIDs are pending, the previous
                            // chunk is flushed before PID j is added, and PID j becomes the new
                            // chunk's first.
                            if (pidList.Count > 0 && (j % 32) == 0)
                            {
                                newPidGroupPanel(pidPanel, pidGroupList, ref x, currentGroup, ref pidList, firstPid, lastPid);
                                
                                firstPid = currentGroup.pids[j].pid;
                            }

                            pidList.Add(currentGroup.pids[j]);
                            lastPid = currentGroup.pids[j].pid;
                        }

                        if (pidList.Count > 0)
                        {
                            newPidGroupPanel(pidPanel, pidGroupList, ref x, currentGroup, ref pidList, firstPid, lastPid);
                        }
                    }
                }

            }

            // Also assigns the field, and the constructor then assigns the same array again.
            pidGroups = pidGroupList.ToArray();

            return pidGroups;
        }

        /// <summary>
        /// Builds a panel titled "name [mode] first-last" from a copy of the pending PIDs. It then
        /// advances x and, through ref, gives the caller a fresh empty list for the next chunk.
        /// </summary>
        private static void newPidGroupPanel(Panel pidPanel, List<PidGroup> pidGroupList, ref int x, pidgroup currentGroup, ref List<pidgroup.pidlist> pidList, String first, String last)
        {
            pidgroup.pidlist[] pids = pidList.ToArray();
            PidGroup panel = new PidGroup(currentGroup.name + " [" + currentGroup.mode + "] " + first + "-" + last, currentGroup, pids, currentGroup.hasMap);
            pidGroupList.Add(panel);
            x = addGroup(pidPanel, panel, x);
            pidList = new List<pidgroup.pidlist>();
        }

        /// <summary>
        /// Places the group at (x, 0) and returns the next left edge with a 4-pixel gap: x 0 and
        /// width 200 give 204.
        /// </summary>
        private static int addGroup(Panel panel, PidGroup group, int x)
        {
            panel.Controls.Add(group);
            group.Location = new System.Drawing.Point(x, 0);

            return x + group.Width + 4;
        }

        /// <summary>
        /// Indices past the end are ignored. A map PID is ticked (Checked) rather than enabled,
        /// while any other PID has its Enabled state set. There is no Invoke here, unlike
        /// setViewDataEnabled.
        /// </summary>
        public void setCbEnabled(int pidgroup, int cbNum, Boolean enabled)
        {
            if (pidgroup < this.pidGroups.Length)
            {
                if (cbNum < pidGroups[pidgroup].cbArr.Length)
                {
                    if (pidGroups[pidgroup].cbArr[cbNum].pid.pidIsMap)
                    {
                        pidGroups[pidgroup].cbArr[cbNum].Checked = enabled;
                    }
                    else
                    {
                        pidGroups[pidgroup].cbArr[cbNum].Enabled = enabled;
                    }

                }
            }
        }
        /// <summary>
        /// Uses the same Invoke re-dispatch and exception handling as requestSelectedPids.
        /// </summary>
        public void setViewDataEnabled(Boolean enabled)
        {
            if (this.InvokeRequired)
            {
                // Called the method from another thread, which is OK, but for this method we need to call from working thread eg. OnPaint.
                try
                {
                    setViewDataEnabledFunc dg = new setViewDataEnabledFunc(setViewDataEnabled);
                    Object[] arguments = { enabled };
                    this.Invoke((Delegate)dg, arguments);

                }
                catch (ThreadAbortException e) { throw; }
                catch (System.Reflection.TargetParameterCountException x)
                {
                    MessageBox.Show("Exception: " + x.Message + "\r\n");
                }
                catch (System.ObjectDisposedException) { }
            }
            else
            {
                viewDataBT.Enabled = enabled;
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so the
        /// form's progress bar can be set directly.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            parent.toolStripProgressBar1.ProgressBar.Value = e.ProgressPercentage;
            parent.toolStripProgressBar1.ProgressBar.Refresh();
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Shows 100% for 400 ms (blocking the UI thread), resets to 0, and re-enables the button
        /// that getPidsButton_Click disabled.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            parent.toolStripProgressBar1.ProgressBar.Value = 100;
            Thread.Sleep(400);
            parent.toolStripProgressBar1.ProgressBar.Value = 0;
            // clean up here
            getPidsButton.Enabled = true;

        }

        private void getPidsButton_Click(object sender, EventArgs e)
        {
            // Disabling the button prevents a second RunWorkerAsync while the worker is busy,
            // which BackgroundWorker rejects with an exception.
            getPidsButton.Enabled = false;
            resetPids();
            parent.toolStripProgressBar1.ProgressBar.Value = 0;
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. It sends one current-mode request for PID 0, reports progress
        /// (0*100/255 = 0) and waits 500 ms before completing.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            int i = 0x00;
            parent.sendMsg(new TxMsg(new byte[] { TxMsg.MODE_CURRENT, (byte)i }));
            backgroundWorker1.ReportProgress((i * 100) / 255, null);
            // wait 500 ms. for response.
            Thread.Sleep(500);
        }
    }
}
