using System.Reflection;

namespace CanApp.Api
{
    /// <summary>
    /// Error information returned by PassThruGetLastError
    /// </summary>
    public class J2534_Error
    {
        public static J2534_Error[] errors = new J2534_Error[]
        {
            // SAE-J2534-1_v0404.pdf, page 194
            new J2534_Error(STATUS_NOERROR,             // 0
                "STATUS_NOERROR",
                "Success"),
            new J2534_Error(ERR_NOT_SUPPORTED,          // 1
                "ERR_NOT_SUPPORTED",
                "Device does not support requested functionality"),
            new J2534_Error(ERR_INVALID_CHANNEL_ID,     // 2
                "ERR_INVALID_CHANNEL_ID",
                "Invalid ChannelID value"),
            new J2534_Error(ERR_INVALID_PROTOCOL_ID,    // 3
                "ERR_INVALID_PROTOCOL_ID",
                "Invalid or unsupported ProtocolID or a resource conflict"),
            new J2534_Error(ERR_NULL_PARAMETER,         // 4
                "ERR_NULL_PARAMETER",
                "NULL pointer supplied where non-null pointer required"),
            new J2534_Error(ERR_INVALID_IOCTL_VALUE,    // 5
                "ERR_INVALID_IOCTL_VALUE",
                "Invalid value for IOCTL"),
            new J2534_Error(ERR_INVALID_FLAGS,          // 6
                "ERR_INVALID_FLAGS",
                "Invalid flag values"),
            new J2534_Error(ERR_FAILED,                 // 7
                "ERR_FAILED",
                "Undefined Error, see PassThruGetLastError for details"),
            new J2534_Error(ERR_DEVICE_NOT_CONNECTED,   // 8
                "ERR_DEVICE_NOT_CONNECTED",
                "Device ID invalid"),
            new J2534_Error(ERR_TIMEOUT,                // 9
                "ERR_TIMEOUT",
                "Timeout when reading or writing message(s)"),
            new J2534_Error(ERR_INVALID_MSG,            // 10
                "ERR_INVALID_MSG",
                "Pointer for message points to invalid structure"),
            new J2534_Error(ERR_INVALID_TIME_INTERVAL,  // 11
                "ERR_INVALID_TIME_INTERVAL",
                "Invalid time interval value"),
            new J2534_Error(ERR_EXCEEDED_LIMIT,         // 12
                "ERR_EXCEEDED_LIMIT",
                "Exceeded maximum number of message ID:s or allocated space"),
            new J2534_Error(ERR_INVALID_MSG_ID,         // 13
                "ERR_INVALID_MSG_ID",
                "Invalid MsgID value"),
            new J2534_Error(ERR_DEVICE_IN_USE,          // 14
                "ERR_DEVICE_IN_USE",
                "Device is in use by another process"),
            new J2534_Error(ERR_INVALID_IOCTL_ID,       // 15
                "ERR_INVALID_IOCTL_ID",
                "Invalid IoctlID value"),
            new J2534_Error(ERR_BUFFER_EMPTY,           // 16
                "ERR_BUFFER_EMPTY",
                "No messages available to read"),
            new J2534_Error(ERR_BUFFER_FULL,            // 17
                "ERR_BUFFER_FULL",
                "Send message buffer full, some may not have been sent"),
            new J2534_Error(ERR_BUFFER_OVERFLOW,        // 18
                "ERR_BUFFER_OVERFLOW",
                "A buffer overflow occurred and messages were lost"),
            new J2534_Error(ERR_PIN_INVALID,            // 19
                "ERR_PIN_INVALID",
                "Invalid pin number, pin already in use or voltage applied to another pin"),
            new J2534_Error(ERR_CHANNEL_IN_USE,         // 20
                "ERR_CHANNEL_IN_USE",
                "Channel number is already connected"),
            new J2534_Error(ERR_MSG_PROTOCOL_ID,        // 21
                "ERR_MSG_PROTOCOL_ID",
                "Protocol in Message does not match protocol for Channel"),
            new J2534_Error(ERR_INVALID_FILTER_ID, // 22
                "ERR_INVALID_FILTER_ID",
                "Invalid FilterID value"),
            new J2534_Error(ERR_NO_FLOW_CONTROL,        // 23
                "ERR_NO_FLOW_CONTROL",
                "No flow control filter set or matched (ISO15765 only)"),
            new J2534_Error(ERR_NOT_UNIQUE,             // 24
                "ERR_NOT_UNIQUE",
                "A CAN ID in Pattern or Flow message is already used by another filter"),
            new J2534_Error(ERR_INVALID_BAUDRATE,       // 25
                "ERR_INVALID_BAUDRATE",
                "The selected baud rate can't be used"),
            // Arbitrary error codes for error reporting on application level (not part of J534 spec)
            new J2534_Error(ERR_INVALID_DEVICE_ID,      // 26
                "ERR_INVALID_DEVICE_ID",
                "Unable to communicate with device"),
        };

        // Status codes for PassThruXXX functions
        public const int STATUS_NOERROR = 0x00;               // Success
        public const int ERR_NOT_SUPPORTED = 0x01;            // Device does not support requested functionality
        public const int ERR_INVALID_CHANNEL_ID = 0x02;       // Invalid ChannelID value
        public const int ERR_INVALID_PROTOCOL_ID = 0x03;      // Invalid or unsupported ProtocolID or a resource conflict
        public const int ERR_NULL_PARAMETER = 0x04;           // NULL pointer supplied where non-null pointer required
        public const int ERR_INVALID_IOCTL_VALUE = 0x05;      // Invalid value for IOCTL
        public const int ERR_INVALID_FLAGS = 0x06;            // Invalid flag values
        public const int ERR_FAILED = 0x07;                   // Undefined Error, see PassThruGetLastError for details
        public const int ERR_DEVICE_NOT_CONNECTED = 0x08;     // Device ID invalid
        public const int ERR_TIMEOUT = 0x09;                  // Timeout when reading or writing message(s)
        public const int ERR_INVALID_MSG = 0x0A;              // Pointer for message points to invalid structure
        public const int ERR_INVALID_TIME_INTERVAL = 0x0B;    // Invalid time interval value
        public const int ERR_EXCEEDED_LIMIT = 0x0C;           // Exceeded maximum number of message ID:s or allocated space
        public const int ERR_INVALID_MSG_ID = 0x0D;           // Invalid MsgID value
        public const int ERR_DEVICE_IN_USE = 0x0E;            // Device is in use by another process
        public const int ERR_INVALID_IOCTL_ID = 0x0F;         // Invalid IoctlID value
        public const int ERR_BUFFER_EMPTY = 0x10;             // No messages available to read
        public const int ERR_BUFFER_FULL = 0x11;              // Send message buffer full, some may not have been sent
        public const int ERR_BUFFER_OVERFLOW = 0x12;          // A buffer overflow occurred and messages were lost
        public const int ERR_PIN_INVALID = 0x13;              // Invalid pin number, pin already in use or voltage applied to another pin
        public const int ERR_CHANNEL_IN_USE = 0x14;           // Channel number is already connected
        public const int ERR_MSG_PROTOCOL_ID = 0x15;          // Protocol in Message does not match protocol for Channel
        public const int ERR_INVALID_FILTER_ID = 0x16;        // Invalid FilterID value
        public const int ERR_NO_FLOW_CONTROL = 0x17;          // No flow control filter set or matched (ISO15765 only)
        public const int ERR_NOT_UNIQUE = 0x18;               // A CAN ID in Pattern or Flow message is already used by another filter
        public const int ERR_INVALID_BAUDRATE = 0x19;         // The selected baud rate can't be used

        public const int ERR_INVALID_DEVICE_ID = 0x1A;        // Unable to communicate with device


        public int code {get; private set;}
        public string name { get; private set; }
        public string text { get; private set; }

        private J2534_Error(int code, string name, string text)
        {
            this.code = code;
            this.name = name;
            this.text = text;
        }
    }
}
