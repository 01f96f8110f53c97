/*
 * Provides the base panel for the PID displays: a group box holding rows laid out top to bottom,
 * each with a name label, an optional support check box, an optional read-only value box and an
 * optional unit label. Subclasses add rows in their constructors and later address them by the
 * order in which they were added, because the label, check box and value lists run in parallel,
 * indexed by row. Static helpers turn payload bytes into bits, big-endian numbers and
 * control-status text for the subclasses' setData methods. Each added row or header grows the
 * control's height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CanApp.Data
{
    public abstract class PidInfoControl : UserControl
    {
        /// <summary>
        /// Rows advance by 26 pixels, and the check box and value columns sit at fixed x positions
        /// so every row lines up under a header.
        /// </summary>
        private const int RowHeight = 26;
        private const int CheckX = 280;
        private const int ValueX = 320;

        private readonly GroupBox groupBox1;
        /// <summary>
        /// The three lists always hold the same count, one entry per row; an entry is null where
        /// its row has no check box or no text box.
        /// </summary>
        private readonly List<Label> names = new List<Label>();
        private readonly List<CheckBox> checks = new List<CheckBox>();
        private readonly List<TextBox> values = new List<TextBox>();
        /// <summary>
        /// The y position for the next row or header, starting below the group box caption.
        /// </summary>
        private int nextY = 20;

        protected PidInfoControl(string heading)
        {
            groupBox1 = new GroupBox();
            groupBox1.Name = "groupBox1";
            groupBox1.Text = heading;
            groupBox1.Dock = DockStyle.Fill;
            Controls.Add(groupBox1);
            // The height starts at nextY + 10, and moveDown keeps that relation as rows are added.
            Size = new Size(560, nextY + 10);
        }

        /// <summary>
        /// A header adds labels only and leaves the lists alone, so row numbers skip it.
        /// </summary>
        protected void addHeader(string checkCaption)
        {
            addLabel(checkCaption, CheckX - 30, nextY, 68);
            addLabel("Value", ValueX + 2, nextY, 60);
            moveDown(18);
        }

        protected void addValue(string name, string unit, bool check = true)
        {
            addRow(name, check, 100, unit);
        }

        protected void addStatus(string name, bool check)
        {
            // Status rows get a 210-pixel box for text and no unit label.
            addRow(name, check, 210, null);
        }

        protected void addCheckBox(string name)
        {
            // A value width of 0 makes a flag-only row: a check box at the left and no text box,
            // so only setCheck and setLabel apply to it.
            addRow(name, true, 0, null);
        }

        protected void setLabel(int row, string text)
        {
            names[row].Text = text;
        }

        protected void setCheck(int row, bool on)
        {
            // Call only for rows built with a check box; the entry is null otherwise.
            checks[row].Checked = on;
        }

        protected void setText(int row, string text)
        {
            // Call only for rows that have a text box; flag-only rows hold null here.
            values[row].Text = text;
        }

        // Sets the row's support check box, and its value or "N/A" when the value is absent.
        protected void setValue(int row, bool available, string text)
        {
            // Rows built without a check box still get their text.
            if (checks[row] != null)
            {
                checks[row].Checked = available;
            }
            values[row].Text = available ? text : "N/A";
        }

        // Copies a payload shorter than the PID's J1979 length into a zero-filled one.
        protected static byte[] pad(byte[] payload, int length)
        {
            // An array that is long enough is returned as is, so extra bytes pass through and go
            // unread.
            if (payload.Length >= length)
            {
                return payload;
            }
            byte[] padded = new byte[length];
            Array.Copy(payload, padded, payload.Length);
            return padded;
        }

        /// <summary>
        /// n counts from the least significant bit, so bit(0x05, 2) is true.
        /// </summary>
        protected static bool bit(int value, int n)
        {
            return (value & (1 << n)) != 0;
        }

        protected static int word(byte[] payload, int index)
        {
            // The first byte is the high byte: 0x12 0x34 gives 4660. The result is always 0-65535,
            // so callers cast to short for signed values.
            return (payload[index] << 8) | payload[index + 1];
        }

        protected static long dword(byte[] payload, int index)
        {
            // Widening to long keeps a top byte of 0x80 or more positive: 0xFF000000 gives
            // 4278190080.
            return ((long)payload[index] << 24) | ((long)payload[index + 1] << 16) | ((long)payload[index + 2] << 8) | payload[index + 3];
        }

        protected static string controlStatus(int status)
        {
            // Only the low two bits count, so callers shift to reach other bit pairs.
            switch (status & 3)
            {
                case 1: return "Open loop";
                case 2: return "Closed loop";
                case 3: return "Fault present";
                default: return "Reserved";
            }
        }

        private void addRow(string name, bool check, int valueWidth, string unit)
        {
            // The new row's index is the count before adding, so rows number 0, 1, 2 in the order
            // they are added.
            int row = names.Count;
            bool flagOnly = valueWidth == 0;
            // A flag-only row moves its name to x 30, clear of the check box at x 10; other names
            // end just before the check box column.
            names.Add(addLabel(name, flagOnly ? 30 : 10, nextY + 3, flagOnly ? 500 : CheckX - 15));
            names[row].Name = "name" + row + "Label";

            CheckBox checkBox = null;
            if (check)
            {
                checkBox = new CheckBox();
                checkBox.Name = "chk" + row + "CB";
                checkBox.Enabled = false;
                checkBox.Location = new Point(flagOnly ? 10 : CheckX, nextY + 3);
                checkBox.Size = new Size(15, 14);
                groupBox1.Controls.Add(checkBox);
            }
            // A null is added too, so the lists stay aligned by row.
            checks.Add(checkBox);

            TextBox textBox = null;
            if (!flagOnly)
            {
                textBox = new TextBox();
                textBox.Name = "val" + row + "TF";
                textBox.ReadOnly = true;
                textBox.Location = new Point(ValueX, nextY);
                textBox.Size = new Size(valueWidth, 20);
                groupBox1.Controls.Add(textBox);
            }
            values.Add(textBox);

            if (!string.IsNullOrEmpty(unit))
            {
                // The unit label sits 6 pixels past the value box, so its position depends on the
                // value width.
                addLabel(unit, ValueX + valueWidth + 6, nextY + 3, 60).Name = "unit" + row + "Label";
            }
            moveDown(RowHeight);
        }

        private Label addLabel(string text, int x, int y, int width)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoEllipsis = true;
            label.Location = new Point(x, y);
            label.Size = new Size(width, 16);
            groupBox1.Controls.Add(label);
            return label;
        }

        private void moveDown(int height)
        {
            nextY += height;
            // The width stays the same, and the height is set 10 pixels below the next free
            // position.
            Size = new Size(Width, nextY + 10);
        }
    }
}
