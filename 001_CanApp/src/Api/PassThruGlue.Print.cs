namespace CanApp.Api
{
    unsafe public partial class PassThruGlue
    {
        // Trace the header and the data bytes of a message; a null message is traced as such.
        public static void printMsgData(CanMain parent, string label, PASSTHRU_MSG* msg)
        {
            if (msg == null)
            {
                parent.appendText(label + ": null\r\n", 1);
                return;
            }
            string data = "";
            for (int i = 0; i < msg->DataSize && i < 4128; i++)
            {
                data += string.Format("{0:x2} ", msg->Data[i]);
            }
            parent.appendText(label + ": ProtocolID=" + msg->ProtocolID + ", RxStatus=" + msg->RxStatus +
                              ", TxFlags=" + msg->TxFlags + ", Timestamp=" + msg->Timestamp +
                              ", DataSize=" + msg->DataSize + ", Data=" + data + "\r\n", 1);
        }
    }
}
