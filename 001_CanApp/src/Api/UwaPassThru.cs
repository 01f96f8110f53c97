using System;

namespace CanApp.Api
{
    /// <summary>
    /// Forwards every IPassThru call unchanged to the native J2534 entry points in v3p04P32.dll, so
    /// argument checks and buffer sizing are left to the caller.
    /// </summary>
    class UwaPassThru : IPassThru
    {
     

        /// <summary>
        /// Bit values only mean something within their own table. 0x100 and 0x200 also appear in
        /// filterFlags, where 0x200 stands for a different flag.
        /// </summary>
        private static CanFlags[] connFlags = new CanFlags[]
        {
            /*
            J2534 Plus connFlags
            Name                  Hex value      Function
            CAN_ID_BOTH            0x00000800    Accept both 11-bit and 29-bit incoming CAN Identifiers and match them to the filter 
            CAN_29BIT_ID           0x00000100    Use 29-bit extended addressing for CAN Identifiers
            ISO9141_K_LINE_ONLY    0x00001000    Set the communications physical channel to the K-line circuit only, if supported by the vehicle. 
                                                 Not specifying this flag will leave open the option to use the L-line line in addition to the K-line. For 
                                                 the PassThru device, instruct it to use a dedicated L-line only (HS CAN disabled). 
                                                 For a multiplexed vehicle channel the K-line pins will remain dedicated, and the L-line can optionally be used.           
            ISO9141_NO_CHECKSUM    0x00000200    Do not calculate the checksum on message transmits, and do not validate it on receive for ISO9141-2.             
             */
            new CanFlags(0x00000800,  "CAN_ID_BOTH",           true),
            new CanFlags(0x00000100,  "CAN_29BIT_ID",          false),
            new CanFlags(0x00001000,  "ISO9141_K_LINE_ONLY",   false),
            new CanFlags(0x00000200,  "ISO9141_NO_CHECKSUM",   false)
        };


        private static CanFlags[] filterFlags = new CanFlags[]
        {
            /*
            J2534 Plus filterFlags
            Name                Hex value      Function
            CAN_29BIT_ID         0x00000100    Use 29-bit extended addressing for CAN Identifiers
            ISO15765_ADDR_TYPE   0x00000080    Extended addressing for ISO15765
            ISO15765_FRAME_PAD   0x00000040    Automatically add padding to ISO15765 frames smaller than 8 bytes (Single, First) 
            WAIT_P3_MIN_ONLY     0x00000200    Force the device to wait for the P3 Minimum timer to elapse before transmitting the next message. 
                                               Flag is ignored by J2534 v05.00+. Use PassThruIoctl() with the following parameters to modify the 
                                               timing on devices implementing J2534 v05.00+.
             SCI_MODE            0x00400000    Set device to run in SCI interface mode.
             SCI_TX_VOLTAGE      0x00800000    Set the SCI transmit voltage which controls the output voltage of the battery input for programming. 
                                               If this flag is not set then the battery power source is disabled.
                                               Careful consideration must be used in setting the voltage correctly. Typically, Ford SCI communication is at 12 V 
                                               and Mazda SCI is at 7 V. The programming logic shall control the 7 V versus 12 V SCI transmit voltage based on the 
                                               vehicle manufacturer type.
            */
            new CanFlags(0x00000100,  "CAN_29BIT_ID",           false),
            new CanFlags(0x00000080,  "ISO15765_ADDR_TYPE",     false),
            new CanFlags(0x00000040,  "ISO15765_FRAME_PAD",     false),
            new CanFlags(0x00000200,  "WAIT_P3_MIN_ONLY",       false),
            new CanFlags(0x00400000,  "SCI_MODE",               false),
            new CanFlags(0x00800000,  "SCI_TX_VOLTAGE",         false)
        };


        public string getName()
        {
            return "Volvo UWA020 (88890020)";
        }

        public bool disconnectBug()
        {
            return true;
        }

        /// <summary>
        /// This and getMessageFlags return the shared static array, not a copy, so changing an
        /// element changes it for every instance.
        /// </summary>
        public CanFlags[] getConnFlags()
        {
            return connFlags;
        }

        public CanFlags[] getMessageFlags()
        {
            return filterFlags;
        }

        /// <summary>
        /// The DLL is loaded on the first call to any of these imports, not when the class is
        /// constructed. A missing DLL, or one built for the wrong bitness, therefore fails at that
        /// first call. Every int result is a J2534 status code, with 0 meaning no error.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruOpen(void* pName, int* pDeviceID);

        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruClose(int DeviceID);

        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruConnect(int DeviceID, int ProtocolID, int Flags, int Baudrate, int* pChannelID);

        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruDisconnect(int ChannelID);

        /// <summary>
        /// On entry, *pNumMsgs is the number of PASSTHRU_MSG slots pMsg points to. On return it
        /// holds how many were actually read, which can be fewer when Timeout, in milliseconds,
        /// runs out. The buffer must stay pinned for the whole call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruReadMsgs(int ChannelID, PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout);

        /// <summary>
        /// *pNumMsgs is likewise in/out here: the number of messages offered on entry, the number
        /// sent on return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruWriteMsgs(int ChannelID, PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout);

        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruStartPeriodicMsg(int ChannelID, PASSTHRU_MSG* pMsg, int* pMsgID, int TimeInterval);

        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruStopPeriodicMsg(int ChannelID, int MsgID);

        /// <summary>
        /// J2534 expects pFlowControlMsg to be null for every filter type except a flow control
        /// filter.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruStartMsgFilter(int ChannelID, int FilterType, PASSTHRU_MSG* pMaskMsg, PASSTHRU_MSG* pPatternMsg, PASSTHRU_MSG* pFlowControlMsg, int* pMsgID);

        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruStopMsgFilter(int ChannelID, int MsgID);

        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruSetProgrammingVoltage(int DeviceID, int Pin, int Voltage);

        /// <summary>
        /// J2534 expects each of the three buffers to hold at least 80 bytes, since the DLL writes
        /// null-terminated text into them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruReadVersion(int DeviceID, byte* pFirmwareVersion, byte* pDllVersion, byte* pApiVersion);

        /// <summary>
        /// The same 80-byte minimum applies to the description buffer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruGetLastError(sbyte* pErrorDescription);

        [System.Runtime.InteropServices.DllImport("v3p04P32.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private unsafe static extern int PassThruIoctl(int ChannelID, int IoctlID, void* pInput, void* pOutput);


        public unsafe int X_PassThruOpen(void* pName, int* pDeviceID)
        {
            return PassThruOpen(pName, pDeviceID);  
        }

        public int X_PassThruClose(int DeviceID)
        {
            return PassThruClose(DeviceID);
        }

        /// <summary>
        /// In the default unchecked context these casts keep the bit pattern, so values above
        /// int.MaxValue arrive intact. For example, 0x80000000u becomes -2147483648 here and
        /// reaches the DLL as 0x80000000.
        /// </summary>
        public unsafe int X_PassThruConnect(int DeviceID, int ProtocolID, uint Flags, uint Baudrate, int* pChannelID)
        {
            return PassThruConnect(DeviceID, ProtocolID, (int)Flags, (int)Baudrate, pChannelID);
        }

        public int X_PassThruDisconnect(int ChannelID)
        {
            return PassThruDisconnect(ChannelID);
        }

        public unsafe int X_PassThruReadMsgs(int ChannelID, PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout)
        {
            return PassThruReadMsgs(ChannelID, pMsg, pNumMsgs, Timeout);
        }

        public unsafe int X_PassThruWriteMsgs(int ChannelID, PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout)
        {
            return PassThruWriteMsgs(ChannelID, pMsg, pNumMsgs, Timeout);
        }

        public unsafe int X_PassThruStartPeriodicMsg(int ChannelID, PASSTHRU_MSG* pMsg, int* pMsgID, int TimeInterval)
        {
            return PassThruStartPeriodicMsg(ChannelID, pMsg, pMsgID, TimeInterval);
        }

        public int X_PassThruStopPeriodicMsg(int ChannelID, int MsgID)
        {
            return PassThruStopPeriodicMsg(ChannelID, MsgID);
        }

        public unsafe int X_PassThruStartMsgFilter(int ChannelID, int FilterType, PASSTHRU_MSG* pMaskMsg, PASSTHRU_MSG* pPatternMsg, PASSTHRU_MSG* pFlowControlMsg, int* pMsgID)
        {
            return PassThruStartMsgFilter(ChannelID, FilterType, pMaskMsg, pPatternMsg, pFlowControlMsg, pMsgID);
        }

        public int X_PassThruStopMsgFilter(int ChannelID, int MsgID)
        {
            return PassThruStopMsgFilter(ChannelID, MsgID);
        }

        public int X_PassThruSetProgrammingVoltage(int DeviceID, int Pin, int Voltage)
        {
            return PassThruSetProgrammingVoltage(DeviceID, Pin, Voltage);
        }

        public unsafe int X_PassThruReadVersion(int DeviceID, byte* pFirmwareVersion, byte* pDllVersion, byte* pApiVersion)
        {
            return PassThruReadVersion(DeviceID, pFirmwareVersion, pDllVersion, pApiVersion);
        }

        public unsafe int X_PassThruGetLastError(sbyte* pErrorDescription)
        {
            return PassThruGetLastError(pErrorDescription);
        }

        public unsafe int X_PassThruIoctl(int ChannelID, int IoctlID, void* pInput, void* pOutput)
        {
            return PassThruIoctl(ChannelID, IoctlID, pInput, pOutput);
        }
    }
}
