using CanApp.Api;

namespace CanApp.Obd2
{
    unsafe public partial class Protocol_ISO14230
    {
        // Target and source of the header; the format byte follows from the payload (addPayload).
        public void setAddress(PASSTHRU_MSG* pTxmsg, uint fromAddress, uint toAddress)
        {
            pTxmsg->Data[1] = (byte)toAddress;
            pTxmsg->Data[2] = (byte)fromAddress;
            pTxmsg->DataSize = 3;
        }

        // ISO 14230: format byte with the length, target, source, payload; ISO 9141: header 68 6A source, payload.
        public string addPayload(byte[] payload, PASSTHRU_MSG* pTxmsg)
        {
            string payloadStr = "";
            if (pTxmsg->ProtocolID == 3)
            {
                pTxmsg->Data[0] = 0x68;
                pTxmsg->Data[1] = 0x6A;
            }
            else
            {
                pTxmsg->Data[0] = (byte)((pTxmsg->Data[1] == 0x33 ? 0xC0 : 0x80) | (payload.Length & 0x3F));
            }
            for (int i = 0; i < payload.Length; i++)
            {
                pTxmsg->Data[3 + i] = payload[i];
                payloadStr += string.Format("{0:x2} ", payload[i]);
            }
            pTxmsg->DataSize = 3 + payload.Length;
            return payloadStr;
        }

        // The application adds the checksum when it checks them (the device is told ISO9141_NO_CHECKSUM).
        public void addChecksum(PASSTHRU_MSG* pTxmsg)
        {
            if (parent.parent.checksumCB.Checked)
            {
                pTxmsg->Data[pTxmsg->DataSize] = (byte)CanMain.getChecksum(pTxmsg->Data, 0, pTxmsg->DataSize);
                pTxmsg->DataSize++;
            }
        }
    }
}
