/*
 * A WinForms panel that manages PassThru message filters. It builds mask, pattern and flow
 * messages, starts them through ptg, lists each active filter in filterDGV with the id it was
 * given, and stops it again on removal. On construction it fills the address combos from vehicle
 * and from the owning form's tester address and checked ECUs, copies that form's message flags,
 * and starts protocol-dependent default filters. The argument-free setLoggerFilter reads the
 * controls and expands an address range into calls to the six-argument overload, which does the
 * start and stores its arguments in the new row's Tag. Named filter sets copy those Tags into
 * filterSetDGW, where they can be written to XML, read back and replayed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;
using CanApp.Api;
using CanApp.DataMgmt.XmlClass;

namespace CanApp.Obd2 {
    public partial class FilterPanel : UserControl {
        /// <summary>
        /// Reached as parent.parent for is29bit, testerAddrCB, ecuCLB, txMsgFlagsLB, errTest and
        /// appendText, which this panel shares with the rest of the program.
        /// </summary>
        private Obd2Form parent;
        private PassThruGlue ptg;
        private vehicle vehicle;
        private Protocols protocol;
        /// <summary>
        /// Writes the 32-bit mask, pattern and flow values into the PASSTHRU_MSG structs in the
        /// six-argument setLoggerFilter.
        /// </summary>
        private IProtocol protocolHandler;

        /// <summary>
        /// The order matters: the combos and filterMsgFlagsLB must be filled before
        /// setDefaultLoggerFilter, because starting a filter reads the checked flags from
        /// filterMsgFlagsLB. setDefaultLoggerFilter also reads protocol.id, so protocol must not be
        /// null here.
        /// </summary>
        public FilterPanel(Obd2Form parent, PassThruGlue ptg, vehicle vehicle, Protocols protocol, IProtocol protocolHandler) {
            this.parent = parent;
            this.ptg = ptg;
            this.vehicle = vehicle;
            this.protocol = protocol;
            this.protocolHandler = protocolHandler;
            InitializeComponent();
            updateProtocols();
            populateTxAddresses();
            populateRxAddresses();
            populateMsgFilterFlags(ptg);
            setDefaultLoggerFilter();
            initStartRangeCb();
            filterTypeCB.SelectedIndex = 0;
        }
        /// <summary>
        /// Adds every protocol name in the order of Protocols.protocols, so a combo index is also
        /// an index into that array, which setLoggerFilter relies on. If no id matches, nothing is
        /// selected and the Add button does nothing.
        /// </summary>
        private void updateProtocols() {
            int selectedIndex = -1;
            for (int i = 0; i < Protocols.protocols.Length; i++) {
                this.protocolsCB.Items.Add(Protocols.protocols[i].name);
                if (protocol != null && protocol.id == Protocols.protocols[i].id) {
                    selectedIndex = i;
                }
            }
            if (selectedIndex >= 0) {
                protocolsCB.SelectedIndex = selectedIndex;
            }
        }

        public void removeAllFilters() {
            DataGridViewRowCollection rows = filterDGV.Rows;
            // Walks backwards so that removing row i does not shift the rows still to be visited.
            // A row is dropped only when errTest accepts the stop call, so filters that fail to
            // stop stay listed.
            for (int i = rows.Count - 1; i >= 0; i--) {
                int id_i = (int)rows[i].Cells[0].Value;
                int retValue = ptg.Gl_PassThruStopMsgFilter(id_i);
                if (parent.parent.errTest(retValue)) {
                    rows.Remove(rows[i]);
                    parent.parent.appendText("Filter " + id_i + " Deactivated.\r\n");
                }
            }
        }


        /// <summary>
        /// Protocol ids 3 and 4 get the ISO9141 pass filter and id 6 gets the ISO15765 flow-control
        /// filters. Every other id starts no default filter.
        /// </summary>
        private void setDefaultLoggerFilter() {
            switch (protocol.id) {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    setDefaultISO9141LoggerFilter();
                    break;
                case 4:
                    setDefaultISO9141LoggerFilter();
                    break;
                case 5:
                    break;
                case 6:
                    setDefaultISO15765LoggerFilter();
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With mask and pattern both zero, every message satisfies mask &amp; id == pattern, so
        /// this pass filter lets all traffic through; the data size is 1, not 4.
        /// </summary>
        private void setDefaultISO9141LoggerFilter() {
            setLoggerFilter(PassThruGlue.filters.PASS_FILTER, protocol.id, 0x00, 0x00, 0x00, 1);
        }

        /// <summary>
        /// Starts one flow-control filter per ECU with an all-ones mask. Pattern is the ECU's reply
        /// id and flow is the id the tester sends to.
        /// </summary>
        private void setDefaultISO15765LoggerFilter() {
            if(parent.parent.is29bit) {
                if(parent.parent.ecuCLB.Items.Count > 0) {
                    uint txAddr = Obd2Form.hexParse(parent.parent.testerAddrCB.Text) & 0x00000FF;
                    // In 29-bit mode txaddrlist must hold at least two entries; only the top 16
                    // bits of entry 1 are kept as the shared base.
                    uint rxAddrBase = Obd2Form.hexParse(vehicle.txaddrlist[1].address) & 0xFFFF0000;
                    // This loops over checked ECUs only, so when ecuCLB has items but none are
                    // checked, no filters are started. The checked index is also used to index
                    // vehicle.ecus, so the two lists must be in the same order.
                    for(int i = 0; i < parent.parent.ecuCLB.CheckedIndices.Count; i++) {
                        int ecuChk = parent.parent.ecuCLB.CheckedIndices[i];
                        uint rxAddr = Obd2Form.hexParse(vehicle.ecus[ecuChk].id);
                        txAddr = txAddr & 0x0000FF;
                        rxAddr = rxAddr & 0x0000FF;
                        uint tx = rxAddrBase;
                        uint rx = rxAddrBase;
                        // Example: base 0x18DA0000, tester byte 0xF1 and ECU byte 0x10 give tx
                        // 0x18DA10F1 and rx 0x18DAF110; the bytes are swapped between the two ids.
                        tx |= (rxAddr << 8) & 0x0000FF00;
                        tx |= txAddr & 0x0000FF;
                        rx |= (txAddr << 8) & 0x0000FF00;
                        rx |= rxAddr & 0x0000FF;
                        setLoggerFilter(PassThruGlue.filters.FLOW_CONTROL_FILTER, protocol.id, 0xFFFFFFFF, rx, tx, 4);
                    }
                } else {
                    uint txAddr = Obd2Form.hexParse(parent.parent.testerAddrCB.Text) & 0x00000FF;
                    uint rxAddrBase = Obd2Form.hexParse(vehicle.txaddrlist[1].address) & 0xFFFF0000;
                    // With no ECU list, ECU bytes 0x00 through 0x07 are assumed, which starts
                    // eight filters.
                    for(uint rxAddr = 0x00; rxAddr <= 0x07; rxAddr++) {
                        txAddr = txAddr & 0x0000FF;
                        uint tx = rxAddrBase;
                        uint rx = rxAddrBase;
                        tx |= (rxAddr << 8) & 0x0000FF00;
                        tx |= txAddr & 0x0000FF;
                        rx |= (txAddr << 8) & 0x0000FF00;
                        rx |= rxAddr & 0x0000FF;
                        setLoggerFilter(PassThruGlue.filters.FLOW_CONTROL_FILTER, protocol.id, 0xFFFFFFFF, rx, tx, 4);
                    }
                }
            } else {
                // 2024 is 0x7E8 and 2016 is 0x7E0, so this starts eight filters with patterns
                // 0x7E8 to 0x7EF paired with flow ids 0x7E0 to 0x7E7.
                for(int rxAddr = 0; rxAddr < 8; rxAddr++) {
                    setLoggerFilter(PassThruGlue.filters.FLOW_CONTROL_FILTER, protocol.id, 0xFFFFFFFF, (uint)(2024 + rxAddr), (uint)(2016 + rxAddr), 4);
                }
            }
        }

        private void addFilterBT_Click(object sender, EventArgs e) {
            setLoggerFilter();
        }

        /// <summary>
        /// With several rows selected, one confirmation covers them all. With one row, that filter
        /// is confirmed by its id. With none, nothing happens. Rows are removed only after the stop
        /// call succeeds.
        /// </summary>
        private void removeFilterBT_Click(object sender, EventArgs e) {
            DataGridViewRowCollection rows = filterDGV.Rows;
            DataGridViewSelectedRowCollection selectedRows = filterDGV.SelectedRows;
            if (selectedRows.Count <= 1 || MessageBox.Show("Do you want to remove selected filters?", "Confirm Remove", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                for (int i = selectedRows.Count - 1; i >= 0; i--) {
                    int id_i = (int)selectedRows[i].Cells[0].Value;
                    if (selectedRows.Count > 1 || MessageBox.Show("Do you want to remove filter " + id_i + " ?", "Confirm Remove", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        int retValue = ptg.Gl_PassThruStopMsgFilter(id_i);
                        if (parent.parent.errTest(retValue)) {
                            rows.Remove(selectedRows[i]);
                            parent.parent.appendText("Filter " + id_i + " Removed.\r\n");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the named filter sets in filterSetDGW, not the active filters; read or write
        /// errors are shown in a message box.
        /// </summary>
        private void saveFiltersAsButton_Click(object sender, EventArgs e) {
            using (SaveFileDialog sfd = new SaveFileDialog()) {
                sfd.Filter = "Filter sets (*.xml)|*.xml|All files (*.*)|*.*";
                if (sfd.ShowDialog() == DialogResult.OK) {
                    try {
                        writeFilterSets(sfd.FileName);
                        parent.parent.appendText(filterSetDGW.Rows.Count + " filter sets saved to " + sfd.FileName + "\r\n");
                    } catch (Exception ex) {
                        MessageBox.Show(ex.Message, "Save failed");
                    }
                }
            }
        }

        private void useFilterSetButton_Click(object sender, EventArgs e) {
            if (filterSetDGW.SelectedRows.Count == 0) {
                MessageBox.Show("Select a filter set to use.", "Use Filter Set");
                return;
            }
            // SelectedRows is sorted by row index, so sets start in grid order whatever order they
            // were picked in. Each item starts a new filter with a new id and a new row, and
            // filters already active are kept.
            foreach (DataGridViewRow row in filterSetDGW.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index)) {
                foreach (filterset.filteritem f in ((filterset)row.Tag).filters) {
                    setLoggerFilter(f.type, f.protocol, f.mask, f.pattern, f.flow, f.datasize);
                }
            }
        }

        private void deleteFilterSetButton_Click(object sender, EventArgs e) {
            if (filterSetDGW.SelectedRows.Count == 0) {
                MessageBox.Show("Select a filter set to delete.", "Delete Filter Set");
                return;
            }
            // ToList takes a copy first, because removing rows changes SelectedRows while it is
            // being enumerated. Only grid rows go away; active filters and saved files are left as
            // they are.
            foreach (DataGridViewRow row in filterSetDGW.SelectedRows.Cast<DataGridViewRow>().ToList()) {
                filterSetDGW.Rows.Remove(row);
            }
        }

        private void loadFilterSet_Click(object sender, EventArgs e) {
            using (OpenFileDialog ofd = new OpenFileDialog()) {
                ofd.Filter = "Filter sets (*.xml)|*.xml|All files (*.*)|*.*";
                if (ofd.ShowDialog() == DialogResult.OK) {
                    try {
                        readFilterSets(ofd.FileName);
                    } catch (Exception ex) {
                        MessageBox.Show("Cannot read " + ofd.FileName + ": " + ex.Message, "Load failed");
                    }
                }
            }
        }

        private void saveFilterSet_Click(object sender, EventArgs e) {
            if (filterDGV.Rows.Count == 0) {
                MessageBox.Show("There are no filters to save.", "Save Filter Set");
                return;
            }
            // The editor is given "Filter set N", where N is one more than the number of sets
            // listed (for example "Filter set 3" when two exist). A name that is blank after
            // trimming adds nothing.
            using (CanApp.DataMgmt.TextEditor te = new CanApp.DataMgmt.TextEditor("Filter set " + (filterSetDGW.Rows.Count + 1))) {
                te.Text = "Filter Set Name";
                if (te.ShowDialog() == DialogResult.OK && te.text.Trim().Length > 0) {
                    addFilterSet(te.text.Trim());
                }
            }
        }

        // the filters in filterDGV (the arguments that started them, kept in each row's Tag) become a named set in filterSetDGW
        private void addFilterSet(string name) {
            filterset set = new filterset { name = name };
            foreach (DataGridViewRow row in filterDGV.Rows) {
                // Rows without a filteritem Tag are skipped. Duplicate set names are allowed.
                if (row.Tag is filterset.filteritem) {
                    set.filters.Add((filterset.filteritem)row.Tag);
                }
            }
            // Rows.Add returns the new row's index, which is used to attach the set as its Tag.
            filterSetDGW.Rows[filterSetDGW.Rows.Add(set.name)].Tag = set;
        }

        // writes all sets of filterSetDGW to path as XML (List<filterset>); throws when the file cannot be written
        private void writeFilterSets(string path) {
            // Every row here gets a filterset Tag from addFilterSet or readFilterSets, and users
            // cannot add rows, so the cast holds. Sets are written in grid order.
            List<filterset> sets = filterSetDGW.Rows.Cast<DataGridViewRow>().Select(r => (filterset)r.Tag).ToList();
            using (StreamWriter sw = new StreamWriter(path)) {
                new XmlSerializer(typeof(List<filterset>)).Serialize(sw, sets);
            }
        }

        // adds the sets read from path to filterSetDGW; throws when the file cannot be read
        private void readFilterSets(string path) {
            // The whole file is deserialized before any row is added, so a failed read leaves the
            // grid unchanged; a successful read appends without checking for duplicates.
            List<filterset> sets;
            using (StreamReader sr = new StreamReader(path)) {
                sets = (List<filterset>)new XmlSerializer(typeof(List<filterset>)).Deserialize(sr);
            }
            foreach (filterset set in sets) {
                filterSetDGW.Rows[filterSetDGW.Rows.Add(set.name)].Tag = set;
            }
        }

        /// <summary>
        /// The filter-type combo index is passed on unchanged as the filter type: 1 is Pass, 2 is
        /// Block and 3 is Flow, matching filterTypeStrs in the overload below.
        /// </summary>
        private void setLoggerFilter() {
            int filterType = filterTypeCB.SelectedIndex;
            int ptSel = protocolsCB.SelectedIndex;
            if(filterType >= 0 && ptSel >= 0) { 
                int protocolId = Protocols.protocols[ptSel].id;
                uint maskValue = Obd2Form.hexParse(filterMaskCB.Text);
                uint patternValue = Obd2Form.hexParse(filterPatternCB.Text);
                uint flowValue = Obd2Form.hexParse(flowCtrlCB.Text);
                // Index 0 of startRangeCB is "Single" (see initStartRangeCb), so this starts one
                // filter from the typed mask, pattern and flow with data size 4.
                if(startRangeCB.SelectedIndex <= 0) {
                    setLoggerFilter(filterType, protocolId, maskValue, patternValue, flowValue, 4);
                } else {
                    uint startRange = Obd2Form.hexParse((string)startRangeCB.SelectedItem);
                    uint endRange = Obd2Form.hexParse((string)endRangeCB.SelectedItem);
                    // The range is inclusive; each address starts its own filter with an all-ones
                    // mask, and the typed mask is ignored.
                    for(uint addrRange = startRange; addrRange <= endRange; addrRange++) {
                        // Uses the same byte layout as setDefaultISO15765LoggerFilter, with the
                        // range value taking the place of the ECU byte.
                        if(parent.parent.is29bit) {
                            uint txAddr = Obd2Form.hexParse(parent.parent.testerAddrCB.Text) & 0x00000FF;
                            uint rxAddrBase = Obd2Form.hexParse(vehicle.txaddrlist[1].address) & 0xFFFF0000;
                            uint tx = rxAddrBase;
                            uint rx = rxAddrBase;
                            tx |= (addrRange << 8) & 0x0000FF00;
                            tx |= txAddr & 0x0000FF;
                            rx |= (txAddr << 8) & 0x0000FF00;
                            rx |= (addrRange) & 0x0000FF;
                            setLoggerFilter(filterType, protocolId, 0xFFFFFFFF, rx, tx, 4);
                        } else {
                            // 0x7E8 and 0x7E0 have their low three bits clear, and the 11-bit
                            // range ends at 0x07, so the OR acts as an addition. Example: address
                            // 0x03 gives pattern 0x7EB and flow 0x7E3.
                            patternValue = patternValue & 0x000007E8;
                            flowValue = flowValue & 0x000007E0;
                            setLoggerFilter(filterType, protocolId, 0xFFFFFFFF, (patternValue | addrRange), (flowValue | addrRange), 4); 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every filter goes through here, whether it comes from the UI, the defaults or a replayed
        /// set. The Tag keeps the arguments rather than the built messages, so a saved set repeats
        /// this exact call.
        /// </summary>
        private unsafe void setLoggerFilter(int filterType, int protocol, uint mask, uint pattern, uint flow, int datasize) {
            PASSTHRU_MSG maskMsg = CanMain.getMaskedMsg(protocol);
            PASSTHRU_MSG patternMsg = CanMain.getMaskedMsg(protocol);
            PASSTHRU_MSG flowMsg = CanMain.getMaskedMsg(protocol);

            // The structs are locals, so their addresses can be taken without pinning; the
            // pointers are valid only for the duration of this call.
            PASSTHRU_MSG* pMaskMsg = &maskMsg;
            PASSTHRU_MSG* pPatternMsg = &patternMsg;
            PASSTHRU_MSG* pFlowMsg = &flowMsg;

            protocolHandler.setAddress(pMaskMsg, 0x00, mask);
            protocolHandler.setAddress(pPatternMsg, 0x00, pattern);
            protocolHandler.setAddress(pFlowMsg, 0x00, flow);

            maskMsg.DataSize = datasize;
            patternMsg.DataSize = datasize;
            flowMsg.DataSize = datasize;

            // All three messages carry the same TxFlags, taken from the flags checked in
            // filterMsgFlagsLB at the moment the filter is started.
            maskMsg.TxFlags = (int)CanMain.getSelectedFlags(ptg.getMessageFlags(), filterMsgFlagsLB);
            patternMsg.TxFlags = (int)CanMain.getSelectedFlags(ptg.getMessageFlags(), filterMsgFlagsLB);
            flowMsg.TxFlags = (int)CanMain.getSelectedFlags(ptg.getMessageFlags(), filterMsgFlagsLB);
            int filter_id = 0;

            // errTest decides success; on failure errInfo is shown and no row is added.
            int retValue = ptg.Gl_PassThruStartMsgFilter(filterType, pMaskMsg, pPatternMsg, pFlowMsg, out filter_id);
            string errInfo;
            if (parent.parent.errTest(retValue, out errInfo)) {
                try {
                    string[] filterTypeStrs = { "Pass", "Block", "Flow" };

                    DataGridViewRowCollection rows = filterDGV.Rows;
                    int rowIdx = filterDGV.Rows.Add();
                    DataGridViewRow row = rows[rowIdx];
                    row.Tag = new filterset.filteritem { type = filterType, protocol = protocol, mask = mask, pattern = pattern, flow = flow, datasize = datasize };
                    DataGridViewCellCollection cells = row.Cells;
                    cells[0].Value = filter_id;
                    // filterType 1, 2 or 3 selects "Pass", "Block" or "Flow".
                    cells[1].Value = filterTypeStrs[filterType - 1];
                    cells[2].Value = string.Format("{0:x2} ", maskMsg.Data[0]) +
                                     string.Format("{0:x2} ", maskMsg.Data[1]) +
                                     string.Format("{0:x2} ", maskMsg.Data[2]) +
                                     string.Format("{0:x2} ", maskMsg.Data[3]);
                    cells[3].Value = string.Format("{0:x2} ", patternMsg.Data[0]) +
                                     string.Format("{0:x2} ", patternMsg.Data[1]) +
                                     string.Format("{0:x2} ", patternMsg.Data[2]) +
                                     string.Format("{0:x2} ", patternMsg.Data[3]);
                    cells[4].Value = string.Format("{0:x2} ", flowMsg.Data[0]) +
                                     string.Format("{0:x2} ", flowMsg.Data[1]) +
                                     string.Format("{0:x2} ", flowMsg.Data[2]) +
                                     string.Format("{0:x2} ", flowMsg.Data[3]);
                    // Shows the mask message's TxFlags as four bytes, most significant first:
                    // 0x00000040 displays as "00 00 00 40 ".
                    cells[5].Value = string.Format("{0:x2} ", (((UInt32)maskMsg.TxFlags >> 24) & 0xFF)) +
                                     string.Format("{0:x2} ", (((UInt32)maskMsg.TxFlags >> 16) & 0xFF)) +
                                     string.Format("{0:x2} ", (((UInt32)maskMsg.TxFlags >> 8) & 0xFF)) +
                                     string.Format("{0:x2} ", (((UInt32)maskMsg.TxFlags) & 0xFF));
                    parent.parent.appendText("Filter " + filter_id + " Activated.\r\n");
                } catch(ThreadAbortException abortThread) {
                    throw;
                } catch(Exception ex) {
                    // The filter has already been started at this point, so it stays active even
                    // though its row may be missing cells.
                    parent.parent.appendText("Exception! Filter " + filter_id + " is active, its row is incomplete: " + ex.Message + "\r\n", 5);
                }
            } else {
                MessageBox.Show(errInfo, "Filter Failure");
            }
        }

        /// <summary>
        /// Replaces the designer's sample items; entry 0 of txaddrlist is skipped in every branch.
        /// </summary>
        private void populateTxAddresses() {
            flowCtrlCB.Items.Clear();
            if(parent.parent.is29bit) {
                uint txAddr = Obd2Form.hexParse(parent.parent.testerAddrCB.Text) & 0x00000FF;

                // Each checked ECU yields base | ECU byte << 8 | tester byte, labelled with the
                // ECU name.
                if(parent.parent.ecuCLB.Items.Count > 0 && vehicle.txaddrlist.Count() > 1) {
                    uint rxAddrBase = Obd2Form.hexParse(vehicle.txaddrlist[1].address) & 0xFFFF0000;
                    for(int i = 0; i < parent.parent.ecuCLB.CheckedIndices.Count; i++) {
                        int ecuChk = parent.parent.ecuCLB.CheckedIndices[i];
                        uint rxAddr = Obd2Form.hexParse(vehicle.ecus[ecuChk].id);
                        uint tx = rxAddrBase;
                        tx |= (rxAddr << 8) & 0x0000FF00;
                        tx |= txAddr;
                        string addressItem = "0x" + string.Format("{0:x8}", tx) + " " + vehicle.ecus[ecuChk].name;
                        flowCtrlCB.Items.Add(addressItem);    
                    }
                } else {
                    // Each address keeps its top 24 bits and takes the tester byte as its low
                    // byte. Text from character 10 onwards (after "0x" and eight hex digits) is
                    // appended as a label.
                    for(int i = 1; i < vehicle.txaddrlist.Count; i++) {
                        uint rxAddr = Obd2Form.hexParse(vehicle.txaddrlist[i].address) & 0xFFFFFF00;
                        rxAddr |= txAddr;
                        string addressItem = "0x" + string.Format("{0:x8}", rxAddr);
                        if (vehicle.txaddrlist[i].address.Length >= 10) {
                            addressItem += vehicle.txaddrlist[i].address.Substring(10);
                        }
                        flowCtrlCB.Items.Add(addressItem);
                    }
                }
            } else {
                // In 11-bit mode the address strings are used as they are.
                for(int i = 1; i < vehicle.txaddrlist.Count(); i++) {
                    flowCtrlCB.Items.Add(vehicle.txaddrlist[i].address);
                }
            }
            // The first item becomes the default text; an empty list clears the text.
            if(flowCtrlCB.Items.Count > 0) {
                flowCtrlCB.Text = (string)flowCtrlCB.Items[0];
            } else {
                flowCtrlCB.Text = "";
            }
        }

        /// <summary>
        /// Fills the pattern combo; unlike the tx list, this starts at rxaddrlist entry 0.
        /// </summary>
        private void populateRxAddresses() {
            uint txAddr = Obd2Form.hexParse(parent.parent.testerAddrCB.Text) & 0x00000FF;
            filterPatternCB.Items.Clear();
            if(parent.parent.is29bit) {
                
                if(parent.parent.ecuCLB.Items.Count > 0 && vehicle.rxaddrlist.Count() > 0) {
                    // The mask clears bits 8 to 15, which are then filled with the tester byte,
                    // while the ECU byte is ORed into the low byte.
                    uint txAddrBase = Obd2Form.hexParse(vehicle.rxaddrlist[0].address) & 0xFFFF00FF;
                    for(int i = 0; i < parent.parent.ecuCLB.CheckedIndices.Count; i++) {
                        int ecuChk = parent.parent.ecuCLB.CheckedIndices[i];
                        uint rxAddr = Obd2Form.hexParse(vehicle.ecus[ecuChk].id);
                        uint rx = txAddrBase;
                        rx |= rxAddr & 0x000000FF;
                        rx |= (txAddr << 8) & 0x0000FF00;
                        string addressItem = "0x" + string.Format("{0:x8}", rx) + " " + vehicle.ecus[ecuChk].name;
                        filterPatternCB.Items.Add(addressItem);
                    }
                } else {
                    for(int i = 0; i < vehicle.rxaddrlist.Count(); i++) {
                        
                        // Example: an entry parsing to 0x18DAF110 with tester byte 0xF1 becomes
                        // 0x18DA0010, then 0x18DAF110 again.
                        uint txAddrBase = Obd2Form.hexParse(vehicle.rxaddrlist[i].address) & 0xFFFF00FF;
                        uint rx = txAddrBase;
                        rx |= (txAddr << 8) & 0x0000FF00;
                        string addressItem = "0x" + string.Format("{0:x8}", rx);
                        if (vehicle.rxaddrlist[i].address.Length >= 10) {
                            addressItem += vehicle.rxaddrlist[i].address.Substring(10);
                        }
                        filterPatternCB.Items.Add(addressItem);
                        
                    }
                }
            } else {
                // In 11-bit mode the address strings are used as they are.
                for(int i = 0; i < vehicle.rxaddrlist.Count(); i++) {
                    filterPatternCB.Items.Add(vehicle.rxaddrlist[i].address);
                }
            }
            if(filterPatternCB.Items.Count > 0) {
                filterPatternCB.Text = (string)filterPatternCB.Items[0];
            } else {
                filterPatternCB.Text = "";
            }
        }

        /// <summary>
        /// A one-time copy of the items and check states of txMsgFlagsLB; later changes there do
        /// not reach this list.
        /// </summary>
        private void populateMsgFilterFlags(PassThruGlue ptg) {
            for(int i = 0; i < parent.parent.txMsgFlagsLB.Items.Count; i++) {
                string item = (string)parent.parent.txMsgFlagsLB.Items[i];
                bool sel = parent.parent.txMsgFlagsLB.GetItemChecked(i);
                filterMsgFlagsLB.Items.Add(item);
                filterMsgFlagsLB.SetItemChecked(i, sel);
            }
        }
        /// <summary>
        /// Replaces the designer's items with "Single" followed by 0x00 to 0xFF, 257 entries in
        /// all, so any index above 0 is an address.
        /// </summary>
        private void initStartRangeCb() {
            startRangeCB.Items.Clear();
            startRangeCB.Items.Add("Single");
            setCbData(startRangeCB, 0, 0xFF, parent.parent.is29bit);
        }

        /// <summary>
        /// Clamps start to at least 0 and end to at least start, so at least one item is always
        /// added. Values are formatted as two-digit lowercase hex, so 10 becomes "0x0a".
        /// </summary>
        static private void setCbData(ComboBox cb, int start, int end, bool is29bit) {
            start = start < 0 ? 0 : start;
            end = end >= start ? end : start;
            for(int i = start; i <= end; i++) {
                cb.Items.Add(string.Format("0x{0:x2}", i));
            }
        }
        /// <summary>
        /// The end combo is enabled only when a real start address is chosen, and its list is
        /// rebuilt each time.
        /// </summary>
        private void startRangeCB_SelectedIndexChanged(object sender, EventArgs e) {
            ComboBox cb = (ComboBox)sender;
            endRangeCB.Enabled = cb.SelectedIndex > 0;
            int start = 0;
            setEndRangeData(cb, start);
        }

        /// <summary>
        /// When disabled, the end list is left empty with no selection. Otherwise it runs from
        /// start to start+7.
        /// </summary>
        private void setEndRangeData(ComboBox cb, int start) {
            endRangeCB.Items.Clear();
            endRangeCB.Text = "";
            if (endRangeCB.Enabled) {
                start = (int)Obd2Form.hexParse(cb.Text);
                // Example: 29-bit start 0xFC is capped at 0xFF. In 11-bit, start 0x03 gives 0x03
                // to 0x07, and start 0x10 gives only "0x10", because setCbData raises end to
                // start.
                int end = start + 7;
                if(parent.parent.is29bit) {
                    end = end > 0xFF ? 0xFF : end;
                } else {
                    end = end > 0x7 ? 0x7 : end;
                }
                setCbData(endRangeCB, start, end, parent.parent.is29bit);
            }
            // The last item is selected, so the default range is the widest one offered.
            if (endRangeCB.Items.Count > 0) {
                endRangeCB.SelectedIndex = endRangeCB.Items.Count - 1;
            }
        }
    }
}
