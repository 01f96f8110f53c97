/*
 * Turns a raw diagnostic response payload into on-screen output by using its first byte to pick a
 * handler. The constructor loads the mode and PID-group definitions from XML and builds a key list
 * that runs parallel to the mode list, so a response byte can be mapped back to its mode entry.
 * parseMode collects the vehicle's PID groups for that mode and then dispatches. Standard PID,
 * freeze-frame and extended PID responses go through findPidItem and extractData to a PidParser.
 * DTC and vehicle-info responses go to their panels, negative responses are explained as text, and
 * any other first byte is passed to the SsmParser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CanApp.DataMgmt;
using XmlClass = CanApp.DataMgmt.XmlClass;

namespace CanApp.Obd2.Protocol {
    /// <summary>
    /// Owns one SsmParser and hands it every response whose first byte has no case of its own, so
    /// both parsers share the same Obd2Form.
    /// </summary>
    public class ModeParser {
        /// <summary>
        /// Index of the response mode byte within a payload.
        /// </summary>
        public const int BYTE_MODE = 0;
        /// <summary>
        /// Index of the PID byte, or of the failed service byte in a negative response.
        /// </summary>
        public const int BYTE_PID = 1;
        /// <summary>
        /// Index of the negative response code byte that handleNrc switches on.
        /// </summary>
        public const int BYTE_ERRCODE = 2;

        Obd2Form parent;
        /// <summary>
        /// Positive-response first bytes, kept in the same order as modeFileAccess.modegroups so
        /// that index i here selects modegroups[i].
        /// </summary>
        private List<uint> modeKeys;
        private ModeFileAccess modeFileAccess;
        private PidGroupFileAccess pidGroupFileAccess;
        private SsmParser ssmParser;
        private XmlClass.vehicle vehicle;

        /// <summary>
        /// The XML files are loaded here, so an instance can parse only after construction
        /// finishes. The SsmParser is created first and loads its own copy of pidgroups.xml.
        /// </summary>
        public ModeParser(Obd2Form parent, XmlClass.vehicle vehicle) {
            this.parent = parent;
            this.vehicle = vehicle;

            this.ssmParser = new SsmParser(this.parent, this);

            this.pidGroupFileAccess = new PidGroupFileAccess(this.parent.parent, "pidgroups.xml");
            this.pidGroupFileAccess.load();

            this.modeFileAccess = new ModeFileAccess(this.parent.parent, "modes.xml");
            this.modeFileAccess.load();
            this.modeKeys = new List<uint>();
            // Each configured mode value is ORed with 0x40 to get the first byte of its positive
            // response. For example, a mode parsing to 0x01 gives the key 0x41.
            foreach (XmlClass.modeitem modeItem in this.modeFileAccess.modegroups) {
                this.modeKeys.Add((Utils.hexParse(modeItem.mode)|0x40));
            }
        }

        /// <summary>
        /// Requires a payload of at least one byte. The handlers called from here read further
        /// fixed positions, and findPidItem throws for an unconfigured PID, which propagates to the
        /// caller.
        /// </summary>
        public void parseMode(byte[] payload) {
            // The byte is widened to uint for the lookup. A miss returns -1, and the code then
            // falls back to a blank mode item.
            int modeIndex = this.modeKeys.IndexOf(payload[0]);
            // With the blank fallback, the mode text is whatever a new modeitem holds, so normally
            // no vehicle PID group matches it and pidGroups stays empty.
            XmlClass.modeitem modeItem = modeIndex >= 0 ? this.modeFileAccess.modegroups[modeIndex] : new XmlClass.modeitem();
            string mode = modeItem.mode;
            this.parent.parent.appendText("Mode: " + modeItem.name + "\r\n");
            List<XmlClass.pidgroup> pidGroups = new List<XmlClass.pidgroup>();
            // Resolves the vehicle's PID-group references for this mode by id against the full
            // group list. If the same id appears twice, the group is added twice and numbered
            // twice in the log.
            foreach (XmlClass.vehicle.pidgroup pg in this.vehicle.pidgroups) {
                if (pg.mode.Equals(mode)) {
                    foreach (XmlClass.pidgroup pidGroup in this.pidGroupFileAccess.pidgrouplist) {
                        if (pidGroup.id.Equals(pg.id)) {
                            pidGroups.Add(pidGroup);
                            this.parent.parent.appendText("Pid Group [" + pidGroups.Count + "]=" + pidGroup.name + "\r\n");
                        }
                    }
                }
            }
            // Dispatches on the raw first byte rather than on the mode entry, so the SSM fallback
            // in the default case still works when the mode lookup missed.
            switch (payload[0]) {
                // Current-data reply. The result is drawn in resultPanel, and the panel's text
                // area is then hidden.
                case 0x41:
                    this.handleBasicPids(pidGroups, payload);
                    this.parent.resultPanel.hideText();
                    break;
                // Freeze-frame reply, which carries an extra frame byte that handleBasicPids
                // skips. Output goes to freezeFramePanel.
                case 0x42:
                    this.handleBasicPids(pidGroups, payload);
                    this.parent.freezeFramePanel.hideText();
                    break;
                // Codes 0x43, 0x47 and 0x4A all pass the whole payload, header included, to the
                // DTC panel to decode.
                case 0x43:
                    this.parent.dtcPanel.displayDtcs(payload);
                    break;
                // These bytes are recognised, but no handler is called, so nothing beyond the mode
                // and group log lines is shown.
                case 0x44:
                    break;
                case 0x45:
                    break;
                case 0x46:
                    break;
                case 0x47:
                    this.parent.dtcPanel.displayDtcs(payload);
                    break;
                case 0x48:
                    break;
                case 0x49:
                    this.parent.vehicleInfoPanel.displayVehicleInfo(payload);
                    break;
                case 0x4A:
                    this.parent.dtcPanel.displayDtcs(payload);
                    break;
                // 0x62 is 0x22 ORed with 0x40, the reply form that carries a two-byte identifier.
                // It is handled by handleExtendedPids.
                case 0x62:
                    this.handleExtendedPids(pidGroups, payload);
                    break;
                // Both bytes route to handleNrc, which reads the failed service from index 1 and
                // the code from index 2.
                case 0x78:
                case 0x7F:
                    this.handleNrc(payload);
                    break;
                // Anything unmatched is tried as an SSM response. The SsmParser silently ignores
                // bytes it does not know.
                default:
                    this.handleOptionalResponses(payload);
                    break;
            }
        }

        /// <summary>
        /// Layout is mode, PID, optional frame number, then data. For example, 41 0C 1A F8 gives
        /// PID 0x0C and data {1A, F8}. A 42 reply with a frame byte starts its data at index 3.
        /// </summary>
        private void handleBasicPids(List<XmlClass.pidgroup> pidGroups, byte[] payload) {
            int pid = payload[1];
            // For 0x42 the third byte is the frame number, so the data starts one byte later than
            // for 0x41.
            int headerSize = payload[0] == 0x42 ? 3 : 2; // 42 pid frame data...
            XmlClass.pidgroup.pidlist pidListItem = findPidItem(pidGroups, pid);
            byte[] data = extractData(payload, headerSize);
            this.parent.parent.appendText("Pid: " + pidListItem.name + "\r\n");
            // The PidParser draws into the freeze-frame panel for 0x42 and into the result panel
            // for every other byte routed here.
            PidParser pidParser = new PidParser(this.parent, pidListItem, payload[0] == 0x42 ? this.parent.freezeFramePanel : this.parent.resultPanel);
            pidParser.parsePid(data);
        }

        /// <summary>
        /// The identifier is big-endian in bytes 1 and 2. For example, 62 F1 90 57 ... gives PID
        /// 0xF190 and data starting at 0x57. Unlike the basic path, no PID log line is written and
        /// no target panel is passed.
        /// </summary>
        private void handleExtendedPids(List<XmlClass.pidgroup> pidGroups, byte[] payload) {
            int pid = (payload[1] << 8) | payload[2];
            int headerSize = 3;
            XmlClass.pidgroup.pidlist pidListItem = findPidItem(pidGroups, pid);
            byte[] data = extractData(payload, headerSize);
            PidParser pidParser = new PidParser(this.parent, pidListItem);
            pidParser.parsePid(data);
        }

        /// <summary>
        /// Returns a new array holding everything after the first headerSize bytes. A payload
        /// exactly headerSize long gives an empty array. A shorter payload makes the length
        /// negative, and the array allocation then throws.
        /// </summary>
        public static byte[] extractData(byte[] payload, int headerSize) {
            byte[] data = new byte[payload.Length - headerSize];
            Array.Copy(payload, headerSize, data, 0, (payload.Length - headerSize));
            return data;
        }

        /// <summary>
        /// Searches groups in list order and PIDs in file order, and returns the first entry whose
        /// parsed PID equals the requested value.
        /// </summary>
        private static XmlClass.pidgroup.pidlist findPidItem(List<XmlClass.pidgroup> pidGroups, int pid) {
            XmlClass.pidgroup.pidlist returnObj = null;
            foreach (XmlClass.pidgroup pidGroup in pidGroups) {
                // The inner break leaves only this group's loop, so the check after it is what
                // stops the outer loop once a match is found.
                foreach (XmlClass.pidgroup.pidlist pidListItem in pidGroup.pids) {
                    if (Utils.hexParse(pidListItem.pid) == pid) {
                        returnObj = pidListItem;
                        break;
                    }
                }
                if (returnObj != null)
                    break;
            }
            // Throws instead of returning null, so callers never get a missing item. The message
            // prints the PID in lowercase hex with at least two digits, for example 0x0c or
            // 0xf190.
            if (returnObj == null)
                throw new Exception("Received PID '" + string.Format("0x{0:x2}", pid) + "' is not configured.");
            return returnObj;
        }

        /// <summary>
        /// Forwards the whole payload unchanged, so the SsmParser sees the same first byte that
        /// parseMode switched on.
        /// </summary>
        private void handleOptionalResponses(byte[] payload) {
            this.ssmParser.handleSsm(payload);
        }

        /// <summary>
        /// Expects the failed service at index 1 and the code at index 2. For example, 7F 22 31
        /// names the mode entry whose value parses to 0x22 and appends the "Request Out Of Range"
        /// text.
        /// </summary>
        private void handleNrc(byte[] payload) {
            uint failedService = payload[1];
            string modeDesc = "";
            // Keeps scanning after a match, so if several mode entries parse to the same value,
            // the last one's heading is used.
            for (int ix = 0; ix < this.modeFileAccess.modegroups.Count; ix++) {
                if (failedService == Utils.hexParse(this.modeFileAccess.modegroups[ix].mode))
                    modeDesc = this.modeFileAccess.modegroups[ix].mode + ": " + this.modeFileAccess.modegroups[ix].name + "\r\n\r\n";
            }
            // Acts as a show/hide switch: every code leaves it at 4, and only 0x78 lowers it, so
            // the output step is skipped for that code.
            int minPayloadSize = 4;
            // Each known code appends a fixed heading and explanation after the mode heading.
            // Unknown codes append a marker with the code in two-digit hex.
            switch (payload[2]) {
                case 0x10:
                    modeDesc += "General Reject - Service rejected by ECU.\r\n\r\nThis response code indicates that the service is rejected\r\nbut the server (ECU) does not specify the reason of the rejection.";
                    break;
                case 0x11:
                    modeDesc += "Service Not Supported - Service not supported by ECU.\r\n\r\nThis response code indicates that the requested action will not\r\nbe taken because the server (ECU) does not support the requested service.";
                    break;
                case 0x12:
                    modeDesc += "Sub Function Not Supported -Invalid Format\r\n\r\nThis response code indicates that the requested action will not\r\nbe taken because the server (ECU) does not support the arguments of\r\nthe request message or the format of the argument bytes do not match\r\nthe prescribed format for the specified service.";
                    break;
                case 0x13:
                    modeDesc += "Incorrect Message Length Or Invalid Format\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nlength of the received request message does not match the prescribed length for the\r\nspecified service or because the format of the parameters does not match the\r\nprescribed format for the specified service.";
                    break;
                case 0x14:
                    modeDesc += "Sub Function Not Supported -Invalid Format\r\n\r\nThis response code shall be reported by the server if the response to be generated\r\nexceeds the maximum number of bytes available by the underlying network layer.\r\nEXAMPLE This problem may occur when several DIDs are requested at a time and the\r\ncombination of all DIDs in the response exceeds the limit of the underlying transport protocol.\r\n";
                    break;
                case 0x21:
                    modeDesc += "Busy - Repeat Request\r\nThis response code indicates that the\r\nserver (ECU) is temporarily too busy to perform the requested operation.\r\nFor ISO 15765-4 protocol the client (external test equipment) shall behave\r\nas defined in ISO 15765-4. In a multi-client (more than one external test\r\nequipment, e.g. telematic client) environment the diagnostic request\r\nmessage of one client might be blocked temporarily by a negative response\r\nmessage with response code $21 while another client finishes\r\na diagnostic task.\r\n\r\nTherefore this negative response code is only allowed to be used during the\r\ninitialization sequence of the protocol.\r\n\r\nNOTE If the server (ECU) is able to perform the diagnostic task but needs\r\nadditional time to finish the task and prepares the response message,\r\nthe negative response message with response code $78 are used instead of $21.";
                    break;
                case 0x22:
                    modeDesc += "Conditions Not Correct Or Request Sequence Error\r\n\r\nThis response code indicates that the requested action will not be taken\r\nbecause the server (ECU) prerequisite conditions are not met. This request\r\nmay also occur when sequence-sensitive requests are issued in the wrong order.";
                    break;
                case 0x24:
                    modeDesc += "Request Sequence Error\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver expects a different sequence of request messages or message to that sent by\r\nthe client. This may occur when sequence-sensitive requests are issued in the wrong\r\norder.\r\nEXAMPLE A successful SecurityAccess service specifies a sequence of requestSeed and\r\nsendKey as sub-functions in the request messages. If the sequence is sent differently by the\r\nclient, the server shall send a negative response message with the negative response code\r\n24 hex - requestSequenceError.\r\n";
                    break;
                case 0x25:
                    modeDesc += "No Response From Subnet Component\r\n\r\nThis response code indicates that the server has received the request but the\r\nrequested action could not be performed by the server, as a subnet component\r\nwhich is necessary to supply the requested information did not respond within the\r\nspecified time.\r\nThe noResponseFromSubnetComponent negative response shall be implemented\r\nby gateways in electronic systems which contain electronic subnet components and\r\nwhich do not directly respond to the client’s request. The gateway may receive the\r\nrequest for the subnet component and then request the necessary information from\r\nthe subnet component. If the subnet component fails to respond, the server shall use\r\nthis negative response to inform the client about the failure of the subnet component.\r\nThis response code is, in general, supported by each diagnostic service, unless\r\notherwise stated in the data-link-specific implementation document; therefore, it is\r\nnot listed in the list of applicable response codes of the diagnostic services.\r\n";
                    break;
                case 0x26:
                    modeDesc += "Failure Prevents Execution Of Requested Action\r\n\r\nThis response code indicates that the requested action will not be taken because a\r\nfailure condition, identified by a DTC (with at least one DTC status bit for TestFailed,\r\nPending, Confirmed or TestFailedSinceLastClear set to 1), has occurred and that\r\nthis failure condition prevents the server from performing the requested action.\r\nThis NRC can, for example, direct the technician to read DTCs in order to identify\r\nand fix the problem.\r\nNOTE This implies that diagnostic services used to access DTCs shall not implement this\r\nNRC, as an external test tool may check for the above NRC and automatically request DTCs\r\nwhenever the above NRC has been received.\r\nThis response code is, in general, supported by each diagnostic service (except the\r\nservices mentioned above), unless otherwise stated in the data-link-specific\r\nimplementation document; therefore, it is not listed in the list of applicable response\r\ncodes of the diagnostic services.\r\n";
                    break;
                case 0x31:
                    modeDesc += "Request Out Of Range\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver has detected that the request message contains a parameter which attempts\r\nto substitute a value beyond its range of authority (e.g. attempting to substitute a\r\ndata byte of 111 when the data is only defined to 100), or which attempts to access a\r\ndataIdentifier/routineIdentifer that is not supported or not supported in active session.\r\nThis response code shall be implemented for all services which allow the client to\r\nread data, write data or adjust functions by data in the server.\r\n";
                    break;
                case 0x33:
                    modeDesc += "Security Access Denied\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver’s security strategy has not been satisfied by the client.\r\nThe server shall send this response code if one of the following cases occurs:\r\n - the test conditions of the server are not met;\r\n - the required message sequence, e.g. DiagnosticSessionControl, securityAccess, is not met;\r\n - the client has sent a request message which requires an unlocked server.\r\nBesides the mandatory use of this negative response code as specified in the\r\napplicable services within this part of ISO 14229, this negative response code can\r\nalso be used for any case where security is required and is not yet granted to\r\nperform the required service.\r\n";
                    break;
                case 0x35:
                    modeDesc += "Invalid Key\r\n\r\nThis response code indicates that the server has not given security access because\r\nthe key sent by the client did not match with the key in the server’s memory. This\r\ncounts as an attempt to gain security. The server shall remain locked and increment\r\nits internal securityAccessFailed counter.\r\n";
                    break;
                case 0x36:
                    modeDesc += "Exceed Number Of Attempts\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nclient has unsuccessfully attempted to gain security access more times than the\r\nserver’s security strategy will allow.\r\n";
                    break;
                case 0x37:
                    modeDesc += "Required Time Delay Not Expired\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nclient’s latest attempt to gain security access was initiated before the server’s\r\nrequired timeout period had elapsed.\r\n";
                    break;
                case 0x70:
                    modeDesc += "Upload Download Not Accepted\r\n\r\nThis response code indicates that an attempt to upload/download to a server’s\r\nmemory cannot be accomplished due to fault conditions.\r\n";
                    break;
                case 0x71:
                    modeDesc += "Transfer Data Suspended\r\n\r\nThis response code indicates that a data transfer operation was halted due to a fault.\r\nThe active transferData sequence shall be aborted.\r\n";
                    break;
                case 0x72:
                    modeDesc += "General Programming Failure\r\n\r\nThis response code indicates that the server detected an error when erasing or\r\nprogramming a memory location in the permanent memory device (e.g. Flash Memory).\r\n";
                    break;
                case 0x73:
                    modeDesc += "Wrong Block Sequence Counter\r\n\r\nThis response code indicates that the server detected an error in the sequence of\r\nblockSequenceCounter values. Note that the repetition of a TransferData request\r\nmessage with a blockSequenceCounter equal to the one included in the previous\r\nTransferData request message shall be accepted by the server.\r\n";
                    break;
                // A pending reply only means the real answer is still coming, so the text is built
                // but lowering minPayloadSize keeps it from being shown or logged.
                case 0x78:
                    minPayloadSize = 3;
                    modeDesc += "Request Correctly Received - Response Pending\r\n\r\nThis response code indicates that the request message was received\r\ncorrectly, and that any parameters in the request message were valid,\r\nbut the action to be performed may not be completed yet. This response\r\ncode can be used to indicate that the request message was properly\r\n received and does not need to be re-transmitted,\r\nbut the server (ECU) is not yet ready to receive another request.\r\n\r\nThe negative response message with this response code may be repeated\r\nby the ECU(s) within P2K-Line = P2CAN = P2*max until the positive response\r\nmessage with the requested data is available.";
                    break;
                case 0x7E:
                    modeDesc += "Sub Function Not Supported In Active Session\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver does not support the requested sub-function in the session currently active.\r\nWithin the programmingSession, negative response code SFNS\r\n(subFunctionNotSupported) may optionally be reported instead of negative response\r\ncode SNFSIAS (subFunctionNotSupportedInActiveSession). This response code\r\nshall only be used when the requested sub-function is known to be supported in\r\nanother session, otherwise response code SFNS (subFunctionNotSupported) shall\r\nbe used.\r\nThis response code shall be supported by each diagnostic service with a subfunction\r\nparameter, if not otherwise stated in the data-link-specific implementation\r\ndocument; therefore, it is not listed in the list of applicable response codes of the\r\ndiagnostic services.\r\n";
                    break;
                case 0x7F:
                    modeDesc += "Service Not Supported In Active Session\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver does not support the requested service in the session currently active. This\r\nresponse code shall only be used when the requested service is known to be\r\nsupported in another session, otherwise response code SNS (serviceNotSupported)\r\nshall be used.\r\nThis response code is, in general, supported by each diagnostic service, unless\r\notherwise stated in the data-link-specific implementation document; therefore, it is\r\nnot listed in the list of applicable response codes of the diagnostic services.\r\n";
                    break;
                case 0x81:
                    modeDesc += "Rpm Too High\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for RPM is not met (current RPM is above a\r\npreprogrammed maximum threshold).\r\n";
                    break;
                case 0x82:
                    modeDesc += "Rpm Too Low\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for RPM is not met (current RPM is below a\r\npreprogrammed minimum threshold).\r\n";
                    break;
                case 0x83:
                    modeDesc += "Engine Is Running\r\n\r\nThis is required for those actuator tests which cannot be actuated while the engine is\r\nrunning. This is different from the RPM too high negative response and needs to be\r\nallowed.\r\n";
                    break;
                case 0x84:
                    modeDesc += "Engine Is Not Running\r\n\r\nThis is required for those actuator tests which cannot be actuated unless the Engine\r\nis running. This is different from the RPM too low negative response and shall be allowed.\r\n";
                    break;
                case 0x85:
                    modeDesc += "Engine Run Time Too Low\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for engine run time is not met (current engine run time\r\nis below a preprogrammed limit).\r\n";
                    break;
                case 0x86:
                    modeDesc += "Temperature Too High\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for temperature is not met (current temperature is\r\nabove a preprogrammed maximum threshold).\r\n";
                    break;
                case 0x87:
                    modeDesc += "Temperature Too Low\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for temperature is not met (current temperature is below\r\na preprogrammed minimum threshold).\r\n";
                    break;
                case 0x88:
                    modeDesc += "Vehicle Speed Too High\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for vehicle speed is not met (current VS is above a\r\npreprogrammed maximum threshold).\r\n";
                    break;
                case 0x89:
                    modeDesc += "Vehicle Speed Too Low\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for vehicle speed is not met (current VS is below a\r\npreprogrammed minimum threshold).\r\n";
                    break;
                case 0x8A:
                    modeDesc += "Throttle/Pedal Too High\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for throttle/pedal position is not met (current TP/APP is\r\nabove a preprogrammed maximum threshold).\r\n";
                    break;
                case 0x8B:
                    modeDesc += "Throttle/Pedal Too Low\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for throttle/pedal position is not met (current TP/APP is\r\nbelow a preprogrammed minimum threshold).\r\n";
                    break;
                case 0x8C:
                    modeDesc += "Transmission Range Not In Neutral\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for being in neutral is not met (current transmission\r\nrange is not in neutral).\r\n";
                    break;
                case 0x8D:
                    modeDesc += "transmissionRangeNotInGear\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for being in gear is not met (current transmission range\r\nis not in gear).\r\n";
                    break;
                case 0x8F:
                    modeDesc += "Brake Switch(es) Not Closed (brake pedal not pressed or not applied)\r\n\r\nFor safety reasons, this is required before beginning certain tests, and must be\r\nmaintained for the entire duration of the test.\r\n";
                    break;
                case 0x90:
                    modeDesc += "Shifter Lever Not In Park\r\n\r\nFor safety reasons, this is required before beginning certain tests, and must be\r\nmaintained for the entire duration of the test.\r\n";
                    break;
                case 0x91:
                    modeDesc += "Torque Converter Clutch Locked\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for torque converter clutch is not met (current TCC\r\nstatus is above a preprogrammed limit or locked).\r\n";
                    break;
                case 0x92:
                    modeDesc += "Voltage Too High\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for voltage at the primary pin of the server (ECU) is not\r\nmet (current voltage is above a preprogrammed maximum threshold).\r\n";
                    break;
                case 0x93:
                    modeDesc += "Voltage Too Low\r\n\r\nThis response code indicates that the requested action will not be taken because the\r\nserver prerequisite condition for voltage at the primary pin of the server (ECU) is not\r\nmet (current voltage is below a preprogrammed maximum threshold).\r\n";
                    break;
                default:
                    modeDesc = modeDesc + " * UNKNOWN * code=" + string.Format("0x{0:x2}", payload[2]);
                    break;
            }
            // For every code except 0x78, shows a modal message box and then writes the same text
            // to the log. The box blocks the calling thread until it is dismissed.
            if (minPayloadSize >= 4) {
                System.Windows.Forms.MessageBox.Show(modeDesc, "ECU Error Response");
                this.parent.parent.appendText(modeDesc);
            }
        }
    }
}
