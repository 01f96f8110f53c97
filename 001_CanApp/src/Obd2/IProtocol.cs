/*
 * Declares what a protocol handler offers: start and stop control, handling of received messages,
 * sending with sender and receiver addresses, and the last received address.
 */
using CanApp;

namespace CanApp.Obd2
{
    public interface IProtocol
    {
        #region Methods
        void init();
        void start();
        void stop();
        void receiveMessage(PASSTHRU_MSG rxmsg);
        #endregion Methods

        #region Before tx
        void sendMessage(uint senderAddrValue, uint receiverAddrValue, int txFlags, byte[] payload);

        /// <summary>
        /// Takes a pointer so the addresses are written directly into the caller's message buffer.
        /// </summary>
        unsafe void setAddress(PASSTHRU_MSG* pTxmsg, uint fromAddress, uint toAddress);
        #endregion Before tx
        #region After rx
        int getLastRxAddress();
        #endregion After rx
    }
}
