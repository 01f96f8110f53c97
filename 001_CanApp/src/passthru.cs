/*
 * Declares the unmanaged message, byte array and configuration structures, plus IPassThru, whose
 * X_PassThru methods take pointers to these structures and to int values. It also has calls that
 * report a name and the supported connection and message flags.
 */
using System;
using System.Threading;
using CanApp.Obd2;

/// <summary>
/// The fixed Data array is stored inline, so the struct is one contiguous block and a PASSTHRU_MSG*
/// reaches the header fields and the data bytes together.
/// </summary>
public struct PASSTHRU_MSG
{
    public int ProtocolID;
    public int RxStatus;
    public int TxFlags;
    public int Timestamp;
    public int DataSize;
    public int ExtraDataIndex;
    unsafe public fixed byte Data[4128];
}

/// <summary>
/// The fixed buffer keeps the bytes inline with the count, so the whole struct can be passed by
/// address.
/// </summary>
public unsafe struct SBYTE_ARRAY
{
    public uint bytes;
    public fixed byte data[64];
}

public struct SCONFIG
{
    public uint Parameter;
    public uint Value;
}

public unsafe struct SCONFIG_LIST
{
    public uint NumOfParams;
    /// <summary>
    /// Holds a raw pointer rather than an array, so the SCONFIG memory it refers to has to stay
    /// pinned or unmanaged while it is used.
    /// </summary>
    public SCONFIG* ConfigPtr;
}

namespace CanApp
{
    public interface IPassThru
    {
        string getName();
        bool disconnectBug();

        #region Flags information
        CanFlags[] getConnFlags();
        CanFlags[] getMessageFlags();
        #endregion Flags information

        /// <summary>
        /// Results such as the device ID come back through pointer arguments, so callers pass
        /// addresses of locals or fixed buffers.
        /// </summary>
        unsafe int X_PassThruOpen(void* pName, int* pDeviceID);
        int X_PassThruClose(int DeviceID);
        unsafe int X_PassThruConnect(int DeviceID, int ProtocolID, uint Flags, uint Baudrate, int* pChannelID);
        int X_PassThruDisconnect(int ChannelID);
        unsafe int X_PassThruReadMsgs(int ChannelID, PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout);
        unsafe int X_PassThruWriteMsgs(int ChannelID, PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout);
        unsafe int X_PassThruStartPeriodicMsg(int ChannelID, PASSTHRU_MSG* pMsg, int* pMsgID, int TimeInterval);
        int X_PassThruStopPeriodicMsg(int ChannelID,int MsgID);
        unsafe int X_PassThruStartMsgFilter(int ChannelID, int FilterType, PASSTHRU_MSG* pMaskMsg, PASSTHRU_MSG* pPatternMsg, PASSTHRU_MSG* pFlowControlMsg, int* pMsgID);
        int X_PassThruStopMsgFilter(int ChannelID, int MsgID);
        int X_PassThruSetProgrammingVoltage(int DeviceID, int Pin, int Voltage);
        unsafe int X_PassThruReadVersion(int DeviceID, byte* pFirmwareVersion, byte* pDllVersion, byte* pApiVersion);
        unsafe int X_PassThruGetLastError(sbyte* pErrorDescription);
        unsafe int X_PassThruIoctl(int ChannelID, int IoctlID, void *pInput, void* pOutput);
    }
}
