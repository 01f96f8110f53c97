/*
 * Lets the user type a header, a payload and optional text, packs them into a PASSTHRU_MSG for the
 * current protocol and hands it to Obd2Form.receiveMessage. The constructor prefills a header that
 * suits the protocol. parseHex turns the two hex fields into bytes. The click handler checks the
 * total size, writes the header, payload and text into the message buffer in that order, and gives
 * each message a new number.
 */
using System;
using System.Windows.Forms;

using CanApp.Api;
using XmlClass = CanApp.DataMgmt.XmlClass;

namespace CanApp.Obd2
{
    /// <summary>
    /// The Test tab: builds a message from the fields and feeds it through Obd2Form.receiveMessage as if received.
    /// </summary>
    public class TestPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Obd2Form parent;
        /// <summary>
        /// Incremented before each message is sent, so the first test message is number 1.
        /// </summary>
        private long msgNum = 0;

        public TestPanel(Obd2Form parent, PassThruGlue ptg, XmlClass.vehicle vehicle)
        {
            this.parent = parent;
            InitializeComponent();

            int protocol = parent.parent.getProtocol();
            // Protocols 5 and 6 get a four-byte CAN id, and every other protocol gets a three-byte
            // header.
            headerTB.Text = (protocol == 5 || protocol == 6) ? "00 00 07 E8" : "48 6B 10";
        }

        // Hex bytes separated by blanks or commas, e.g. "41 0C 1A F8".
        private static byte[] parseHex(string text)
        {
            string[] items = text.Split(new char[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] bytes = new byte[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                // Non-hex text throws FormatException, and values above FF, such as "1FF", throw
                // OverflowException. The click handler catches both. An empty field gives an empty
                // array.
                bytes[i] = Convert.ToByte(items[i], 16);
            }
            return bytes;
        }

        private unsafe void receiveBT_Click(object sender, EventArgs e)
        {
            byte[] header;
            byte[] payload;
            try
            {
                header = parseHex(headerTB.Text);
                payload = parseHex(payloadTB.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Bad hex value: " + ex.Message, "Test", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Text shorter than 16 characters still counts as 16, matching the padding. For
            // example, 4 header bytes, 4 payload bytes and empty text total 24.
            if (header.Length + payload.Length + Math.Max(textTB.Text.Length, 16) > 4128)
            {
                MessageBox.Show("The message is too long.", "Test", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            PASSTHRU_MSG rxmsg = new PASSTHRU_MSG();
            rxmsg.ProtocolID = parent.parent.getProtocol();
            int n = 0;
            int i = 0;
            foreach (byte b in header)
            {
                rxmsg.Data[n++] = b;
            }
            foreach (byte b in payload)
            {
                rxmsg.Data[n++] = b;
            }
            // addText advances n past the text, so DataSize, set next, covers all three parts.
            rxmsg = Obd2Form.addText(rxmsg, ref n, ref i, textTB);
            rxmsg.DataSize = n;

            try
            {
                // The number is incremented even if receiveMessage throws, so every attempt gets
                // its own number.
                parent.receiveMessage(++msgNum, rxmsg);
            }
            catch (Exception ex)
            {
                // receiveMessage has shown the exception already.
                parent.parent.appendText("Test message not handled: " + ex.Message + "\r\n", 5);
            }
        }

        #region WinForms Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.headerLabel = new System.Windows.Forms.Label();
            this.headerTB = new System.Windows.Forms.TextBox();
            this.payloadLabel = new System.Windows.Forms.Label();
            this.payloadTB = new System.Windows.Forms.TextBox();
            this.textLabel = new System.Windows.Forms.Label();
            this.textTB = new System.Windows.Forms.TextBox();
            this.receiveBT = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            this.headerLabel.AutoSize = true;
            this.headerLabel.Location = new System.Drawing.Point(3, 9);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(300, 13);
            this.headerLabel.TabIndex = 0;
            this.headerLabel.Text = "CAN id / header (hex, e.g. 00 00 07 E8 or 48 6B 10):";
            // 
            // headerTB
            // 
            this.headerTB.Location = new System.Drawing.Point(320, 6);
            this.headerTB.Name = "headerTB";
            this.headerTB.Size = new System.Drawing.Size(200, 20);
            this.headerTB.TabIndex = 1;
            // 
            // payloadLabel
            // 
            this.payloadLabel.AutoSize = true;
            this.payloadLabel.Location = new System.Drawing.Point(3, 35);
            this.payloadLabel.Name = "payloadLabel";
            this.payloadLabel.Size = new System.Drawing.Size(300, 13);
            this.payloadLabel.TabIndex = 2;
            this.payloadLabel.Text = "Payload (hex, e.g. 41 0C 1A F8 or 7F 01 12):";
            // 
            // payloadTB
            // 
            this.payloadTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.payloadTB.Location = new System.Drawing.Point(320, 32);
            this.payloadTB.Name = "payloadTB";
            this.payloadTB.Size = new System.Drawing.Size(790, 20);
            this.payloadTB.TabIndex = 3;
            // 
            // textLabel
            // 
            this.textLabel.AutoSize = true;
            this.textLabel.Location = new System.Drawing.Point(3, 61);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(300, 13);
            this.textLabel.TabIndex = 4;
            this.textLabel.Text = "Text after the payload (e.g. a VIN, padded to 16):";
            // 
            // textTB
            // 
            this.textTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textTB.Location = new System.Drawing.Point(320, 58);
            this.textTB.Name = "textTB";
            this.textTB.Size = new System.Drawing.Size(790, 20);
            this.textTB.TabIndex = 5;
            // 
            // receiveBT
            // 
            this.receiveBT.Location = new System.Drawing.Point(320, 90);
            this.receiveBT.Name = "receiveBT";
            this.receiveBT.Size = new System.Drawing.Size(108, 23);
            this.receiveBT.TabIndex = 6;
            this.receiveBT.Text = "Receive";
            this.receiveBT.UseVisualStyleBackColor = true;
            this.receiveBT.Click += new System.EventHandler(this.receiveBT_Click);
            // 
            // TestPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.headerTB);
            this.Controls.Add(this.payloadLabel);
            this.Controls.Add(this.payloadTB);
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.textTB);
            this.Controls.Add(this.receiveBT);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "TestPanel";
            this.Size = new System.Drawing.Size(1116, 607);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label headerLabel;
        private TextBox headerTB;
        private Label payloadLabel;
        private TextBox payloadTB;
        private Label textLabel;
        private TextBox textTB;
        private Button receiveBT;

        #endregion
    }
}
