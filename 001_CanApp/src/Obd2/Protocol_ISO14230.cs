/*
 * Reads and writes ISO 14230 messages for the OBD2 form. receiveMessage decodes the format byte,
 * both addresses and the optional length byte, and strips the checksum when checksumming is on. It
 * then logs the header, shows the message and hands non-loopback payloads to parent.parseData.
 * sendMessage builds a masked message, fills in address, payload and checksum, sends it through
 * the parent and shows it as Tx or Err. The last sender address received is kept for
 * getLastRxAddress.
 */
using CanApp.Api;

using CanApp.DataMgmt;

namespace CanApp.Obd2
{
    unsafe public partial class Protocol_ISO14230 : IProtocol
    {
        public Protocol_ISO14230(Obd2Form parent)
        {
            this.parent = parent;
        }
        public void init()
        {
            // Nothing to do here.
        }
        public void start()
        {
            // Nothing to do here.
        }
        public void stop()
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Indexed by the two-bit header mode, so it covers values 0 to 3.
        /// </summary>
        private static string[] headerModes = { "HM0: ", "HM1: ", "HM2: Physical Target Address", "HM3: Functional Target Address" };

        public void receiveMessage(PASSTHRU_MSG rxmsg)
        {
            if (rxmsg.DataSize < 3)
            {
                parent.parent.appendText("Received message is too short for a header.", 4);
                return;
            }
            // Byte 0 holds the header mode in its top two bits and the length in its low six: 0x83
            // gives mode 2 and length 3.
            int headerMode = ((*rxmsg.Data & 0xC0) >> 6) & 0xff;
            int payloadLength = *rxmsg.Data & 0x3f;
            int dataStart = 3;

            // A length of 0 means the length is in byte 3 and data begins at byte 4.
            if (payloadLength == 0)
            {
                if (rxmsg.DataSize > 3)
                {
                    payloadLength = ( *(rxmsg.Data + 3) ) & 0xff;
                }
                dataStart = 4;
            }
            int receiverAddress = *(rxmsg.Data + 1);
            int senderAddress = *(rxmsg.Data + 2);
            // Updated before the data-start check, so a message rejected below still changes it.
            lastRxAddress = senderAddress;

            int checksum = 0;
            int calcchecksum = 0;
            if (parent.parent.checksumCB.Checked)
            {
                // The last byte is taken as the received checksum and compared with one computed
                // over all earlier bytes. Both values are only logged, and a mismatch does not
                // stop processing.
                checksum = ((rxmsg.Data)[rxmsg.DataSize - 1]) & 0xff;
                calcchecksum = CanMain.getChecksum(rxmsg.Data, 0, rxmsg.DataSize - 1);
                rxmsg.DataSize--;   // the checksum is not data (the device is told ISO9141_NO_CHECKSUM)
            }

            string payloadStr = "N/A due to error";
            // At least one byte must follow the header to give the service ID. The decoded length
            // is only logged, and the payload runs to the end of the data.
            if (dataStart < rxmsg.DataSize)
            {
                int rsid = ((rxmsg.Data)[dataStart]);
                parent.parent.appendText(headerModes[headerMode] + ", From=0x" + senderAddress.ToString("x2")
                    + ", To=0x" + receiverAddress.ToString("x2") + ", dataStart=" + dataStart + ", dataLength=" + payloadLength
                    + ", Sid=0x" + rsid.ToString("x2") + ", expectedCs=0x" + checksum.ToString("x2") + ", calculatedCs=0x" + calcchecksum.ToString("x2")
                    + "\r\n");
                byte[] payload;
                extractPayload(rxmsg, dataStart, out payloadStr, out payload);
                parent.dispMsg("Rx", rxmsg,
                    string.Format("0x{0:x2}", senderAddress) + " -> " + string.Format("0x{0:x2}", receiverAddress),
                    payloadStr);

                // A set TX_MSG_TYPE flag marks an echo of a sent message, which is logged and not
                // parsed.
                if ( (rxmsg.RxStatus & PassThruGlue.rxflags.TX_MSG_TYPE) == 0)
                {
                    parent.parseData(payload);
                }
                else
                {
                    parent.parent.appendText("Loopback Message.", 1);
                }
            }
            else
            {
                parent.parent.appendText("Data start is beyond end of received data.", 4);
            }
        }

        private static void extractPayload(PASSTHRU_MSG rxmsg, int dataStart, out string dataStr, out byte[] payload)
        {
            dataStr = "";
            // With DataSize 6 and dataStart 3, bytes 3-5 are copied, and bytes c1 ef 8f give "c1
            // ef 8f ".
            int datalen = rxmsg.DataSize - dataStart;
            payload = new byte[datalen];

            for (int ix2 = 0; ix2 < datalen; ix2++)
            {
                payload[ix2] = ((rxmsg.Data)[dataStart + ix2]);
                dataStr += ( string.Format("{0:x2} ",(payload[ix2] & 0xff))) ;
            }
        }
        public void sendMessage(uint senderAddrValue, uint receiverAddrValue, int txFlags, byte[] payload)
        {
            // Address, payload and checksum are written onto the masked message in that order
            // before it goes to parent.sendMessage.
            PASSTHRU_MSG txmsg = CanMain.getMaskedMsg(parent.parent.getProtocol());
            PASSTHRU_MSG* pTxmsg = &txmsg;
            pTxmsg->TxFlags = txFlags;
            setAddress(pTxmsg, senderAddrValue, receiverAddrValue);
            string payloadStr = addPayload(payload, pTxmsg);
            addChecksum(pTxmsg);
            int ret = parent.sendMessage(txmsg);
            string errStr = "";
            // errTest's result picks a Tx or Err display line; the receiver is shown as 8 hex
            // digits.
            if (parent.parent.errTest(ret, out errStr))
            {
                parent.dispMsg("Tx", txmsg, string.Format("0x{0:x8}", receiverAddrValue), payloadStr);
            }
            else
            {
                parent.dispMsg("Err", txmsg, string.Format("0x{0:x8}", receiverAddrValue), payloadStr + ", " + errStr);
            }
        }
        public int getLastRxAddress()
        {
            return lastRxAddress;
        }

        private const int SERVICEID_STARTCOMM = 0x81;
        private const int SERVICEID_STOPCOMM = 0x82;
        private const int SERVICEID_GET_TIMING_PARAMS = 0x83;
        private const int SERVICEID_NRC = 0x7F;

        /// <summary>
        /// Each response ID is its request ID plus 0x40, so 0x81 gives 0xC1.
        /// </summary>
        private const int SERVICEID_STARTCOMM_RESPONSE = 0xc1;
        private const int SERVICEID_STOPCOMM_RESPONSE = 0xc2;
        private const int SERVICEID_GET_TIMING_PARAMS_RESPONSE = 0xc3;

        private int lastRxAddress;

        private Obd2Form parent;
    }
}
