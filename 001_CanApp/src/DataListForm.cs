/*
 * Shows live CAN traffic in a grid with one row per message ID, and appends each received frame to
 * the parent's log writer. Start installs a pass filter and launches loggerThread, which reads one
 * message at a time through PassThruGlue, or makes synthetic ones in test mode, and hands each to
 * dispMsg. dispMsg formats the ID and payload, then calls setData, which marshals onto the UI
 * thread to update the grid. Stop, form closing and the end of the loop all go through
 * stopHandler, which ends the thread on the UI thread. lockObject keeps log writes from the worker
 * thread and the comment button from interleaving.
 */
using CanApp.Api;
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.IO;

namespace CanApp {
	public partial class DataListForm : Form {
		/// <summary>
		/// Maps each ID string to the index of its grid row, so repeated IDs update one row instead
		/// of adding new ones.
		/// </summary>
		private Hashtable hashtable = new Hashtable();
		private Thread oThread = null;
		private bool doRun = true;
		private long n = 0;
		private CanMain parent;
		private CanApp.Api.PassThruGlue ptg;
		private Protocols protocol;
		/// <summary>
		/// Seconds string of the most recently logged frame; addTxtBT_Click stamps user comments
		/// with it and leaves it empty until a frame is logged.
		/// </summary>
		private string secStr = "";
		private object lockObject = new Object();
		/// <summary>
		/// Set by setLoggerFilter and passed back to PassThruStopMsgFilter by stopBT_Click.
		/// </summary>
		private int filterId = -1;

		public delegate bool setDataFunc(long count, string timestamp, string msgIdStr, string data);
		public delegate void stopHandlerFunc();

		public DataListForm(CanMain parent, PassThruGlue ptg, Protocols protocol) {
			this.parent = parent;
			this.ptg = ptg;
			this.protocol = protocol;

			InitializeComponent();
		}

		private void DataListForm_FormClosing(object sender, FormClosingEventArgs e) {
			stopHandler();
			parent.childClosed();
		}

		/// <summary>
		/// Returns false when marshalling fails or the grid update throws; dispMsg then skips the
		/// log write and loggerThread stops.
		/// </summary>
		public bool setData(long count, string timestamp, string msgIdStr, string data) {
			bool retv = false;
			if(this.InvokeRequired) {
				try {
					setDataFunc d = new setDataFunc(setData);
					Object[] objs = { count, timestamp, msgIdStr, data };
					retv = (bool)(this.Invoke(d, objs));
				} catch(TargetParameterCountException ex) {
					System.Windows.Forms.MessageBox.Show("Exception: " + ex.Message + "\r\nmsgIdStr='" + msgIdStr + "'", "");
				} catch(System.ObjectDisposedException) {
					// swallow it...
				}
			} else {
				try {
					DataGridViewRowCollection rows = tracedata.Rows;

					// Once the grid holds more than 1000 rows, the oldest row and its ID key are
					// dropped. Every stored index is then lowered by one so it still points at the
					// same row; an ID at index 5 moves to 4.
					if(rows.Count > 1000) {
						hashtable.Remove(rows[0].Cells[2].Value);
						rows.RemoveAt(0);
						foreach(object key in hashtable.Keys.Cast<object>().ToArray()) hashtable[key] = (int)hashtable[key] - 1;
					}
					int index = 0;
					if(hashtable.ContainsKey(msgIdStr)) {
						index = (int)hashtable[msgIdStr];
					} else {
						index = rows.Add(1);
						hashtable.Add(msgIdStr, index);
					}

					DataGridViewRow row = rows[index];
					DataGridViewCellCollection cells = row.Cells;
					cells[0].Value = count;
					cells[1].Value = timestamp;
					cells[2].Value = msgIdStr;
					cells[3].Value = data;
					retv = true;
				} catch(Exception ex) {
					parent.appendText("Not able to display " + msgIdStr + ": " + ex.Message + "\r\n", 5);
				}
			}
			return retv;
		}

		private unsafe bool dispMsg(long count, PASSTHRU_MSG rxmsg) {
			bool retv = false;
			if((rxmsg.RxStatus & 2) != 0) {
				return true; // That was my own message
			}
			if(rxmsg.DataSize >= 4) {
				int canid = 0;
				String timestamp = rxmsg.Timestamp.ToString();
				String canidstr = "";
				String canidstr2 = "";
				// Get the CANID
				for(int i = 0; i < 4; i++) {
					// The first four data bytes form the ID in big-endian order: bytes 00 00 07 e8
					// give canidstr "00 00 07 e8 " for the grid key and canidstr2 "000007e8" for
					// the log.
					canid = (canid << 8) | (rxmsg.Data[i] & 0xff);
					canidstr += String.Format("{0:x2} ", rxmsg.Data[i] & 0xff);
					canidstr2 += String.Format("{0:x2}", rxmsg.Data[i] & 0xff);
				}
				String data = "";
				for(int i = 4; i < rxmsg.DataSize; i++) {
					if(i > 4) data += " ";
					data += String.Format("{0:x2}", rxmsg.Data[i] & 0xff);
				}
				retv = setData(count, timestamp, canidstr, data);
				if(retv) {
					// Log the message in the log file...
					TextWriter sw = parent.getLogWriter();

					if(sw != null) {
						long ticks = DateTime.Now.Ticks;
						secStr = parent.getSecondsStr(ticks);
						lock(lockObject) {
							sw.Write(secStr);
							sw.Write(" 1  ");
							sw.Write(canidstr2.PadRight(16, ' '));
							sw.Write("Rx   ");
							sw.Write("d ");
							// Payload length is written in hex without the four ID bytes; DataSize
							// 7 gives "3".
							sw.Write(String.Format("{0:x}", rxmsg.DataSize - 4) + " ");
							sw.WriteLine(data);
							sw.Flush();
						}
					}
				}
			}
			return retv;
		}

		private void tracedata_CellContentClick(object sender, DataGridViewCellEventArgs e) {

		}

		private void addTxtBT_Click(object sender, EventArgs e) {
			// Insert the comment into the log file...
			TextWriter sw = parent.getLogWriter();
			if(sw != null) {
				lock(lockObject) {
					sw.WriteLine(secStr + "    Comment: 0 " + textBox1.Text);
				}
			}
		}

		private void startBT_Click(object sender, EventArgs e) {
			// The filter is installed before the thread starts, so reads only see traffic the
			// filter lets through.
			setLoggerFilter();
			oThread = new Thread(new ThreadStart(this.loggerThread));
			oThread.Start();
			parent.appendText("Thread started.\r\n");
			startBT.Enabled = false;
			stopBT.Enabled = true;
		}

		private void stopBT_Click(object sender, EventArgs e) {
			stopHandler();
			ptg.Gl_PassThruStopMsgFilter(filterId);
			startBT.Enabled = true;
			stopBT.Enabled = false;
		}

		private void setLoggerFilter() {
			unsafe {
				PASSTHRU_MSG pmf = CanMain.getMaskedMsg(5);
				PASSTHRU_MSG pmp = CanMain.getMaskedMsg(5);
				PASSTHRU_MSG* maskMsg = &pmf;
				PASSTHRU_MSG* patternMsg = &pmp;
				int retv = ptg.Gl_PassThruStartMsgFilter(PassThruGlue.filters.PASS_FILTER, maskMsg, patternMsg, null, out filterId);
				string err;
				if(!parent.errTest(retv, out err)) {
					parent.appendText("Pass filter failed: " + err + "\r\n", 4);
				}
			}
		}

		protected void loggerThread() {
			doRun = true;
			// Get messages via passthru...
			unsafe {
				PASSTHRU_MSG rxmsg;
				PASSTHRU_MSG* rxmsgP = &rxmsg;
				int readCount = 1;
				int* readCountP = &readCount;
				// The timeout and the test box are read again on every pass, so changes apply
				// while the thread runs.
				while(doRun && this.Visible) {
					readCount = 1;
					int timeout = (int)timeoutUD.Value;
					n++;
					if(testCB.Checked) {
						testMessage(n, timeout);
						continue;
					} else {
						rxmsg.ProtocolID = protocol.id;
						int error = ptg.Gl_PassThruReadMsgs(rxmsgP, readCountP, timeout);
						if(error != 0) {
							switch(error) {
								case J2534_Error.ERR_TIMEOUT: {
										parent.appendText("[" + n + "]: {" + readCount + "} [" + error + "] " + ptg.lastError + "\r\n");
										break;
									}
								case PassThruGlue.NO_CHANNEL: {
										parent.appendText("[" + n + "]: Not Connected - please connect first.\r\n");
										doRun = false;
										break;
									}
								case PassThruGlue.READ_FAIL: {
										doRun = false;
										break;
									}
								default: {
										parent.appendText("[" + n + "]: {" + readCount + "} [" + error + "] " + ptg.lastError + "\r\n");
										break;
									}
							}
							// Pauses after any read error before the next attempt.
							Thread.Sleep(400);
						} else {
							if(!dispMsg(n, rxmsg)) {
								MessageBox.Show("Not able to display data, stopping...");
								doRun = false;
							}
						}
					}
				} // while(doRun)...
			} // unsafe {}...

			parent.appendText("Thread ended.\r\n");
			// Runs on the worker thread, so stopHandler passes the cleanup to the UI thread.
			stopHandler();
		}

		public void stopHandler() {
			if(this.InvokeRequired) {
				try {
					stopHandlerFunc d = new stopHandlerFunc(stopHandler);
					// ObjectDisposedException is caught because the form may already be gone when
					// the thread finishes.
					this.Invoke(d, new Object[] {});
				} catch(TargetParameterCountException ex) {
					System.Windows.Forms.MessageBox.Show("Exception: " + ex.Message + "\r\n");
				} catch(System.ObjectDisposedException) {
						// Swallow it...
				}
			} else {
				// Try to do it ourselves, never throw an exception, we are trying to clean up anyway.
				try {
					stop_thread();
				} catch {}
			}
		}

		private void stop_thread() {
			if(oThread != null) {
				doRun = false;
				parent.appendText("CAN Msg Listener Thread stopping.\r\n");
				oThread.Abort();
				// Waits up to four seconds for the aborted thread to end, then forgets it so a
				// later Start can create a fresh thread.
				oThread.Join(4000);
				oThread = null;
				parent.appendText("CAN Msg Listener Thread stopped.\r\n");
			}
		}

		private void testMessage(long n, int timeout) {
			unsafe {
				PASSTHRU_MSG rxmsg = CanMain.getMaskedMsg(5);
				rxmsg.Timestamp = 1663505644;
				rxmsg.DataSize = 7;
				Random rand = new Random();
				// Next's upper bound is exclusive, so the last ID byte is 0 to 5 and test mode
				// fills at most six rows, each with payload 01 02 03.
				int rval = rand.Next(0, 6);
				rxmsg.Data[3] = (byte)rval;
				rxmsg.Data[4] = 1;
				rxmsg.Data[5] = 2;
				rxmsg.Data[6] = 3;
				dispMsg(n, rxmsg);
				// Sleeping for the chosen timeout paces test frames the same way a real read would
				// wait.
				Thread.Sleep(timeout);
			}
		}


	}
}
