/*
 * Wraps a pass-through device driver interface so the rest of the program can open a device,
 * connect a channel and send, receive, filter and configure messages, with each driver call and
 * its result logged through the parent window. The static getInterfaces probes the fixed set of
 * known drivers and returns the ones that answer. An instance holds a DeviceID set by
 * Gl_PassThruOpen and a ChannelID set by Gl_PassThruConnect. Device-level calls use the first and
 * channel-level calls the second, so Open must come before Connect, and Connect before filter,
 * read, write and most ioctl calls. After each logged call the driver's last error text is stored
 * in lastError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CanApp.Api
{
    unsafe public partial class PassThruGlue
    {
        /// <summary>
        /// The same driver instances are shared by all callers, and getInterfaces hands back a
        /// subset of these exact objects rather than new ones.
        /// </summary>
        private static IPassThru[] interfaces = new IPassThru[] { new TactrixPassThru(), new UwaPassThru() };

        // connect flags
        public static class connflags
        {
            /// <summary>
            /// Connect flags are bit masks that can be combined with |; for example CAN_29BIT_ID |
            /// CAN_ID_BOTH gives 0x900.
            /// </summary>
            public const int CAN_29BIT_ID = 0x00000100; // 29bit identifier
            public const int ISO9141_NO_CHECKSUM = 0x00000200;
            public const int CAN_ID_BOTH = 0x00000800;
            public const int ISO9141_K_LINE_ONLY = 0x00001000;
            public const int SNIFF_MODE = 0x10000000;
            public const int ISO9141_FORD_HEADER = 0x20000000;
            public const int ISO9141_NO_CHECKSUM_DT = 0x40000000;
        }

        // filter types
        public static class filters
        {
            /// <summary>
            /// Unlike the flag classes, these are plain enumerated values 1 to 3, not bits to be
            /// combined.
            /// </summary>
            public const int PASS_FILTER = 0x00000001;
            public const int BLOCK_FILTER = 0x00000002;
            public const int FLOW_CONTROL_FILTER = 0x00000003;
        }

        // write flags
        public static class txflags
        {
            public const int ISO15765_FRAME_PAD = 0x00000040; // ISO/ISO15765 Layer specific flags
            public const int ISO15765_ADDR_TYPE = 0x00000080;
            /// <summary>
            /// Same bit value as connflags.CAN_29BIT_ID, but meant for per-message flags rather
            /// than the connect call.
            /// </summary>
            public const int CAN_29BIT_ID = 0x00000100; // 29bit identifier
            public const int WAIT_P3_MIN_ONLY = 0x00000200;

            public const int SCI_MODE = 0x00400000;
            public const int SCI_TX_VOLTAGE = 0x00800000;
        }

        // read flags
        public static class rxflags
        {
            /// <summary>
            /// Bit masks to test against a received message's flags with &amp;.
            /// </summary>
            public const int TX_MSG_TYPE = 0x00000001;
            public const int START_OF_MESSAGE = 0x00000002;
            public const int RX_BREAK = 0x00000004;
            public const int TX_DONE = 0x00000008;
            public const int ISO15765_PADDING_ERROR = 0x00000010;
            public const int ISO15765_ADDR_TYPE = 0x00000080;
        }

        private CanMain parent;

        /// <summary>
        /// Returned by Gl_PassThruReadMsgs instead of a driver status when ChannelID is still -1.
        /// </summary>
        public const int NO_CHANNEL = -767;
        /// <summary>
        /// Returned by Gl_PassThruReadMsgs instead of a driver status when the driver call throws
        /// anything other than ThreadAbortException.
        /// </summary>
        public const int READ_FAIL = -757;

        /// <summary>
        /// -1 means no device has been opened yet; Gl_PassThruOpen has the driver write the real
        /// handle straight into this field.
        /// </summary>
        private int DeviceID = -1;
        /// <summary>
        /// -1 means no channel is connected; Gl_PassThruDisconnect puts it back to -1 whether or
        /// not its driver call succeeds.
        /// </summary>
        private int ChannelID = -1;
        private IPassThru passThruInterface = null;

        /// <summary>
        /// Refreshed after every logged driver call; the Ioctl helpers below do not update it.
        /// </summary>
        public string lastError { get; private set; }

        /// <summary>
        /// The probe opens and at once closes the device, so Gl_PassThruOpen must still be called
        /// before use. A nonzero probe result only shows a message box, and any exception, such as
        /// a missing driver library, is caught and shown with its message, so construction itself
        /// never fails.
        /// </summary>
        public PassThruGlue(IPassThru passThruInterface, CanMain parent)
        {
            this.passThruInterface = passThruInterface;
            this.parent = parent;
            try
            {
                if (probeDevice(passThruInterface) != 0)
                {
                    MessageBox.Show("No device found.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("No driver found.\r\n\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Each known driver is probed in turn. One that opens with status 0 is returned and logged
        /// at level 3, one whose open fails is logged at level 4, and one whose library cannot be
        /// loaded is logged at level 4 and skipped. Other exception types are not caught and leave
        /// this method.
        /// </summary>
        public static IPassThru[] getInterfaces(CanMain main)
        {
            List<IPassThru> ret = new List<IPassThru>();
            for (int i = 0; i < interfaces.Length; i++)
            {
                try
                {
                    if (probeDevice(interfaces[i]) == 0)
                    {
                        ret.Add(interfaces[i]);
                        main.appendText("Found Device: " + interfaces[i].getName() + "\r\n", 3);
                    }
                    else
                    {
                        main.appendText("Found Driver but no Device: " + interfaces[i].getName() + "\r\n", 4);
                    }
                }
                catch (System.DllNotFoundException ex)
                {
                    main.appendText("No Driver installed for: " + interfaces[i].getName() + "\r\n" + ex.Message + "\r\n", 4);
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Opens the device with a null name and closes it again straight away, returning only the
        /// open status. Close is called even when open failed. DeviceID is a local variable, so its
        /// address can be taken without fixed.
        /// </summary>
        private static int probeDevice(IPassThru passThruInterface)
        {
            int retval = 0;
            int DeviceID = -1;
            unsafe
            {
                int* pDeviceID = &DeviceID;
                retval = passThruInterface.X_PassThruOpen(null, pDeviceID);
                passThruInterface.X_PassThruClose(DeviceID);
            }
            return retval;
        }

        public string getName()
        {
            return passThruInterface.getName();
        }

        public CanFlags[] getConnFlags()
        {
            return passThruInterface.getConnFlags();
        }

        public CanFlags[] getMessageFlags()
        {
            return passThruInterface.getMessageFlags();
        }

        /// <summary>
        /// Forwards the driver's own answer with no logging or state change.
        /// </summary>
        public bool disconnectBug()
        {
            return passThruInterface.disconnectBug();
        }

        public int Gl_PassThruOpen()
        {
            int retval = 0;

            unsafe
            {
                // The field lives inside a heap object, so it must be pinned with fixed while the
                // driver writes the new device handle through the pointer.
                fixed (int* pDeviceID = &this.DeviceID)
                {
                    parent.appendText("PassThruOpen(null, out DeviceID)\r\n", 1);
                    retval = passThruInterface.X_PassThruOpen(null, pDeviceID);
                    this.lastError = Gl_PassThruGetLastError();
                    parent.appendText("PassThruOpen; ret=" + retval +
                                             ", DeviceID=" + this.DeviceID +
                                             ", statusText='" + this.lastError + "'\r\n", 1);
                }
            }

            return retval;
        }

        /// <summary>
        /// Disconnects any open channel first, so ChannelID is -1 after Close even if the close
        /// call itself fails.
        /// </summary>
        public int Gl_PassThruClose()
        {
            this.Gl_PassThruDisconnect();

            parent.appendText("PassThruClose(" + DeviceID + ")\r\n", 1);
            int retval = passThruInterface.X_PassThruClose(DeviceID);
            this.lastError = Gl_PassThruGetLastError();
            parent.appendText("PassThruClose; ret=" + retval +
                                     ", statusText='" + this.lastError + "'\r\n", 1);
            return retval;
        }

        public int Gl_PassThruConnect(int ProtocolID, uint Flags, uint Baudrate)
        {
            int retval = 0;

            unsafe
            {
                // Pinned for the same reason as DeviceID in Gl_PassThruOpen; the driver writes the
                // new channel handle into this field.
                fixed (int* pChannelID = &this.ChannelID)
                {
                    parent.appendText("PassThruConnect(" + DeviceID + ", " + ProtocolID + ", " + Flags + ", " + (Baudrate) + ", out Channel ID)\r\n", 1);
                    retval = passThruInterface.X_PassThruConnect(DeviceID, ProtocolID, Flags, Baudrate, pChannelID);
                    this.lastError = Gl_PassThruGetLastError();
                    parent.appendText("PassThruConnect; ret=" + retval + ", ChannelID=" + this.ChannelID + ", statusText='" + this.lastError + "'\r\n", 1);
                }
            }
            return retval;
        }

        public int Gl_PassThruDisconnect()
        {
            int retval = 0;

            // With no connected channel the driver is not called, and 0 is returned.
            if (this.ChannelID >= 0)
            {
                parent.appendText("PassThruDisconnect(" + DeviceID + ")\r\n", 1);
                retval = passThruInterface.X_PassThruDisconnect(ChannelID);
                this.lastError = Gl_PassThruGetLastError();
                parent.appendText("PassThruDisconnect; ret=" + retval + 
                                                       ", statusText='" + this.lastError + "'\r\n", 1);
            }
            this.ChannelID = -1;
            return retval;
        }

        unsafe public int Gl_PassThruStartMsgFilter(int FilterType, PASSTHRU_MSG* pMaskMsg, PASSTHRU_MSG* pPatternMsg, PASSTHRU_MSG* pFlowControlMsg, out int msgId)
        {
            int retval = 0;
            // msgId is an out parameter that may refer to heap memory, so it is pinned before its
            // address is given to the driver.
            fixed (int* pMsgId = &msgId)
            {
                parent.appendText("PassThruStartMsgFilter(" + ChannelID + ", " + FilterType + ", MaskMsg, PatternMsg, FlowMsg, out MsgId)\r\n", 1);
                retval = passThruInterface.X_PassThruStartMsgFilter(ChannelID, FilterType, pMaskMsg, pPatternMsg, pFlowControlMsg, pMsgId);
                this.lastError = Gl_PassThruGetLastError();
                parent.appendText("PassThruStartMsgFilter; ret=" + retval + ", MsgId=" + msgId + ", statusText='" + this.lastError + "'\r\n", 1);
            }
            // The three filter messages are logged only when the driver accepted the filter.
            if (retval == 0)
            {
                printMsgData(parent, "MaskMsg", pMaskMsg);
                printMsgData(parent, "PatternMsg", pPatternMsg);
                printMsgData(parent, "FlowControlMsg", pFlowControlMsg);
            }
            return retval;
        }

        public int Gl_PassThruStopMsgFilter(int msgId)
        {
            parent.appendText("PassThruStopMsgFilter(" + ChannelID + ", " + msgId + ")\r\n", 1);
            int retval = passThruInterface.X_PassThruStopMsgFilter(ChannelID, msgId);
            this.lastError = Gl_PassThruGetLastError();
            parent.appendText("PassThruStopMsgFilter; ret=" + retval + ", MsgId=" + msgId + ", statusText='" + this.lastError + "'\r\n", 1);
            return retval;
        }

        unsafe private string Gl_PassThruGetLastError()
        {
            // A 512-byte buffer for the driver to fill with a zero-terminated message.
            sbyte[] ba = new sbyte[512];
            string strz = "";

            fixed (sbyte* pStr = ba)
            {
                *pStr = 0;
                if (passThruInterface.X_PassThruGetLastError(pStr) != 0)
                {
                    // A failed lookup is stored as this marker text rather than thrown, so callers
                    // always get a string.
                    strz = " * PassThruGetLastError() FAILED! * ";
                }
                else
                {
                    // new string(sbyte*) reads up to the first zero byte of the buffer.
                    strz = new string(pStr);
                }
            }
            return strz;
        }

        /// <summary>
        /// *pNumMsgs is both input and output: it holds the number of messages asked for before the
        /// call and the number received after it, and both values are logged. Only this call checks
        /// for a missing channel before going to the driver.
        /// </summary>
        unsafe public int Gl_PassThruReadMsgs(PASSTHRU_MSG* pMsg, int *pNumMsgs, int Timeout)
        {
            int ret = 0;

            if (ChannelID == -1)
            {
                return NO_CHANNEL;
            }
            try
            {
                parent.appendText("PassThruReadMsgs(" + ChannelID + ", out Msg, " + *pNumMsgs + ", " + Timeout + ")\r\n", 1);
                ret = passThruInterface.X_PassThruReadMsgs(ChannelID, pMsg, pNumMsgs, Timeout);
                this.lastError = Gl_PassThruGetLastError();
                parent.appendText("PassThruReadMsgs; ret=" + ret + ", NumMsgs=" + *pNumMsgs + ", statusText='" + this.lastError + "'\r\n", 1);
                // Only the message at pMsg is passed for logging, and only on success.
                if (ret == 0)
                {
                    printMsgData(parent, "rxMsg", pMsg);
                }
            }
            catch (ThreadAbortException e)
            {
                throw;
            }
            catch (Exception e)
            {
                parent.appendText("Exception! Message=" + e.Message + "\r\n", 5);
                ret = READ_FAIL;
            }
            return ret;
        }

        /// <summary>
        /// Uses ChannelID without checking it, unlike Gl_PassThruReadMsgs, so it depends on a prior
        /// successful Gl_PassThruConnect.
        /// </summary>
        unsafe public int Gl_PassThruWriteMsgs(PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout)
        {
            parent.appendText("PassThruWriteMsgs(" + ChannelID + ", Msg, " + *pNumMsgs + ", " + Timeout + ")\r\n", 1);
            int retval = passThruInterface.X_PassThruWriteMsgs(ChannelID, pMsg, pNumMsgs, Timeout);
            this.lastError = Gl_PassThruGetLastError();
            parent.appendText("PassThruWriteMsgs; ret=" + retval + ", statusText='" + this.lastError + "'\r\n", 1);
            if (retval == 0)
            {
                printMsgData(parent, "txMsg", pMsg);
            }
            return retval;
        }

        /// <summary>
        /// The driver writes the new periodic message ID through pMsgID. That ID is what
        /// Gl_PassThruStopPeriodicMsg takes later.
        /// </summary>
        unsafe public int Gl_PassThruStartPeriodicMsg(PASSTHRU_MSG* pMsg, int *pMsgID, int TimeInterval)
        {
            parent.appendText("PassThruStartPeriodicMsg(" + ChannelID + ", Msg, out MsgID, " + TimeInterval + ")\r\n", 1);
            int retval = passThruInterface.X_PassThruStartPeriodicMsg(ChannelID, pMsg, pMsgID, TimeInterval);
            this.lastError = Gl_PassThruGetLastError();
            parent.appendText("PassThruStartPeriodicMsg; ret=" + retval + ", MsgId=" + (*pMsgID) + ", statusText='" + this.lastError + "'\r\n", 1);
            if (retval == 0)
            {
                printMsgData(parent, "txPeriodicMsg", pMsg);
            }
            return retval;
        }

        public int Gl_PassThruStopPeriodicMsg(int MsgID)
        {
            parent.appendText("PassThruStopPeriodicMsg(" + ChannelID + ", " + MsgID + ")\r\n", 1);
            int retval = passThruInterface.X_PassThruStopPeriodicMsg(ChannelID, MsgID);
            this.lastError = Gl_PassThruGetLastError();
            parent.appendText("PassThruStopPeriodicMsg; ret=" + retval + ", statusText='" + this.lastError + "'\r\n", 1);
            return retval;
        }

        public int Gl_PassThruSetProgrammingVoltage(int Pin, int Voltage)
        {
            parent.appendText("PassThruSetProgrammingVoltage(" + ChannelID + ", " + Pin + ", " + Voltage + ")\r\n", 1);
            // Programming voltage is set on the device handle, not on the channel.
            int retval = passThruInterface.X_PassThruSetProgrammingVoltage(DeviceID, Pin, Voltage);
            this.lastError = Gl_PassThruGetLastError();
            parent.appendText("PassThruSetProgrammingVoltage; ret=" + retval + ", statusText='" + this.lastError + "'\r\n", 1);
            return retval;
        }

        /// <summary>
        /// Counts bytes up to the first zero or to the end of the array; for {0x31, 0x2E, 0x30,
        /// 0x00, 0x20} the result is 3.
        /// </summary>
        private int strlen(byte[] ba)
        {
            int length = 0;

            while (length < ba.Length && ba[length] != 0)
                length++;
            return length;
        }

        public int Gl_PassThruReadVersion(out string ApiVersion, out string DllVersion, out string FirmwareVersion)
        {
            int retval = 0;
            // Space-filled strings are used only to get fixed-size byte buffers for the driver to
            // write into.
            string apiVersion = "                                                                                  ";
            string dllVersion = "                                                                                  ";
            string firmwareVersion = "                                                                                  ";

            byte[] ba1 = System.Text.Encoding.UTF8.GetBytes(apiVersion);
            byte[] ba2 = System.Text.Encoding.UTF8.GetBytes(dllVersion);
            byte[] ba3 = System.Text.Encoding.UTF8.GetBytes(firmwareVersion);

            fixed (byte* pApiVersion = ba1, pDllVersion = ba2, pFirmwareVersion = ba3)
            {
                // The driver takes the three buffers in firmware, DLL, API order, the reverse of
                // this method's out parameters.
                retval = passThruInterface.X_PassThruReadVersion(DeviceID, pFirmwareVersion, pDllVersion, pApiVersion);
                // Each result is trimmed at the first zero byte of its buffer, so unused trailing
                // spaces after the driver's terminator are dropped.
                ApiVersion = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("iso-8859-1"), System.Text.Encoding.UTF8, ba1), 0, strlen(ba1));
                DllVersion = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("iso-8859-1"), System.Text.Encoding.UTF8, ba2), 0, strlen(ba2));
                FirmwareVersion = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("iso-8859-1"), System.Text.Encoding.UTF8, ba3), 0, strlen(ba3));
            }
            return retval;
        }

        /// <summary>
        /// Raw ioctl on the channel handle, with no logging and no update of lastError.
        /// </summary>
        unsafe public int  Gl_PassThruIoctl( int IoctlID, void *pInput, void*pOutput)
        {
            return passThruInterface.X_PassThruIoctl(ChannelID, IoctlID, pInput, pOutput);
        }


        public int IoctlSetDataRate(uint value)
        {
            return IoctlSetParameter(IoctlParameter.DATA_RATE, value);
        }

        public int IoctlSetLoopback(bool state)
        {
            return IoctlSetParameter(IoctlParameter.LOOPBACK, (uint)(state ? 1 : 0));
        }

        public int IoctlSetNodeAddress(uint value)
        {
            // Only the low 8 bits are kept; 0x1F3 is sent as 0xF3.
            return IoctlSetParameter(IoctlParameter.NODE_ADDRESS, value & 0x000000FF);
        }

        public int IoctlSetNetworkLine(uint value)
        {
            // Only the low 2 bits are kept; 5 is sent as 1.
            return IoctlSetParameter(IoctlParameter.NETWORK_LINE, value & 0x00000003);
        }

        /// <summary>
        /// Builds a one-entry parameter list on the stack that points at a single local parameter.
        /// Both are locals, so their addresses stay valid without fixed, but only for the length of
        /// this call.
        /// </summary>
        unsafe public int IoctlSetParameter(uint parameter, uint value)
        {
            SCONFIG param;
            SCONFIG_LIST paramList;

            SCONFIG *pParam = &param;

            param.Parameter = parameter;
            param.Value = value;

            paramList.NumOfParams = 1;
            paramList.ConfigPtr = pParam;

            SCONFIG_LIST* pParamList = &paramList;
            return passThruInterface.X_PassThruIoctl(ChannelID, 2, (void*)pParamList, null);
        }

        unsafe public int IoctlGetParameter(uint parameter, out uint value)
        {
            SCONFIG param;
            SCONFIG_LIST paramList;

            SCONFIG* pParam = &param;

            param.Parameter = parameter;
            param.Value = 0;

            paramList.NumOfParams = 1;
            paramList.ConfigPtr = pParam;

            SCONFIG_LIST* pParamList = &paramList;
            // Same one-entry list as IoctlSetParameter; the driver writes the value through
            // ConfigPtr into param, which is read back after the call.
            int retval = passThruInterface.X_PassThruIoctl(ChannelID, 1, (void*)pParamList, null);
            value = param.Value;
            return retval;
        }

        unsafe public int IoctlReadVbatt(out uint value)
        {
            uint _value;
            uint* pValue = &_value;
            // Battery voltage is read on the device handle, so it works before any channel is
            // connected.
            int ret = passThruInterface.X_PassThruIoctl(DeviceID, 3, null, (void*)pValue);
            value = _value;
            return ret;
        }

        unsafe public int IoctlFiveBaudInit(uint target, out uint keyword1, out uint keyword2)
        {
            // The target buffer carries one byte, the low 8 bits of target, and the keyword buffer
            // holds two zeroed bytes for the driver to fill.
            SBYTE_ARRAY targetBuffer = new SBYTE_ARRAY();
            SBYTE_ARRAY keywordBuffer = new SBYTE_ARRAY();

            targetBuffer.bytes = 1;
            targetBuffer.data[0] = (byte)(target & 0xFF);

            keywordBuffer.bytes = 2;
            keywordBuffer.data[0] = 0;
            keywordBuffer.data[1] = 0;

            SBYTE_ARRAY* pTargetBuffer = &targetBuffer;
            SBYTE_ARRAY* pKeywordBuffer = &keywordBuffer;

            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 4, (void*)pTargetBuffer, (void*)pKeywordBuffer);
            // Each keyword is masked to a single byte, so both results lie in 0 to 255.
            keyword1 = (uint)(keywordBuffer.data[0] & 0xFF);
            keyword2 = (uint)(keywordBuffer.data[1] & 0xFF);
            return ret;
        }

        unsafe public int IoctlFastInit(uint protocol, uint srcaddress, out PASSTHRU_MSG result)
        {
            // A four-byte request with the low byte of srcaddress at index 2; the output message
            // starts with DataSize 0 for the driver to fill.
            PASSTHRU_MSG inputMsg
                = new PASSTHRU_MSG();
            inputMsg.ProtocolID = (int)protocol;
            inputMsg.TxFlags = 0;
            inputMsg.DataSize = 4;
            inputMsg.Data[0] = 0xC1;
            inputMsg.Data[1] = 0x33;
            inputMsg.Data[2] = (byte)(srcaddress & 0xFF);
            inputMsg.Data[3] = 0x81;

            PASSTHRU_MSG outputMsg = new PASSTHRU_MSG();
            outputMsg.ProtocolID = 0;
            outputMsg.TxFlags = 0;
            outputMsg.DataSize = 0;

            PASSTHRU_MSG* pInputMsg  = &inputMsg;
            PASSTHRU_MSG* pOutputMsg = &outputMsg;

            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 5, (void*)pInputMsg, (void*)pOutputMsg);
            // The whole output struct is copied to result after the call, whatever status the
            // driver returns.
            result = outputMsg;
            return ret;
        }

        unsafe public int IoctlClearTxBuffer()
        {
            // The clear operations here and below differ only in the ioctl ID; none passes input
            // or output.
            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 7, null, null);
            return ret;
        }

        unsafe public int IoctlClearRxBuffer()
        {
            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 8, null, null);
            return ret;
        }

        unsafe public int IoctlClearPeriodicMsgs()
        {
            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 9, null, null);
            return ret;
        }

        unsafe public int IoctlClearMsgFilters()
        {
            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 10, null, null);
            return ret;
        }

        unsafe public int IoctlClearFunctMsgLookupTable()
        {
            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 11, null, null);
            return ret;
        }

        unsafe public int IoctlAddToFunctMsgLookupTable(uint address)
        {
            // A one-byte buffer holding the low 8 bits of address; 0x1F3 is sent as 0xF3.
            SBYTE_ARRAY buffer = new SBYTE_ARRAY();

            buffer.bytes = 1;
            buffer.data[0] = (byte)(address & 0xFF);

            SBYTE_ARRAY* pBuffer = &buffer;

            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 12, (void*)pBuffer, null);
            return ret;
        }

        unsafe public int IoctlDeleteFromFunctMsgLookupTable(uint address)
        {
            // Same one-byte buffer as the add operation; only the ioctl ID differs.
            SBYTE_ARRAY buffer = new SBYTE_ARRAY();

            buffer.bytes = 1;
            buffer.data[0] = (byte)(address & 0xFF);

            SBYTE_ARRAY* pBuffer = &buffer;

            int ret = passThruInterface.X_PassThruIoctl(ChannelID, 13, (void*)pBuffer, null);
            return ret;
        }

        unsafe public int IoctlReadProgVoltage(out uint value)
        {
            uint _value;
            uint* pValue = &_value;
            // Like IoctlReadVbatt, this reads on the device handle rather than the channel.
            int ret = passThruInterface.X_PassThruIoctl(DeviceID, 14, null, (void*)pValue);
            value = _value;
            return ret;
        }
    }
}
