/*
 * Hosts the OBD-II window: a tab control of panels plus a background thread that polls the
 * pass-through device for incoming messages. The constructor picks a protocol handler from the
 * protocol id, builds the panels and then starts receiverThread. That thread reads one message per
 * pass and hands it through receiveMessage to the UI thread, where the protocol handler processes
 * it. Outgoing requests enter through sendMsg, which reads addresses and flags from UI controls,
 * while sendMessage writes a raw message to the device under a lock. Closing the form stops
 * plotting, stops the receiver thread and removes filters; static helpers decode trouble codes and
 * fill message buffers with padded text.
 */
using CanApp.Api;
using CanApp.DataMgmt;
using CanApp.DataMgmt.XmlClass;
using Defines = CanApp.Api.J2534_Error;
using CanApp.Obd2.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using CanApp.Data;
using CanApp.Obd2.Ssm2.Panels;

namespace CanApp.Obd2
{
    public class Obd2Form : Form
    {
        private System.ComponentModel.IContainer components = null;
        TabControl tabControl;
        TabPage vehicleDataTab;
        TabPage freezeFrameTab;
        TabPage dtcTab;
        TabPage vehicleInfoTab;
        TabPage configTab;
        TabPage filterTab;
        TabPage resultTab;
        Button clearSnapshotBT;
        SaveFileDialog saveFileDialog1;
        TabPage plotTab;
        FlowLayoutPanel plotFLP;
        TabPage testTab;
        TabPage ssmTab;
        StatusStrip statusStrip1;
        public ToolStripProgressBar toolStripProgressBar1;

        public CanMain parent;
        private Api.PassThruGlue ptg;
        ConfigPanel configPanel;
        TestPanel testPanel;
        public ResultPanel resultPanel;
        public ResultPanel freezeFramePanel;
        public VehicleInfoPanel vehicleInfoPanel;
        public DtcPanel dtcPanel;
        public VehicleDataPanel vehicleDataPanel;
        FilterPanel filterPanel;
        public SsmPanel ssmPanel = null;

        /// <summary>
        /// Cleared to end the receive loop; it is set and read by both the UI thread and the
        /// receiver thread.
        /// </summary>
        bool doRun = true;
        /// <summary>
        /// Counts receive polls, not messages: it rises on every loop pass, including timeouts, and
        /// numbers the log lines.
        /// </summary>
        int msgNum = 0;
        Thread rcvThread = null;
        Protocols protocol;
        /// <summary>
        /// Chosen once in the constructor from protocol.id; sends from sendMsg and every received
        /// message go through it.
        /// </summary>
        IProtocol protocolHandler;

        /// <summary>
        /// Maps a plot item's pid to its PlotPanel, so each pid gets one chart, created when its
        /// first data arrives.
        /// </summary>
        Hashtable plotters = new Hashtable();
        public ModeParser modeParser;

        /// <summary>
        /// Serializes sendMessage, so each logged Tx line and its device write happen together even
        /// when several threads send.
        /// </summary>
        object lockObject = new object();

        public SimpleData simpleData = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obd2Form));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.configTab = new System.Windows.Forms.TabPage();
            this.filterTab = new System.Windows.Forms.TabPage();
            this.vehicleDataTab = new System.Windows.Forms.TabPage();
            this.freezeFrameTab = new System.Windows.Forms.TabPage();
            this.dtcTab = new System.Windows.Forms.TabPage();
            this.vehicleInfoTab = new System.Windows.Forms.TabPage();
            this.resultTab = new System.Windows.Forms.TabPage();
            this.clearSnapshotBT = new System.Windows.Forms.Button();
            this.plotTab = new System.Windows.Forms.TabPage();
            this.plotFLP = new System.Windows.Forms.FlowLayoutPanel();
            this.testTab = new System.Windows.Forms.TabPage();
            this.ssmTab = new System.Windows.Forms.TabPage();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.tabControl.SuspendLayout();
            this.resultTab.SuspendLayout();
            this.plotTab.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.configTab);
            this.tabControl.Controls.Add(this.filterTab);
            this.tabControl.Controls.Add(this.vehicleDataTab);
            this.tabControl.Controls.Add(this.freezeFrameTab);
            this.tabControl.Controls.Add(this.dtcTab);
            this.tabControl.Controls.Add(this.vehicleInfoTab);
            this.tabControl.Controls.Add(this.resultTab);
            this.tabControl.Controls.Add(this.plotTab);
            this.tabControl.Controls.Add(this.testTab);
            this.tabControl.Controls.Add(this.ssmTab);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1130, 639);
            this.tabControl.TabIndex = 2;
            // 
            // configTab
            // 
            this.configTab.Location = new System.Drawing.Point(4, 22);
            this.configTab.Name = "configTab";
            this.configTab.Padding = new System.Windows.Forms.Padding(3);
            this.configTab.Size = new System.Drawing.Size(1122, 613);
            this.configTab.TabIndex = 4;
            this.configTab.Text = "Config";
            this.configTab.UseVisualStyleBackColor = true;
            // 
            // filterTab
            // 
            this.filterTab.Location = new System.Drawing.Point(4, 22);
            this.filterTab.Name = "filterTab";
            this.filterTab.Padding = new System.Windows.Forms.Padding(3);
            this.filterTab.Size = new System.Drawing.Size(1122, 613);
            this.filterTab.TabIndex = 5;
            this.filterTab.Text = "Filter";
            this.filterTab.UseVisualStyleBackColor = true;
            // 
            // vehicleDataTab
            // 
            this.vehicleDataTab.Location = new System.Drawing.Point(4, 22);
            this.vehicleDataTab.Name = "vehicleDataTab";
            this.vehicleDataTab.Padding = new System.Windows.Forms.Padding(3);
            this.vehicleDataTab.Size = new System.Drawing.Size(1122, 613);
            this.vehicleDataTab.TabIndex = 0;
            this.vehicleDataTab.Text = "Vehicle Data";
            this.vehicleDataTab.UseVisualStyleBackColor = true;
            // 
            // freezeFrameTab
            // 
            this.freezeFrameTab.Location = new System.Drawing.Point(4, 22);
            this.freezeFrameTab.Name = "freezeFrameTab";
            this.freezeFrameTab.Padding = new System.Windows.Forms.Padding(3);
            this.freezeFrameTab.Size = new System.Drawing.Size(1122, 613);
            this.freezeFrameTab.TabIndex = 1;
            this.freezeFrameTab.Text = "Freeze Frame";
            this.freezeFrameTab.UseVisualStyleBackColor = true;
            // 
            // dtcTab
            // 
            this.dtcTab.Location = new System.Drawing.Point(4, 22);
            this.dtcTab.Name = "dtcTab";
            this.dtcTab.Padding = new System.Windows.Forms.Padding(3);
            this.dtcTab.Size = new System.Drawing.Size(1122, 613);
            this.dtcTab.TabIndex = 2;
            this.dtcTab.Text = "DTC Handling";
            this.dtcTab.UseVisualStyleBackColor = true;
            // 
            // vehicleInfoTab
            // 
            this.vehicleInfoTab.Location = new System.Drawing.Point(4, 22);
            this.vehicleInfoTab.Name = "vehicleInfoTab";
            this.vehicleInfoTab.Padding = new System.Windows.Forms.Padding(3);
            this.vehicleInfoTab.Size = new System.Drawing.Size(1122, 613);
            this.vehicleInfoTab.TabIndex = 3;
            this.vehicleInfoTab.Text = "Vehicle Information";
            this.vehicleInfoTab.UseVisualStyleBackColor = true;
            // 
            // resultTab
            // 
            this.resultTab.Controls.Add(this.clearSnapshotBT);
            this.resultTab.Location = new System.Drawing.Point(4, 22);
            this.resultTab.Name = "resultTab";
            this.resultTab.Padding = new System.Windows.Forms.Padding(3, 32, 3, 3);
            this.resultTab.Size = new System.Drawing.Size(1122, 613);
            this.resultTab.TabIndex = 6;
            this.resultTab.Text = "Snapshot";
            this.resultTab.UseVisualStyleBackColor = true;
            // 
            // clearSnapshotBT
            // 
            this.clearSnapshotBT.Location = new System.Drawing.Point(6, 6);
            this.clearSnapshotBT.Name = "clearSnapshotBT";
            this.clearSnapshotBT.Size = new System.Drawing.Size(75, 23);
            this.clearSnapshotBT.TabIndex = 0;
            this.clearSnapshotBT.Text = "Clear";
            this.clearSnapshotBT.UseVisualStyleBackColor = true;
            this.clearSnapshotBT.Click += new System.EventHandler(this.clearSnapshotBT_Click);
            // 
            // plotTab
            // 
            this.plotTab.Controls.Add(this.plotFLP);
            this.plotTab.Location = new System.Drawing.Point(4, 22);
            this.plotTab.Name = "plotTab";
            this.plotTab.Padding = new System.Windows.Forms.Padding(3);
            this.plotTab.Size = new System.Drawing.Size(1122, 613);
            this.plotTab.TabIndex = 7;
            this.plotTab.Text = "Plot";
            this.plotTab.UseVisualStyleBackColor = true;
            // 
            // plotFLP
            // 
            this.plotFLP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.plotFLP.AutoScroll = true;
            this.plotFLP.Location = new System.Drawing.Point(6, 6);
            this.plotFLP.Name = "plotFLP";
            this.plotFLP.Size = new System.Drawing.Size(1110, 601);
            this.plotFLP.TabIndex = 0;
            // 
            // testTab
            // 
            this.testTab.Location = new System.Drawing.Point(4, 22);
            this.testTab.Name = "testTab";
            this.testTab.Padding = new System.Windows.Forms.Padding(3);
            this.testTab.Size = new System.Drawing.Size(1122, 613);
            this.testTab.TabIndex = 9;
            this.testTab.Text = "Test";
            this.testTab.UseVisualStyleBackColor = true;
            // 
            // ssmTab
            // 
            this.ssmTab.Location = new System.Drawing.Point(4, 22);
            this.ssmTab.Name = "ssmTab";
            this.ssmTab.Padding = new System.Windows.Forms.Padding(3);
            this.ssmTab.Size = new System.Drawing.Size(1122, 613);
            this.ssmTab.TabIndex = 10;
            this.ssmTab.Text = "SSM";
            this.ssmTab.UseVisualStyleBackColor = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 659);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1154, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // Obd2Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1154, 681);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Obd2Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OBD-II Communication";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Obd2Form_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.resultTab.ResumeLayout(false);
            this.plotTab.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Ctor/Dtor

        public Obd2Form(CanMain parent, Api.PassThruGlue ptg, DataMgmt.XmlClass.vehicle vehicle, Protocols protocol)
        {
            this.parent = parent;
            this.ptg = ptg;
            this.protocol = protocol;

            modeParser = new ModeParser(this, vehicle);

            // Ids 1 and 2 select J1850, 3 and 4 select ISO14230, and 5, 6 or any other id fall
            // back to ISO15765; for example, id 9 gets the ISO15765 handler.
            switch (this.protocol.id)
            {
                case 1:
                case 2:
                    protocolHandler = new Protocol_J1850(this);
                    break;
                case 3:
                case 4:
                    protocolHandler = new Protocol_ISO14230(this);
                    break;
                case 5:
                case 6:
                    protocolHandler = new Protocol_ISO15765(this);
                    break;
                default:
                    protocolHandler = new Protocol_ISO15765(this);
                    break;
            }

            // The panels below are added to tab pages, so the designer controls must exist first;
            // protocolHandler is built before this because FilterPanel takes it.
            InitializeComponent();

            configPanel = new ConfigPanel(this, ptg, vehicle);
            testPanel = new TestPanel(this, ptg, vehicle);
            resultPanel = new ResultPanel(this);
            freezeFramePanel = new ResultPanel(this);
            vehicleInfoPanel = new VehicleInfoPanel(this);
            dtcPanel = new DtcPanel(this);
            vehicleDataPanel = new VehicleDataPanel(this, vehicle);
            filterPanel = new FilterPanel(this, ptg, vehicle, protocol, protocolHandler);
            ssmPanel = new SsmPanel(this, vehicle);

            configTab.Controls.Add(configPanel);
            testTab.Controls.Add(testPanel);
            resultTab.Controls.Add(resultPanel);
            freezeFrameTab.Controls.Add(freezeFramePanel);
            vehicleInfoTab.Controls.Add(vehicleInfoPanel);
            dtcTab.Controls.Add(dtcPanel);
            vehicleDataTab.Controls.Add(vehicleDataPanel);
            filterTab.Controls.Add(filterPanel);
            ssmTab.Controls.Add(ssmPanel);

            configTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            testTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            resultTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            freezeFrameTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            vehicleInfoTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            dtcTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            vehicleDataTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            filterTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            ssmTab.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);

            // Set before the thread starts, because the receive loop ends as soon as the form is
            // not Visible.
            Visible = true;

            // Started last: the loop reads configPanel.timeoutUD on every pass, so the panels must
            // already exist.
            rcvThread = new Thread(new ThreadStart(receiverThread));
            rcvThread.Start();
        }

        /// <summary>
        /// The index follows the order the pages were added, not their TabIndex values: 0 is
        /// Config, 2 is Vehicle Data, 6 is Snapshot and 9 is SSM.
        /// </summary>
        public void setTab(int tabNum)
        {
            tabControl.SelectedIndex = tabNum;
        }

        public void clearFreezeFrame()
        {
            freezeFramePanel.clear();
        }

        public SortedDictionary<uint, pidgroup.pidlist> ssmAddressList = null;
        public Object ssmLockObject = new Object();

        // Gracefully stop the receiver thread if it is still running.
        private void Obd2Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Plotting stops before the thread; filters are removed only after stop_thread has
            // returned.
            vehicleDataPanel.stopPlotting();
            stop_thread();
            filterPanel.removeAllFilters();
        }

        #endregion

        #region Misc methods

        /// <summary>
        /// Any parse failure yields 0, so an empty or malformed field is indistinguishable from the
        /// text "0".
        /// </summary>
        public static uint hexParse(string value)
        {
            uint val = 0;

            try
            {
                val = Utils.hexParse(value);
            }
            catch { }

            return val;
        }

        #endregion

        #region Send methods

        /// <summary>
        /// Marshals itself onto the UI thread with Invoke because it reads combo boxes and a list
        /// box; the caller blocks until the send has been handed to the protocol handler.
        /// </summary>
        public void sendMsg(TxMsg msg)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new sendMsgFunc(sendMsg), msg);
                }
                catch (ThreadAbortException e)
                {
                    throw;
                }
                catch (System.Reflection.TargetParameterCountException e)
                {
                    MessageBox.Show("Exception: " + e.Message + "\r\n"); 
                }
                catch (ObjectDisposedException) { }
            }
            else
            {
                // The source address comes from the main window's tester field and the destination
                // from senderCB; each becomes 0 if its text does not parse.
                uint fromAddress = getFromAddress();
                uint toAddress = hexParse(configPanel.senderCB.Text);
                int flags = (int)CanMain.getSelectedFlags(ptg.getMessageFlags(), configPanel.txMsgFlagsLB);
                protocolHandler.sendMessage(fromAddress, toAddress, flags, msg.payload);
            }
        }

        private uint getFromAddress()
        {
            uint fromAddress = 0;

            try
            {
                fromAddress = hexParse(parent.testerAddrCB.Text);
            }
            catch { }

            return fromAddress;
        }

        /// <summary>
        /// Writes one message straight to the device and returns the raw pass-through status code;
        /// nothing here checks it.
        /// </summary>
        public unsafe int sendMessage(PASSTHRU_MSG txmsg)
        {
            lock (lockObject)
            {
                dispMsg("Tx", txmsg);

                int numMsgs = 1;
                // The count goes in by pointer, and the timeout is the same value the receive loop
                // uses.
                int ret = ptg.Gl_PassThruWriteMsgs(&txmsg, &numMsgs, (int)(configPanel.timeoutUD.Value));

                return ret;
            }
        }

        #endregion


        #region Receive methods

        /// <summary>
        /// Polls the device for one message at a time until doRun is cleared or the form is hidden,
        /// then asks the UI thread to run stop_thread.
        /// </summary>
        unsafe private void receiverThread()
        {
            doRun = true;

            PASSTHRU_MSG rxmsg = new PASSTHRU_MSG();
            PASSTHRU_MSG* pRxMsg = &rxmsg;
            int numMsgs = 1;
            int* pNumMsgs = &numMsgs;

            while (doRun && Visible)
            {
                // Reset each pass because the read call receives the count by pointer and may
                // overwrite it.
                numMsgs = 1;
                int timeout = (int)configPanel.timeoutUD.Value;
                msgNum++;

                try
                {
                    rxmsg.ProtocolID = protocol.id;
                    int ret = ptg.Gl_PassThruReadMsgs(pRxMsg, pNumMsgs, timeout);
                    if (ret != Defines.STATUS_NOERROR)
                    {
                        // An empty buffer or a timeout just retries; no channel or a read failure
                        // ends the loop; any other error is logged and polling continues.
                        if (ret == Defines.ERR_BUFFER_EMPTY || ret == Defines.ERR_TIMEOUT)
                        {
                            // Loop until we get a message.
                        }
                        else if (ret == PassThruGlue.NO_CHANNEL)
                        {
                            parent.appendText("[" + msgNum + "]: Not Connected - please connect first.\r\n");
                            doRun = false;
                        }
                        else if (ret == PassThruGlue.READ_FAIL)
                        {
                            doRun = false;
                        }
                        else
                        {
                            parent.appendText("[" + msgNum + "]: {" + numMsgs + "} [" + ret + "] " + ptg.lastError + "\r\n");
                        }

                        // Reached for every error branch, so even an idle bus is polled at most
                        // about five times a second beyond the read timeout.
                        Thread.Sleep(200);
                    }
                    else
                    {
                        receiveMessage(msgNum, rxmsg);
                    }
                }
                catch (ThreadAbortException e) { throw; }
            }

            parent.appendText("Receiver Thread ended.\r\n");

            stopHandler();
        }

        private delegate void receiveMessageFunc(long n1, PASSTHRU_MSG rxmsg);
        /// <summary>
        /// Called from the receiver thread, it blocks in Invoke until the UI thread has run the
        /// handler, so messages are processed one at a time in read order.
        /// </summary>
        public void receiveMessage(long n1, PASSTHRU_MSG rxmsg)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new receiveMessageFunc(receiveMessage), n1, rxmsg);
                }
                catch (ThreadAbortException e)
                {
                    throw;
                }
                catch (System.Reflection.TargetParameterCountException e)
                {
                    MessageBox.Show("Exception: " + e.Message + "\r\n");
                }
                catch (ObjectDisposedException) { }
                catch (Exception e)
                {
                    // The handler below has shown it already; the receiver thread goes on.
                    parent.appendText("[" + n1 + "]: Message not handled: " + e.Message + "\r\n", 5);
                }
            }
            else
            {
                try
                {
                    protocolHandler.receiveMessage(rxmsg);
                }
                catch (Exception e)
                {
                    // Rethrowing sends the error back through Invoke to the catch above, which
                    // logs it with the poll number.
                    MessageBox.Show(e.Message + "\r\n\r\n" + e.StackTrace, "Exception Encountered!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw;
                }
            }
        }

        private delegate void sendMsgFunc(TxMsg msg);

        /// <summary>
        /// Clears doRun, aborts the thread and waits up to 4000 ms for it to end, then drops the
        /// reference; a later call finds null and does nothing.
        /// </summary>
        private void stop_thread()
        {
            if (rcvThread != null)
            {
                doRun = false;
                parent.appendText("Receiver Thread stopping.\r\n");
                rcvThread.Abort();
                rcvThread.Join(4000);
                rcvThread = null;
                parent.appendText("Receiver Thread stopped.\r\n");
            }
        }

        /// <summary>
        /// Runs stop_thread on the UI thread; an ObjectDisposedException from an already closed
        /// form is ignored.
        /// </summary>
        public void stopHandler()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new stopHandlerFunc(stopHandler));
                }
                catch (ThreadAbortException e)
                {
                    throw;
                }
                catch (System.Reflection.TargetParameterCountException e)
                {
                    MessageBox.Show("Exception: " + e.Message + "\r\n");
                }
                catch (ObjectDisposedException) { }
            }
            else
            {
                try
                {
                    stop_thread();
                }
                catch (ThreadAbortException e) 
                { 
                    throw; 
                }
                catch { }
            }
        }

        private delegate void stopHandlerFunc();

        #endregion

        /// <summary>
        /// The first four data bytes are shown as the address, the rest as data, each as two
        /// lowercase hex digits; bytes 00 00 07 E8 41 0C give "00 00 07 e8 " and "41 0c ".
        /// </summary>
        public unsafe void dispMsg(string prefix, PASSTHRU_MSG msg)
        {
            string addressStr = "";
            string data = "";

            for (int i = 0; i < msg.DataSize; i++)
            {
                if (i < 4)
                    addressStr += msg.Data[i].ToString("x2") + " ";
                else
                    data += msg.Data[i].ToString("x2") + " ";
            }

            dispMsg(prefix, msg, addressStr, data);
        }

        /// <summary>
        /// Writes one log line; only the final piece ends it with a line break.
        /// </summary>
        public void dispMsg(string prefix, PASSTHRU_MSG msg, string addressStr, string data)
        {
            parent.appendText(prefix + " [" + msg.DataSize + " bytes]  " + addressStr + ":" + data);
            parent.appendText(", ProtocolID=" + msg.ProtocolID);
            parent.appendText(", RxStatus=" + msg.RxStatus);
            parent.appendText(", TxFlags=" + msg.TxFlags);
            parent.appendText(", Timestamp=" + msg.Timestamp);
            parent.appendText(", ExtraDataIndex=" + msg.ExtraDataIndex + "\r\n");
        }

        // 7.2 Diagnostic trouble code format
        static string[] dtcLetters = new string[] { "P", "C", "B", "U" };

        /// <summary>
        /// Reads two bytes at n and advances n by 2; the top two bits pick the letter, the next two
        /// give a digit, then the low nibble and the second byte follow in hex. For example, 0x01
        /// 0x33 gives P0133 and 0xC1 0x33 gives U0133.
        /// </summary>
        public static string getDtc(byte[] payload, ref int n)
        {
            string result;

            byte highByte = payload[n++];
            byte lowByte = payload[n++];

            int firstDigit = (highByte >> 6) & 3;
            result = dtcLetters[firstDigit];

            int secondDigit = (highByte >> 4) & 3;
            result += String.Format("{0:d}", secondDigit);

            result += String.Format("{0:x1}", highByte & 0x0F);
            result += String.Format("{0:x2}", lowByte);

            result = result.ToUpper();

            return result;
        }

        /// <summary>
        /// Writes the box's text at offset n and pads it with spaces to 16 characters; an empty box
        /// writes nothing and leaves n unchanged.
        /// </summary>
        public static PASSTHRU_MSG addText(PASSTHRU_MSG rxmsg1, ref int n, ref int i, TextBox tb)
        {
            i = 0;

            if (tb.Text.Length > 0)
            {
                rxmsg1 = moveString(rxmsg1, tb.Text, ref n, ref i);
                rxmsg1 = pad(rxmsg1, ref n, ref i, 16);
            }

            return rxmsg1;
        }

        /// <summary>
        /// Appends spaces until i reaches padValue, advancing n as well; with i at 5 and padValue
        /// 16, eleven spaces are added, and an i already at or past padValue adds none.
        /// </summary>
        public static unsafe PASSTHRU_MSG pad(PASSTHRU_MSG rxmsg1, ref int n, ref int i, int padValue)
        {
            while (i < padValue)
            {
                rxmsg1.Data[n++] = (byte)' ';
                i++;
            }

            return rxmsg1;
        }

        /// <summary>
        /// Copies each char's low byte into Data starting at n, continuing from index i, so
        /// characters above 0xFF lose their high byte.
        /// </summary>
        public static unsafe PASSTHRU_MSG moveString(PASSTHRU_MSG rxmsg1, string str, ref int n, ref int i)
        {
            char[] ary = str.ToCharArray();
            while (i < ary.Length)
            {
                rxmsg1.Data[n++] = (byte)ary[i];
                i++;
            }

            return rxmsg1;
        }


        #region Button Clicks

        /// <summary>
        /// Clears only the Snapshot panel and only after OK is chosen; freeze-frame data is cleared
        /// separately through clearFreezeFrame.
        /// </summary>
        private void clearSnapshotBT_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to clear all data received?", "Confirm", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                resultPanel.clear();
            }
        }



        #endregion

        #region Plotting

        public bool isPlotting()
        {
            return vehicleDataPanel.isPlotting();
        }

        /// <summary>
        /// Returns false and draws nothing unless the vehicle data panel is plotting; otherwise it
        /// adds the values to the chart for the item's pid.
        /// </summary>
        public bool plotData(PlotDataItem plotDataItem)
        {
            if (!isPlotting())
                return false;

            PlotPanel plotter;
            if (plotters.Contains(plotDataItem.pid))
            {
                plotter = (PlotPanel)plotters[plotDataItem.pid];
            }
            else
            {
                // The series count is fixed from values.Length of the first item seen for this
                // pid.
                plotter = new PlotPanel(plotDataItem.height, plotDataItem.plotTitle, plotDataItem.values.Length, parent, plotDataItem.parameters);
                plotters.Add(plotDataItem.pid, plotter);
                plotFLP.Controls.Add(plotter);
            }

            parent.appendText("Added point(s) " + plotDataItem.plotTitle + ".\r\n");
            plotter.addPoint(plotDataItem.values);

            return true;
        }

        /// <summary>
        /// Passes the payload to modeParser, which was given this form and the vehicle in the
        /// constructor.
        /// </summary>
        public void parseData(byte[] payload)
        {
            modeParser.parseMode(payload);
        }

        #endregion
    }
}
