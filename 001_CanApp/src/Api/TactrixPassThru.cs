/*
 * Exposes a native vehicle-interface pass-thru library through IPassThru. Each X_ method forwards
 * its arguments to a private P/Invoke declaration, bound by entry point to the DLL named in its
 * attribute, and returns that function's integer status unchanged. No per-instance state is kept.
 * The only shared data are the two static flag tables returned by getConnFlags and
 * getMessageFlags. Callers pass raw pointers, so every buffer must stay fixed in memory and be
 * large enough for the whole call.
 */
using System;
using System.Runtime.InteropServices;

namespace CanApp.Api
{
	/// <summary>
	/// Has no instance fields, so every instance behaves identically and hands out the same static
	/// flag arrays.
	/// </summary>
	class TactrixPassThru : IPassThru
	{
		public string getName()
		{
			return "Tactrix Openport Driver.";
		}
		/// <summary>
		/// Always false for this driver; the value does not depend on any device or channel.
		/// </summary>
		public bool disconnectBug()
		{
			return false;
		}

		/// <summary>
		/// Returns the static array itself, not a copy, so changing an element changes it for every
		/// later caller and every instance.
		/// </summary>
		public CanFlags[] getConnFlags() { return connFlags; }
		public CanFlags[] getMessageFlags() { return filterFlags; }

		[DllImport("op20pt32.dll", EntryPoint = "PassThruOpen")]
		private static extern unsafe int PassThruOpen(void* pName, int* pDeviceID);
		/// <summary>
		/// The pointers pass straight through; nothing here checks them or keeps them alive after
		/// the call.
		/// </summary>
		public unsafe int X_PassThruOpen(void* pName, int* pDeviceID)
		{
			return PassThruOpen(pName, pDeviceID);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruClose")]
		private static extern int PassThruClose(int DeviceID);
		public int X_PassThruClose(int DeviceID)
		{
			return PassThruClose(DeviceID);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruConnect")]
		private static extern unsafe int PassThruConnect(int DeviceID, int ProtocolID,
			int Flags, int Baudrate, int* pChannelID);
		/// <summary>
		/// Flags and Baudrate arrive as uint and are cast to int, which in the default unchecked
		/// context keeps all 32 bits. For example, 0x80000000 becomes int.MinValue with the same
		/// bit pattern.
		/// </summary>
		public unsafe int X_PassThruConnect(int DeviceID, int ProtocolID, uint Flags, uint Baudrate, int* pChannelID)
		{
			return PassThruConnect(DeviceID, ProtocolID, (int)Flags, (int)Baudrate, pChannelID);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruDisconnect")]
		private static extern int PassThruDisconnect(int ChannelID);
		public int X_PassThruDisconnect(int ChannelID)
		{
			return PassThruDisconnect(ChannelID);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruReadMsgs")]
		private static extern unsafe int PassThruReadMsgs(int ChannelID, PASSTHRU_MSG* pMsg,
			int* pNumMsgs, int Timeout);
		/// <summary>
		/// No bounds check is added: the buffer behind pMsg and the count behind pNumMsgs reach the
		/// native code exactly as given.
		/// </summary>
		public unsafe int X_PassThruReadMsgs(int ChannelID, PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout)
		{
			return PassThruReadMsgs(ChannelID, pMsg, pNumMsgs, Timeout);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruWriteMsgs")]
		private static extern unsafe int PassThruWriteMsgs(int ChannelID, PASSTHRU_MSG* pMsg,
			int* pNumMsgs, int Timeout);
		public unsafe int X_PassThruWriteMsgs(int ChannelID, PASSTHRU_MSG* pMsg, int* pNumMsgs, int Timeout)
		{
			return PassThruWriteMsgs(ChannelID, pMsg, pNumMsgs, Timeout);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruStartPeriodicMsg")]
		private static extern unsafe int PassThruStartPeriodicMsg(int ChannelID, PASSTHRU_MSG* pMsg,
			int* pMsgID, int TimeInterval);
		/// <summary>
		/// The ID written through pMsgID is the value X_PassThruStopPeriodicMsg later takes as
		/// MsgID.
		/// </summary>
		public unsafe int X_PassThruStartPeriodicMsg(int ChannelID, PASSTHRU_MSG* pMsg, int* pMsgID, int TimeInterval)
		{
			return PassThruStartPeriodicMsg(ChannelID, pMsg, pMsgID, TimeInterval);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruStopPeriodicMsg")]
		private static extern int PassThruStopPeriodicMsg(int ChannelID, int MsgID);
		public int X_PassThruStopPeriodicMsg(int ChannelID, int MsgID)
		{
			return PassThruStopPeriodicMsg(ChannelID, MsgID);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruStartMsgFilter")]
		private static extern unsafe int PassThruStartMsgFilter(int ChannelID, int FilterType,
			PASSTHRU_MSG* pMaskMsg, PASSTHRU_MSG* pPatternMsg, PASSTHRU_MSG* pFlowControlMsg, int* pMsgID);
		/// <summary>
		/// All three message pointers and pMsgID are forwarded unchanged; the value written through
		/// pMsgID is what X_PassThruStopMsgFilter takes.
		/// </summary>
		public unsafe int X_PassThruStartMsgFilter(int ChannelID, int FilterType,
			PASSTHRU_MSG* pMaskMsg, PASSTHRU_MSG* pPatternMsg, PASSTHRU_MSG* pFlowControlMsg, int* pMsgID)
		{
			return PassThruStartMsgFilter(ChannelID, FilterType, pMaskMsg, pPatternMsg, pFlowControlMsg, pMsgID);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruStopMsgFilter")]
		private static extern int PassThruStopMsgFilter(int ChannelID, int MsgID);
		public int X_PassThruStopMsgFilter(int ChannelID, int MsgID)
		{
			return PassThruStopMsgFilter(ChannelID, MsgID);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruSetProgrammingVoltage")]
		private static extern int PassThruSetProgrammingVoltage(int DeviceID, int Pin, int Voltage);
		public int X_PassThruSetProgrammingVoltage(int DeviceID, int Pin, int Voltage)
		{
			return PassThruSetProgrammingVoltage(DeviceID, Pin, Voltage);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruReadVersion")]
		private static extern unsafe int PassThruReadVersion(int DeviceID, byte* pFirmwareVersion,
			byte* pDllVersion, byte* pApiVersion);
		/// <summary>
		/// Three separate byte buffers are passed with no length, so the caller must size each one
		/// for what the native side writes.
		/// </summary>
		public unsafe int X_PassThruReadVersion(int DeviceID, byte* pFirmwareVersion,
			byte* pDllVersion, byte* pApiVersion)
		{
			return PassThruReadVersion(DeviceID, pFirmwareVersion, pDllVersion, pApiVersion);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruGetLastError")]
		private static extern unsafe int PassThruGetLastError(sbyte* pErrorDescription);
		/// <summary>
		/// Takes a signed-byte pointer with no length, so the caller supplies and sizes the buffer.
		/// </summary>
		public unsafe int X_PassThruGetLastError(sbyte* pErrorDescription)
		{
			return PassThruGetLastError(pErrorDescription);
		}


		[DllImport("op20pt32.dll", EntryPoint = "PassThruIoctl")]
		private static extern unsafe int PassThruIoctl(int ChannelID, int IoctlID, void* pInput, void* pOutput);
		/// <summary>
		/// pInput and pOutput are untyped, so the caller must choose a layout that matches the
		/// IoctlID being sent.
		/// </summary>
		public unsafe int X_PassThruIoctl(int ChannelID, int IoctlID, void* pInput, void* pOutput)
		{
			return PassThruIoctl(ChannelID, IoctlID, pInput, pOutput);
		}


		#region Defines
		// PassThruConnect flags
		private const uint CAN_29BIT_ID = 0x00000100;
		/// <summary>
		/// Each connect constant is a single, distinct bit. Any set of them can therefore be
		/// combined with | and tested with &amp; without overlap.
		/// </summary>
		private const uint ISO9141_NO_CHECKSUM = 0x00000200;
		private const uint CAN_ID_BOTH = 0x00000800;
		private const uint ISO9141_K_LINE_ONLY = 0x00001000;
		private const uint SNIFF_MODE = 0x10000000;
		private const uint ISO9141_FORD_HEADER = 0x20000000;
		private const uint ISO9141_NO_CHECKSUM_DT = 0x40000000;
		/// <summary>
		/// The order of entries here is the order getConnFlags returns them. Each entry pairs a bit
		/// with its display name and a boolean passed to CanFlags.
		/// </summary>
		private static CanFlags[] connFlags = {
			new CanFlags(SNIFF_MODE, "SNIFF_MODE", true),
			new CanFlags(CAN_ID_BOTH, "CAN_ID_BOTH", true),
			new CanFlags(CAN_29BIT_ID, "CAN_29BIT_ID", false),
			new CanFlags(ISO9141_K_LINE_ONLY, "ISO9141_K_LINE_ONLY", false),
			new CanFlags(ISO9141_NO_CHECKSUM, "ISO9141_NO_CHECKSUM", false),
			new CanFlags(ISO9141_NO_CHECKSUM_DT, "ISO9141_NO_CHECKSUM_DT", false),
			new CanFlags(ISO9141_FORD_HEADER, "ISO9141_FORD_HEADER", false)};


		// Filter flags
		private const uint ISO15765_ADDR_TYPE = 0x00000080;
		/// <summary>
		/// These message bits are kept in a separate table from the connect bits. WAIT_P3_MIN_ONLY
		/// has the same value as ISO9141_NO_CHECKSUM, so a bit must be read against the table it
		/// came from.
		/// </summary>
		private const uint ISO15765_FRAME_PAD = 0x00000040;
		private const uint WAIT_P3_MIN_ONLY = 0x00000200;
		private const uint SCI_MODE = 0x00400000;
		private const uint SCI_TX_VOLTAGE = 0x00800000;
		/// <summary>
		/// CAN_29BIT_ID appears in both tables, so the same bit is offered both when connecting and
		/// for messages.
		/// </summary>
		private static CanFlags[] filterFlags = {
			new CanFlags(CAN_29BIT_ID, "CAN_29BIT_ID", false),
			new CanFlags(ISO15765_ADDR_TYPE, "ISO15765_ADDR_TYPE", false),
			new CanFlags(ISO15765_FRAME_PAD, "ISO15765_FRAME_PAD", true),
			new CanFlags(WAIT_P3_MIN_ONLY, "WAIT_P3_MIN_ONLY", false),
			new CanFlags(SCI_MODE, "SCI_MODE", false),
			new CanFlags(SCI_TX_VOLTAGE, "SCI_TX_VOLTAGE", false),
		};
		#endregion

	}
}
