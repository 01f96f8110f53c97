/*
 * Sits between the parent Obd2Form and the device for CAN protocols. receiveMessage logs loopback
 * and id-only frames unparsed; for other frames it reads the id into lastRxAddress, copies out the
 * payload, logs the frame and passes a non-empty payload to Obd2Form.parseData. sendMessage builds
 * a masked message for the current protocol, adds the 29-bit flag when the form asks for it,
 * writes the receiver id and the payload, sends through the form and logs Tx or Err by the result
 * of errTest. init, start and stop do nothing.
 */
using CanApp.Api;

namespace CanApp.Obd2
{
    /// <summary>
    /// ISO 15765 (6) and raw CAN (5): the CAN id big-endian in Data[0..3], then the payload;
    /// on raw CAN the single frame PCI byte is added on send and dropped on receive.
    /// </summary>
    unsafe public class Protocol_ISO15765 : IProtocol
    {
        private Obd2Form parent;
        /// <summary>
        /// Updated only for frames that reach payload decoding; as an int, an id with its top bit
        /// set, such as 0x80000000, reads back negative.
        /// </summary>
        private int lastRxAddress;

        public Protocol_ISO15765(Obd2Form parent)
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

        public void receiveMessage(PASSTHRU_MSG rxmsg)
        {
            // TX_MSG_TYPE marks a frame echoed back from our own transmission; a frame of 4 bytes
            // or fewer holds at most the id and no data.
            if ((rxmsg.RxStatus & PassThruGlue.rxflags.TX_MSG_TYPE) != 0 || rxmsg.DataSize <= 4)
            {
                parent.dispMsg((rxmsg.RxStatus & PassThruGlue.rxflags.TX_MSG_TYPE) != 0 ? "Loopback" : "Indication", rxmsg);
                return;
            }
            // Big-endian: bytes 00 00 07 E8 give 0x000007E8.
            lastRxAddress = (rxmsg.Data[0] << 24) | (rxmsg.Data[1] << 16) | (rxmsg.Data[2] << 8) | rxmsg.Data[3];
            int dataStart = 4;
            // On protocol 6 every byte after the id is payload.
            int length = rxmsg.DataSize - 4;
            if (rxmsg.ProtocolID == 5)
            {
                // The low nibble of the PCI byte is the frame's data length: 06 41 0C 1A F8 00 00
                // 55 gives 6, so the last byte, 55, is dropped.
                length = rxmsg.Data[4] & 0x0F;
                dataStart = 5;
                // Stops before the copy would read past the end of the received data.
                if (length > rxmsg.DataSize - dataStart)
                {
                    parent.parent.appendText("Received CAN frame is shorter than its PCI length.\r\n", 4);
                    return;
                }
            }
            byte[] payload = new byte[length];
            string payloadStr = "";
            for (int i = 0; i < length; i++)
            {
                payload[i] = rxmsg.Data[dataStart + i];
                payloadStr += string.Format("{0:x2} ", payload[i]);
            }
            parent.dispMsg("Rx", rxmsg, string.Format("0x{0:x8}", lastRxAddress), payloadStr);
            // A zero-length payload is logged but not parsed.
            if (length > 0)
            {
                parent.parseData(payload);
            }
        }

        public void sendMessage(uint senderAddrValue, uint receiverAddrValue, int txFlags, byte[] payload)
        {
            PASSTHRU_MSG txmsg = CanMain.getMaskedMsg(parent.parent.getProtocol());
            PASSTHRU_MSG* pTxmsg = &txmsg;
            // The 29-bit flag comes from the form's setting and is added to whatever flags the
            // caller passed.
            pTxmsg->TxFlags = txFlags | (parent.parent.is29bit ? PassThruGlue.txflags.CAN_29BIT_ID : 0);
            // Sets DataSize to 4, so the bytes added below land after the id.
            setAddress(pTxmsg, senderAddrValue, receiverAddrValue);
            string payloadStr = "";
            if (pTxmsg->ProtocolID == 5)
            {
                // The PCI byte is the payload length: a 2-byte request 01 0C goes out as 02 01 0C.
                pTxmsg->Data[pTxmsg->DataSize++] = (byte)payload.Length;
            }
            foreach (byte b in payload)
            {
                pTxmsg->Data[pTxmsg->DataSize++] = b;
                payloadStr += string.Format("{0:x2} ", b);
            }
            int ret = parent.sendMessage(txmsg);
            string errStr = "";
            // errTest decides whether the frame is logged as sent or as an error with its message.
            if (parent.parent.errTest(ret, out errStr))
            {
                parent.dispMsg("Tx", txmsg, string.Format("0x{0:x8}", receiverAddrValue), payloadStr);
            }
            else
            {
                parent.dispMsg("Err", txmsg, string.Format("0x{0:x8}", receiverAddrValue), payloadStr + ", " + errStr);
            }
        }

        // The CAN id of the receiver, big-endian in Data[0..3]; also used for filter masks and patterns.
        public void setAddress(PASSTHRU_MSG* pTxmsg, uint fromAddress, uint toAddress)
        {
            // For example 0x18DB33F1 is written as 18 DB 33 F1.
            pTxmsg->Data[0] = (byte)(toAddress >> 24);
            pTxmsg->Data[1] = (byte)(toAddress >> 16);
            pTxmsg->Data[2] = (byte)(toAddress >> 8);
            pTxmsg->Data[3] = (byte)toAddress;
            pTxmsg->DataSize = 4;
        }

        public int getLastRxAddress()
        {
            return lastRxAddress;
        }
    }
}
