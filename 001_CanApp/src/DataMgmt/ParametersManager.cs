/*
 * Shows parameter items from ParametersFileAccess in an editable grid and saves the edited list
 * back. Each row keeps its parameteritem in the hidden paramItem column. Edits are copied into
 * that item when a row validates, or through CellEndEdit once min and max are filled. A new row
 * creates an item and appends it to paramlist; a deleted row removes its item. ID, min and max
 * must be hex, checked with Utils.hexParse per cell and per row. Any edit sets a dirty flag, and
 * closing the form then offers to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using CanApp;
using CanApp.DataMgmt.XmlClass;
using CanApp.DataMgmt.XmlClass.Enums;

namespace CanApp.DataMgmt
{
	public class ParametersManager : Form
	{
		private Button closeButton;
		private Button saveButton;
		private DataGridView paramsDgv;

		private CanMain parent;
		private ParametersFileAccess parametersFileAccess;

		/// <summary>
		/// Refers to the list object that parametersFileAccess exposes after load, not a copy, so
		/// Add and Remove here act on that object.
		/// </summary>
		private List<parameteritem> paramlist;
		private DataGridViewTextBoxColumn paramItem;
		private DataGridViewTextBoxColumn parameterId;
		private DataGridViewTextBoxColumn parameterName;
		private DataGridViewTextBoxColumn parameterDescription;
		private DataGridViewTextBoxColumn parameterMin;
		private DataGridViewTextBoxColumn parameterMax;
		private DataGridViewTextBoxColumn parameterProtocols;
		private DataGridViewCheckBoxColumn parameterSecured;
		/// <summary>
		/// Set by cell edits, by the description and protocol dialogs, and by deletions; only
		/// saveData clears it.
		/// </summary>
		private bool dirty = false;

		public ParametersManager(CanMain parent)
		{
			this.parent = parent;
			InitializeComponent();

			parametersFileAccess = new ParametersFileAccess(this.parent);
			// load must run before paramlist is read, because the list is taken from the file
			// access object afterwards.
			parametersFileAccess.load();
			paramlist = parametersFileAccess.paramlist;

			refreshData();
		}


		private void refreshData()
		{
			DataGridViewRowCollection rows = this.paramsDgv.Rows;
			rows.Clear();
			foreach (parameteritem p in paramlist)
			{
				int index = rows.Add(1);
				DataGridViewRow dgvrow = rows[index];
				DataGridViewCellCollection cells = dgvrow.Cells;

				// Storing the item in the hidden column lets later handlers find which
				// parameteritem a row edits; a row with null here has no item yet.
				cells["paramItem"].Value = p;
				// For example, id 10 shows as 0x0a: "x2" pads to at least two lowercase hex
				// digits, and larger values simply use more digits.
				cells["parameterId"].Value = "0x" + p.id.ToString("x2");
				cells["parameterId"].ReadOnly = true;
				cells["parameterName"].Value = p.name;
				cells["parameterDescription"].Value = p.description;
				cells["parameterMin"].Value = "0x" + p.min.ToString("x2");
				cells["parameterMax"].Value = "0x" + p.max.ToString("x2");
				cells["parameterProtocols"].Value = "";
				cells["parameterSecured"].Value = p.secured;
				// A secured row's checkbox is locked so it stays secured, while an unsecured row
				// can still be ticked.
				cells["parameterSecured"].ReadOnly = p.secured;

				// construct comma delimited string of protocol names in parameterProtocols
				string pStr = "";
				// Names follow the order of p.protocols, not of Protocols.protocols. An id with no
				// match adds nothing, and a null array leaves the cell empty.
				if (p.protocols != null)
				{
					bool first = true;
					foreach (int id in p.protocols)
					{
						foreach (Protocols pi in Protocols.protocols)
						{
							if (pi.id == id)
							{
								if (!first)
								{
									pStr += ",";
								}
								first = false;
								pStr += pi.name;
							}
						}
					}
					cells["parameterProtocols"].Value = pStr;
				}
			}
		}


		/// <summary>
		/// Checks only the ID, min and max columns, matching by index through parameterIndex, so
		/// those enum values must equal the column positions set in InitializeComponent. An empty
		/// cell passes. A non-hex value cancels, which keeps focus in the cell.
		/// </summary>
		private void paramsDgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			DataGridView dgv = (DataGridView)sender;
			if (dgv.Visible == true)
			{
				int rowIndex = e.RowIndex;
				int colIndex = e.ColumnIndex;

				// The as cast yields null for the checkbox column, so the secured column is
				// skipped here.
				DataGridViewCell cell = dgv[colIndex, rowIndex] as DataGridViewTextBoxCell;
				if (cell != null)
				{
					if (colIndex == (int)parameterIndex.id ||
						colIndex == (int)parameterIndex.min ||
						colIndex == (int)parameterIndex.max)
					{
						string str = e.FormattedValue.ToString();
						if (str.Length > 0)
						{
							try
							{
								Utils.hexParse(str);
							}
							catch
							{
								MessageBox.Show("'" + str + "' is invalid - cell must contain a hex value");
								e.Cancel = true;
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// A row with an empty ID passes unchecked, which lets a blank new row be left. colIndex
		/// records which parse is running so the catch can name and focus the failing column.
		/// </summary>
		private void paramsDgv_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			DataGridView dgv = (DataGridView)sender;
			if (dgv.Visible == true)
			{
				int rowIndex = e.RowIndex;
				DataGridViewRowCollection rows = dgv.Rows;
				if (rowIndex < rows.Count)
				{
					DataGridViewRow row = rows[rowIndex];
					DataGridViewCellCollection cells = row.Cells;
					string id = (string)cells["parameterId"].Value;
					string min = (string)cells["parameterMin"].Value;
					string max = (string)cells["parameterMax"].Value;

					// Example: ID "0x1f" with min "zz" fails on the second parse, so the message
					// names Min Value and focus moves to parameterMin.
					if (id != null && id.Trim().Length > 0)
					{
						int colIndex = 0;
						try
						{
							colIndex = (int)parameterIndex.id;
							Utils.hexParse(id);

							colIndex = (int)parameterIndex.min;
							Utils.hexParse(min);

							colIndex = (int)parameterIndex.max;
							Utils.hexParse(max);
						}
						catch
						{
							string colname = "";
							switch (colIndex)
							{
								case (int)parameterIndex.id:
									colname = "ID";
									dgv.CurrentCell = cells["parameterId"];
									break;
								case (int)parameterIndex.min:
									colname = "Min Value";
									dgv.CurrentCell = cells["parameterMin"];
									break;
								case (int)parameterIndex.max:
									colname = "Max Value";
									dgv.CurrentCell = cells["parameterMax"];
									break;
								default:
									colname = "Unknown";
									dgv.CurrentCell = cells["parameterId"];
									break;
							}
							MessageBox.Show("Column '" + colname + "' contains an invalid value.\r\nFormat shall be in hex (0xNN).");
							e.Cancel = true;
						}
					}
				}
			}
		}



		/// <summary>
		/// Copies the row's cells into its parameteritem, first creating and appending one if the
		/// row has none. The three hex cells are parsed again here.
		/// </summary>
		private void paramsDgv_RowValidated(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView dgv = (DataGridView)sender;
			if (dgv.Visible == true)
			{
				int rowIndex = e.RowIndex;
				DataGridViewRowCollection rows = dgv.Rows;
				if (rowIndex < rows.Count)
				{
					DataGridViewRow row = rows[rowIndex];
					DataGridViewCellCollection cells = row.Cells;
					if (cells["parameterId"].Value != null && cells["parameterId"].Value.ToString().Trim().Length > 0)
					{
						parameteritem p = (parameteritem)cells["paramItem"].Value;

						if (p == null)
						{
							p = new parameteritem();
							paramlist.Add(p);

							cells["paramItem"].Value = p;
							// A new row takes its protocol ids from the names shown in its
							// protocols cell, turned into a selection array and back into ids.
							updateProtocols(getCurrentProtocols((string)cells["parameterProtocols"].Value), out p.protocols);
						}

						p.id = Utils.hexParse((string)cells["parameterId"].Value);
						p.name = (string)cells["parameterName"].Value;
						p.description = (string)cells["parameterDescription"].Value;

						string minStr = (string)cells["parameterMin"].Value;
						p.min = Utils.hexParse(minStr);

						string maxStr = (string)cells["parameterMax"].Value;
						p.max = Utils.hexParse(maxStr);

						// An untouched checkbox cell holds null, which is treated as not secured.
						if (cells["parameterSecured"].Value == null ||
							cells["parameterSecured"].Value.ToString().Trim().Length == 0)
						{
							p.secured = false;
						}
						else
						{
							p.secured = (bool)cells["parameterSecured"].Value;
						}
					}
				}
			}
		}


		// Mono never raises RowValidating/RowValidated: a row is also taken after an edit, once its min and max are filled in.
		private void paramsDgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// This path calls RowValidated without RowValidating, so only the per-cell hex check
			// runs before the copy.
			DataGridViewCellCollection cells = paramsDgv.Rows[e.RowIndex].Cells;
			if (!string.IsNullOrEmpty(cells["parameterMin"].Value as string) && !string.IsNullOrEmpty(cells["parameterMax"].Value as string))
			{
				paramsDgv_RowValidated(sender, e);
			}
		}


		private void paramsDgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView dgv = (DataGridView)sender;
			if (dgv.Visible == true)
			{
				int colIndex = e.ColumnIndex;
				int rowIndex = e.RowIndex;
				DataGridViewRowCollection rows = dgv.Rows;

				if (rowIndex >= 0 && rowIndex < rows.Count)
				{
					DataGridViewRow row = rows[rowIndex];
					DataGridViewCellCollection cells = row.Cells;

					// The description column is read-only, so it is edited through TextEditor. On
					// OK, CellEndEdit is called so the item updates once min and max are set.
					if (colIndex == (int)parameterIndex.description)
					{
						// double click on the parameterDescription
						string desc = (string)cells["parameterDescription"].Value;
						desc = (desc == null) ? "" : desc;
						TextEditor te = new TextEditor(desc);

						if (te.ShowDialog(this) == DialogResult.OK)
						{
							cells["parameterDescription"].Value = te.text;
							dirty = true;
							paramsDgv_CellEndEdit(dgv, e);
						}
					}

					// On OK, the cell text is replaced, and so are the protocol ids if the row
					// already has an item. A row without one gets its ids later from this text in
					// RowValidated.
					if (colIndex == (int)parameterIndex.protocols)
					{
						// double click on the parameterProtocols
						bool[] currentProtocols = getCurrentProtocols((string)cells["parameterProtocols"].Value);
						ProtocolsEditor pe = new ProtocolsEditor(currentProtocols);

						if (pe.ShowDialog(this) == DialogResult.OK)
						{
							int[] newProtocols;
							string s = updateProtocols(pe.selected, out newProtocols);
							cells["parameterProtocols"].Value = s;
							parameteritem p = (parameteritem)cells["paramItem"].Value;
							if (p != null)
							{
								p.protocols = newProtocols;
							}
							dirty = true;
						}
					}
				}
			}
		}


		private void paramsDgv_KeyDown(object sender, KeyEventArgs e)
		{
			// Utils.deleteRows receives this form's deleting handler, so the secured and
			// confirmation checks below apply to key deletes.
			Utils.deleteRows(paramsDgv, e, paramsDgv_UserDeletingRow);
		}

		private void paramsDgv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			DataGridViewRow row = e.Row;
			DataGridViewCellCollection cells = row.Cells;
			parameteritem p = (parameteritem)cells["paramItem"].Value;

			// The type test treats null or any non-bool value as not secured instead of throwing
			// on the cast.
			bool secured = cells["parameterSecured"].Value is bool && (bool)cells["parameterSecured"].Value;

			if (secured == true)
			{
				MessageBox.Show("You are not permitted to delete a secured record.", "Access Denied",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
			}
			else
			{
				// A row with no item is deleted without asking, and paramlist is left unchanged.
				if (p != null)
				{
					string paramname = Convert.ToString(cells["parameterName"].Value);
					if (MessageBox.Show("Do you want to delete '" + paramname + "'?", "Confirm",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						e.Cancel = true;
					}
					else
					{
						dirty = true;
						paramlist.Remove(p);
					}
				}
			}
		}


		/// <summary>
		/// Walks Protocols.protocols in order and reads newselected at the same index, so
		/// newselected must be at least that long. Example: protocols A, B, C with selection {true,
		/// false, true} return "A,C" and the ids of A and C.
		/// </summary>
		private static string updateProtocols(bool[] newselected, out int[] newProtocols)
		{
			int index = 0;
			bool first = true;
			string s = "";
			List<int> protocolList = new List<int>();
			foreach (Protocols p in Protocols.protocols)
			{
				if (newselected[index])
				{
					if (!first)
					{
						s += ",";
					}
					first = false;
					s += p.name;
					protocolList.Add(p.id);
				}
				index++;
			}
			newProtocols = protocolList.ToArray();
			return s;
		}


		/// <summary>
		/// The reverse of updateProtocols. It splits the text on commas and marks each protocol
		/// whose name matches exactly, untrimmed; updateProtocols writes no spaces, so its output
		/// round-trips. Null text gives all false. Each result is logged through parent.appendText.
		/// </summary>
		private bool[] getCurrentProtocols(string vals)
		{
			string[] names = (vals == null) ? new string[0] : vals.Split(',');

			bool[] ba = new bool[Protocols.protocols.Length];
			int i = 0;
			foreach (Protocols p in Protocols.protocols)
			{
				// determine what the current values are
				ba[i] = names.Contains(p.name);
				parent.appendText(p.name + ": " + ba[i]);
				i++;
			}

			return ba;
		}


		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}


		private void saveButton_Click(object sender, EventArgs e)
		{
			saveData();
		}


		private void paramsDgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			dirty = true;
		}


		/// <summary>
		/// Yes saves and then closes, No closes without saving, and Cancel keeps the form open. A
		/// form with no edits closes without asking.
		/// </summary>
		private void ParametersManager_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (dirty == true)
			{
				DialogResult result = MessageBox.Show("Do you want to save updated data?", "Confirm",
					MessageBoxButtons.YesNoCancel);
				switch (result)
				{
					case DialogResult.Yes:
						saveData();
						break;
					case DialogResult.No:
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
				}
			}
		}


		/// <summary>
		/// dirty is cleared without looking at any result from save.
		/// </summary>
		private void saveData()
		{
			parametersFileAccess.save();
			dirty = false;
		}


		#region WinFormsCode
		/// <summary>
		/// components stays null in this form, so only the base disposal does any work.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The AddRange order sets the column indices that the parameterIndex checks rely on. The
		/// Name values are the keys used by every cells["..."] lookup.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersManager));
			this.closeButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.paramsDgv = new System.Windows.Forms.DataGridView();
			this.paramItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.parameterId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.parameterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.parameterDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.parameterMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.parameterMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.parameterProtocols = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.parameterSecured = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.paramsDgv)).BeginInit();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.Location = new System.Drawing.Point(959, 41);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(127, 23);
			this.closeButton.TabIndex = 41;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.saveButton.Location = new System.Drawing.Point(959, 12);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(127, 23);
			this.saveButton.TabIndex = 40;
			this.saveButton.Text = "Save";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// paramsDgv
			// 
			this.paramsDgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.paramsDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.paramsDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.paramItem,
            this.parameterId,
            this.parameterName,
            this.parameterDescription,
            this.parameterMin,
            this.parameterMax,
            this.parameterProtocols,
            this.parameterSecured});
			this.paramsDgv.Location = new System.Drawing.Point(12, 12);
			this.paramsDgv.Name = "paramsDgv";
			this.paramsDgv.Size = new System.Drawing.Size(935, 463);
			this.paramsDgv.TabIndex = 42;
			this.paramsDgv.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.paramsDgv_UserDeletingRow);
			this.paramsDgv.AllowUserToDeleteRows = false;  // Mono raises no UserDeletingRow: Utils.deleteRows asks it
			this.paramsDgv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.paramsDgv_KeyDown);
			this.paramsDgv.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.paramsDgv_CellBeginEdit);
			this.paramsDgv.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.paramsDgv_CellDoubleClick);
			this.paramsDgv.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.paramsDgv_RowValidating);
			this.paramsDgv.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.paramsDgv_CellValidating);
			this.paramsDgv.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.paramsDgv_RowValidated);
			this.paramsDgv.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.paramsDgv_CellEndEdit);
			// 
			// paramItem
			// 
			this.paramItem.HeaderText = "Item";
			this.paramItem.Name = "paramItem";
			this.paramItem.Visible = false;
			// 
			// parameterId
			// 
			this.parameterId.HeaderText = "ID";
			this.parameterId.Name = "parameterId";
			this.parameterId.Width = 40;
			// 
			// parameterName
			// 
			this.parameterName.HeaderText = "Name";
			this.parameterName.Name = "parameterName";
			this.parameterName.Width = 125;
			// 
			// parameterDescription
			// 
			this.parameterDescription.HeaderText = "Description";
			this.parameterDescription.Name = "parameterDescription";
			this.parameterDescription.ReadOnly = true;
			this.parameterDescription.Width = 250;
			// 
			// parameterMin
			// 
			this.parameterMin.HeaderText = "Min value";
			this.parameterMin.Name = "parameterMin";
			this.parameterMin.Width = 50;
			// 
			// parameterMax
			// 
			this.parameterMax.HeaderText = "Max value";
			this.parameterMax.Name = "parameterMax";
			this.parameterMax.Width = 50;
			// 
			// parameterProtocols
			// 
			this.parameterProtocols.HeaderText = "Protocols";
			this.parameterProtocols.Name = "parameterProtocols";
            this.parameterProtocols.ReadOnly = true;
			this.parameterProtocols.Width = 310;
			// 
			// parameterSecured
			// 
			this.parameterSecured.HeaderText = "Secured";
			this.parameterSecured.Name = "parameterSecured";
			this.parameterSecured.Width = 50;
			// 
			// ParametersManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1098, 487);
			this.Controls.Add(this.paramsDgv);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.saveButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ParametersManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Ioctl Configuration Parameters";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParametersManager_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.paramsDgv)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Never assigned, so it stays null; Dispose checks it before use.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
