/*
 * Builds a tab page that counts, for each byte position in space-separated hex messages, how often
 * each byte value appears there. The constructor names the tab after its key in hex and builds a
 * read-only grid with a "Byte" column plus one column per value 00–ff. addItem finds or adds the
 * row for each position and adds one to the cell of that byte's column. getKey returns the tab's
 * name string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CanApp
{
    class DataTabPage : TabPage
    {
        System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Number;
        private int key;
        private string keyStr;


        public DataTabPage(int key)
        {
            this.key = key;
            // Uppercase hex with a prefix: key 2024 gives "0x7E8". The same string is the tab's
            // Name and caption and is what getKey returns.
            this.keyStr = "0x" + key.ToString("X");
            this.Location = new System.Drawing.Point(4, 22);
            this.Name = this.keyStr;
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(192, 74);
            this.TabIndex = 1;
            this.Text = this.keyStr;
            this.UseVisualStyleBackColor = true;
            this.SuspendLayout(); 
            this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // dataGridView1
            // 
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.Controls.Add(this.dataGridView1);
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(6, 6);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(1002, 359);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.ReadOnly = true;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();

            Number = new DataGridViewTextBoxColumn();
            Number.HeaderText = "Byte";
            Number.Name = "Number";
            Number.Width = 32;

            // Index 0 is the position column and indices 1–256 hold counts, so byte value v always
            // lives at column v + 1.
            DataGridViewColumn[] columns = new DataGridViewColumn[257];
            columns[0] = Number;
            for (int i = 0; i < 256; i++)
            {
                DataGridViewTextBoxColumn valueColumn = new DataGridViewTextBoxColumn();
                valueColumn.HeaderText = i.ToString("x");
                valueColumn.Name = "val";
                // Count columns start narrow; addItem widens a column once any byte with that
                // value is counted.
                valueColumn.Width = 5;
                columns[i + 1] = valueColumn;
            }

            dataGridView1.Columns.AddRange(columns);

            this.ResumeLayout(false);
            this.PerformLayout();

        }


        public void addItem(string value)
        {
            // Layout stays suspended while every token is counted and is resumed once at the end.
            this.SuspendLayout();

            // Each token's index is its byte position, so "7E 0A" adds one to row 0 column 0x7E
            // and one to row 1 column 0x0A. Tokens must be hex 00–FF: a larger value indexes past
            // the last column, and an empty token from a doubled space fails int.Parse.
            string[] spaceDelimited = value.Split(' ');
            for (int i = 0; i < spaceDelimited.Length; i++)
            {


                DataGridViewRowCollection rows = dataGridView1.Rows;
                DataGridViewRow futureRow = null;
                for (int j = 0; j < dataGridView1.RowCount; j++)
                {
                    DataGridViewCell cell = rows[j].Cells[0];
                    // int.Equals(object) matches only a boxed int with the same value, which is
                    // what the first cell is given below.
                    if (i.Equals(cell.Value))
                    {
                        futureRow = rows[j];
                        break;
                    }
                }

                if (futureRow == null)
                {
                    int newRow = dataGridView1.Rows.Add();

                    futureRow = dataGridView1.Rows[newRow];
                    futureRow.Tag = "" + i;

                }

                futureRow.Cells[0].Value = i;
                int column = int.Parse(spaceDelimited[i], System.Globalization.NumberStyles.HexNumber);
                int cellValue = 0;


                // The cell is null on the first hit, or holds an int or string; either becomes the
                // old count before one is added.
                if (futureRow.Cells[column + 1].Value != null)
                {
                    if (futureRow.Cells[column + 1].Value is string)
                    {
                        cellValue = int.Parse((string)futureRow.Cells[column + 1].Value);
                    }
                    if (futureRow.Cells[column + 1].Value is int)
                    {
                        cellValue = (int)futureRow.Cells[column + 1].Value;
                    }
                }

                futureRow.Cells[column + 1].Value = 1 + cellValue;

                dataGridView1.Columns[column + 1].Width = 32;
            }

            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public string getKey()
        {
            return keyStr;
        }
    }
}
