/*
 * Implements IProtocol for J1850. The constructor stores the parent, zeroes lastRxAddress and then
 * throws NotImplementedException, so every attempt to create one fails. The remaining protocol
 * methods have empty bodies.
 */
using CanApp.Api;
using System;

namespace CanApp.Obd2
{
    public class Protocol_J1850 : IProtocol
    {
        public Protocol_J1850(Obd2Form parent)
        {
            this.parent = parent;
            lastRxAddress = 0;
            throw new NotImplementedException("Protocol_J1850 is not implemented.");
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
        }

        /// <summary>
        /// Copies bytes from dataStart to the end of the message and builds text with two hex
        /// digits and a space per byte, so bytes 1a 2b give "1a 2b ".
        /// </summary>
        unsafe private static void extractPayload(PASSTHRU_MSG rxmsg, int dataStart, out string dataStr, out byte[] payload)
        {
            dataStr = "";
            int commsgLen = rxmsg.DataSize - dataStart;
            payload = new byte[commsgLen];

            for (int ix2 = 0; ix2 < commsgLen; ix2++)
            {
                payload[ix2] = ((rxmsg.Data)[dataStart + ix2]);
                dataStr += ( string.Format("{0:x2} ", (payload[ix2] & 0xff)));
            }
        }

        public void sendMessage(uint senderAddrValue, uint receiverAddrValue, int txFlags, byte[] payload) {

        }
        unsafe public void setAddress(PASSTHRU_MSG* pTxmsg, uint fromAddress, uint toAddress)
        {
        }

        public int getLastRxAddress()
        {
            return lastRxAddress;
        }
        private int lastRxAddress;

        private Obd2Form parent;
    }
}
