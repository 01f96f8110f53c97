/*
 * Carries the request bytes passed to Obd2Form.sendMsg, and names ready-made request payloads
 * whose first byte is the mode.
 */
namespace CanApp
{
    /// <summary>
    /// A transmitted OBD2 message.
    /// </summary>
    public class TxMsg
    {
        public const byte MODE_CURRENT = 0x01;
        public const byte MODE_FREEZE_FRAME = 0x02;
        /// <summary>
        /// Unlike the two constants above, these are writable static fields.
        /// </summary>
        public static byte MODE_DTC_READ = 0x03;
        public static byte MODE_DTC_CLEAR = 0x04;
        public static byte MODE_VEHICLE_INFO = 0x09;
        /// <summary>
        /// These arrays are shared instances, so changing an element affects every later send that
        /// uses them.
        /// </summary>
        public static byte[] GET_SUPPORTED_PIDS = { MODE_CURRENT, 0x00 };
        public static byte[] GET_FREEZEFRAME_PIDS = { MODE_FREEZE_FRAME, 0x00, 0x00 };
        public static byte[] GET_DTCS = { MODE_DTC_READ };
        public static byte[] CLEAR_DTCS = { MODE_DTC_CLEAR };
        public static byte[] GET_INFO_PIDS = { MODE_VEHICLE_INFO, 0x00 };
        public static byte[] GET_INFO_VIN_MSGS = { MODE_VEHICLE_INFO, 0x01 };
        public static byte[] GET_INFO_VIN = { MODE_VEHICLE_INFO, 0x02 };
        public static byte[] GET_INFO_CALIBRATION_ID = { MODE_VEHICLE_INFO, 0x04 };
        public static byte[] GET_INFO_CALIBRATION = { MODE_VEHICLE_INFO, 0x06 };
        public static byte[] SSM_INIT = { (byte)0xAA };
        /// <summary>
        /// Holds the array exactly as passed in; it is not copied.
        /// </summary>
        public byte[] payload { get; private set; }
        public TxMsg(byte[] payload)
        {
            this.payload = payload;
        }
    }
}
