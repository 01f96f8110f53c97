/*
 * Fills the comm settings panel for one vehicle. The sender list comes from the vehicle's transmit
 * addresses, built one of two ways. It either combines a base sender address with each ECU's id
 * and the tester address from the main window, or lists the addresses themselves. The message flag
 * list is copied from the main window's list with the same checked states.
 */
using CanApp.Api;
using System;
using System.Linq;
using System.Windows.Forms;

using CanApp.DataMgmt;
using XmlClass = CanApp.DataMgmt.XmlClass;

namespace CanApp.Obd2
{
    public partial class ConfigPanel : UserControl
    {
        private Obd2Form parent;
        private XmlClass.vehicle vehicle;

        public ConfigPanel(Obd2Form parent, PassThruGlue ptg, XmlClass.vehicle vehicle)
        {
            this.parent = parent;
            this.vehicle = vehicle;
            InitializeComponent();

            populateTxAddresses();
            configListBox(ptg);
        }

        private void populateTxAddresses()
        {
            uint testerAddr = getTesterAddress();
            senderCB.Items.Clear();

            // Per-ECU senders are built only when the vehicle has ECUs and at least one
            // non-broadcast address, which guarantees tempSender is found below.
            if (vehicle.ecus.Count > 0 && vehicle.txaddrlist.Exists(a => !a.broadcast))
            {
                // Sorts txaddrlist in place, which also decides which entry becomes the default
                // text at the end.
                vehicle.txaddrlist.Sort(Utils.addrlist_sorter);
                XmlClass.vehicle.addrlist broadcast = null;
                XmlClass.vehicle.addrlist tempSender = null;
                foreach (XmlClass.vehicle.addrlist addr in vehicle.txaddrlist)
                {
                    if (addr.broadcast)
                    {
                        broadcast = addr;
                        break;
                    }
                }
                foreach (XmlClass.vehicle.addrlist addr in vehicle.txaddrlist)
                {
                    if (!addr.broadcast)
                    {
                        tempSender = addr;
                        break;
                    }
                }
                // The first broadcast address, if any, is listed first and unchanged.
                if (broadcast != null) senderCB.Items.Add(broadcast.address);
                uint baseAddr;
                if (parent.parent.is29bit)
                {
                    // 0x1FFF0000
                    baseAddr = Utils.hexParse(tempSender.address) & 0x1fff0000;
                    foreach (XmlClass.vehicle.ecuData ecu in vehicle.ecus)
                    {
                        uint ecuAddr = Utils.hexParse(ecu.id);

                        // 0x1FFF0000             0x0000FF00              0x000000FF
                        uint senderAddr = baseAddr | ((ecuAddr & 0xff) << 8) | (testerAddr & 0xff);
                        // Keeps bits 16-28 of the sender, puts the ECU id's low byte in bits 8-15
                        // and the tester byte in bits 0-7. Sender 0x18DA00F1, ECU 0x10 and tester
                        // 0xF1 give "0x18da10f1 name".
                        string opt = string.Format("0x{0:x8}", senderAddr) + " " + ecu.name;
                        senderCB.Items.Add(opt);
                    }
                }
                else
                {
                    // 0x000007F8
                    baseAddr = Utils.hexParse(tempSender.address) & 0x7f8;
                    foreach (XmlClass.vehicle.ecuData ecu in vehicle.ecus)
                    {
                        uint ecuAddr = Utils.hexParse(ecu.id);

                        // 0x000007f8             0x00000007
                        uint senderAddr = baseAddr | ((ecuAddr) & 0x7);
                        // Keeps bits 3-10 of the sender and takes the ECU id's low three bits, so
                        // sender 0x7E0 and ECU 0x7E9 give "0x07e1 name".
                        string opt = string.Format("0x{0:x4}", senderAddr) + " " + ecu.name;
                        senderCB.Items.Add(opt);
                    }
                }
            }
            else
            {
                if (parent.parent.is29bit)
                {
                    for (int i = 0; i < vehicle.txaddrlist.Count(); i++)
                    {
                        // The tester byte replaces each address's low byte. Any text after the
                        // first ten characters (a 0x-prefixed 8-digit address) is appended
                        // unchanged.
                        uint addr = Obd2Form.hexParse(vehicle.txaddrlist[i].address) & 0xFFFFFF00;
                        addr |= (testerAddr);
                        string addrStr = "0x" + String.Format("{0:x8}", addr);
                        if (vehicle.txaddrlist[i].address.Length >= 10)
                        {
                            addrStr += vehicle.txaddrlist[i].address.Substring(10);
                        }
                        senderCB.Items.Add(addrStr);
                    }
                }
                else
                {
                    for (int i = 0; i < vehicle.txaddrlist.Count(); i++)
                    {
                        senderCB.Items.Add(vehicle.txaddrlist[i].address);
                    }
                }
            }
            // Expects at least one transmit address. Shows the first one's raw text, which in the
            // per-ECU branch is the first in sorter order.
            senderCB.Text = vehicle.txaddrlist[0].address;
        }

        private uint getTesterAddress()
        {
            // Only the low byte is kept, so 0x1F1 gives 0xF1. Text that fails to parse shows a
            // message and falls back to 0xF1.
            uint testerAddr = 0xf1;
            try
            {
                testerAddr = Obd2Form.hexParse(parent.parent.testerAddrCB.Text) & 0xff;
            }
            catch
            {
                MessageBox.Show("Invalid tester address: '" + parent.parent.testerAddrCB.Text + "', selecting default 0xF1.");
                testerAddr = 0xf1;
            }
            return testerAddr;
        }

        private void configListBox(PassThruGlue ptg)
        {
            // Copies text and checked state item by item. Items are appended in order, so index i
            // here matches index i in the main list.
            for (int i = 0; i < parent.parent.txMsgFlagsLB.Items.Count; i++)
            {
                string str = (string)(parent.parent.txMsgFlagsLB.Items[i]);
                bool val = parent.parent.txMsgFlagsLB.GetItemChecked(i);
                txMsgFlagsLB.Items.Add(str);
                txMsgFlagsLB.SetItemChecked(i, val);
            }
        }
    }
}
