/*
 * Draws a scrolling strip chart of percentage values into an off-screen bitmap and lets the user
 * save that bitmap as an image file. The constructor sizes the bitmap, creates the brushes and
 * pens, turns the optional zone and zero-axis settings into pixel heights and draws the label and
 * axes once. Callers on any thread push one set of samples per column through addPoint. addPoint
 * moves the call to the UI thread, draws the column with drawImageData and refreshes, so that
 * OnPaint copies the bitmap to the window. Drawing goes through drawLine and drawLine2, which map
 * y-up logical coordinates to bitmap pixels. After xMax columns the column cursor wraps to the
 * left and overwrites older data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace CanApp.Obd2 {
    public class PlotPanel : UserControl {
        /// <summary>
        /// Signature that addPoint uses to re-invoke itself on the UI thread.
        /// </summary>
        private delegate void addPointFunc(PlotDataItem.PlotDataItemValue[] values);
        /// <summary>
        /// Number of logical columns drawn before the cursor wraps back to column 1.
        /// </summary>
        public const int xMax = 1000;
        public const int yMax = 500;
        private System.ComponentModel.IContainer components = null;

        private static Color axisColor = Color.Black;
        private System.Collections.ArrayList plotData = new System.Collections.ArrayList();
        /// <summary>
        /// Logical column the next sample set is drawn at; runs from 1 up to xMax, then
        /// drawImageData resets it.
        /// </summary>
        private int x = 1;
        /// <summary>
        /// Column of the previous sample set, used as the start of each connecting segment; 0 after
        /// a wrap, so the first new segment starts at the left edge.
        /// </summary>
        private int lastX = 0;
        private int maxX = 0;
        private PictureBox pb = new PictureBox();
        /// <summary>
        /// Horizontal pen position for legend text along the top; each drawString call advances it
        /// by the measured text width plus 15 pixels.
        /// </summary>
        private int textPos = 5;
        /// <summary>
        /// Pixel height of the x-axis above the bottom margin, from the zeroaxis percentage; stays
        /// 0 when no parameters are given.
        /// </summary>
        private int zeroAxis = 0;

        /// <summary>
        /// Zone band limits in pixels; a band whose min equals its max is not drawn, which is the
        /// case for every band when no parameters are given.
        /// </summary>
        private int redMin = 0;
        private int redMax = 0;
        private int yellowMin = 0;
        private int yellowMax = 0;
        private int blueMin = 0;
        private int blueMax = 0;

        /// <summary>
        /// Left margin in bitmap pixels. Height minus this value is also used as the pixel height
        /// of the 0–100 range.
        /// </summary>
        private const int xOffset = 50;
        /// <summary>
        /// Bottom margin in bitmap pixels; logical y = 0 lies this far above the bitmap's bottom
        /// edge.
        /// </summary>
        private const int yOffset = 20;

        private Graphics graphics;
        /// <summary>
        /// Previous pixel y of each series, indexed by position in the values array; -1 means the
        /// series has no point yet.
        /// </summary>
        private int[] lastY;
        private Bitmap bmp;

        private SolidBrush backBrush;
        private SolidBrush axisBrush;
        private SolidBrush redzoneBrush;
        private SolidBrush yellowzoneBrush;
        private SolidBrush bluezoneBrush;
        private Pen backPen;
        private Pen axisPen;
        private Pen redzonePen;
        private Pen yellowzonePen;
        private Pen bluezonePen;


        /// <summary>
        /// Disposes the bitmap's Graphics before the bitmap itself, along with every brush and pen
        /// created in the constructor.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            if (disposing) {
                foreach (IDisposable d in new IDisposable[] { graphics, bmp, backBrush, axisBrush, redzoneBrush, yellowzoneBrush, bluezoneBrush, backPen, axisPen, redzonePen, yellowzonePen, bluezonePen }) {
                    d.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private string label;

        /// <summary>
        /// Characters kept when the label is turned into the default file name in button1_Click;
        /// everything else is dropped.
        /// </summary>
        private static string allowedChars = " _()°%÷0123456789abcdefghijklmnopqrstuvwxyzåäöüøæñABCDEFGHIJKLMNOPQRSTUVWXYZÅÄÖÜØÆÑ";

        /// <summary>
        /// The graphs count sizes lastY, so every values array passed to addPoint must have at most
        /// that many entries. InitializeComponent must run before the bitmap is created, because it
        /// sets Width (1076), which the bitmap takes as its width.
        /// </summary>
        public PlotPanel (uint Height, string label, int graphs, CanMain main, PlotDataItem.PlotDataParameters parameters) {
            this.label = label;
            this.main = main;

            InitializeComponent();
            this.Height = (int) Height;

            lastY = new int[graphs];
            for (int i = 0; i < graphs; i++) {
                lastY[i] = -1;
            }

            bmp = new Bitmap(Width, this.Height);
            graphics = Graphics.FromImage(bmp);

            backBrush = new SolidBrush(BackColor);
            axisBrush = new SolidBrush(axisColor);
            redzoneBrush = new SolidBrush(Color.FromArgb(255,200,200));
            yellowzoneBrush = new SolidBrush(Color.FromArgb(255, 255, 200));
            bluezoneBrush = new SolidBrush(Color.FromArgb(200, 255, 255));
            backPen = new Pen(backBrush);
            axisPen = new Pen(axisBrush);
            redzonePen = new Pen(redzoneBrush);
            yellowzonePen = new Pen(yellowzoneBrush);
            bluezonePen = new Pen(bluezoneBrush);

            pb.Width = Width;
            pb.Height = this.Height;
            pb.Image = bmp;


            // With null parameters, every zone and the zero axis stay at 0.
            if (parameters != null) {
                zeroAxis    = adjustParamValue(parameters.zeroaxis);
                redMin      = adjustParamValue(parameters.red_zone_min);
                redMax      = adjustParamValue(parameters.red_zone_max);
                yellowMin   = adjustParamValue(parameters.yellow_zone_min);
                yellowMax   = adjustParamValue(parameters.yellow_zone_max);
                blueMin     = adjustParamValue(parameters.blue_zone_min);
                blueMax     = adjustParamValue(parameters.blue_zone_max);

            }
            drawImageBasic();
        }


        /// <summary>
        /// Clamps a percentage to 0–100 and scales it to the plot height. Example: with Height 150
        /// the range is 100 pixels, so 30 gives 30 and 250 clamps to 100.
        /// </summary>
        private int adjustParamValue (double paramValue) {
            paramValue = paramValue > 100 ? 100 : paramValue;
            paramValue = paramValue < 0 ? 0 : paramValue;
            int value = (int)(paramValue * (Height - xOffset) / 100.0);
            return value;
        }

        protected override void OnPaint (PaintEventArgs e) {
            // Copies the whole bitmap onto the control through a Graphics made from the window
            // handle and disposes that Graphics right away.
            Graphics g = Graphics.FromHwnd(Handle);

            g.DrawImageUnscaled(bmp, 0, 0);
            g.Dispose();

            base.OnPaint(e);
        }



        CanMain main;

        private void InitializeComponent () {
            this.button1 = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.BackgroundImage = global::CanApp.Properties.Resources.save;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button1.Location = new System.Drawing.Point(1045, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 23);
            this.button1.TabIndex = 1;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // PlotPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.button1);
            this.Name = "PlotPanel";
            this.Size = new System.Drawing.Size(1076, 150);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Draws the static frame once: the label at the legend start, the x-axis, and a vertical
        /// axis from logical 0 to Height-40 topped by a small triangular arrowhead made of three
        /// lines.
        /// </summary>
        protected void drawImageBasic () {
            drawString(label, axisBrush);
            drawXaxis();
            drawLine(axisPen, 0, 0, 0, Height-40);
            drawLine(axisPen, 0, Height - 40, -3, Height - 45);
            drawLine(axisPen, -3, Height - 45, 3, Height - 45);
            drawLine(axisPen, 3, Height - 45, 0, Height - 40);
        }

        private void drawXaxis () {
            // The x-axis runs at zeroAxis across xMax+10 columns and ends in a triangular
            // arrowhead, so it reaches past the last data column.
            drawLine(axisPen, 0, zeroAxis, xMax+10, zeroAxis);
            drawLine(axisPen, xMax + 10, zeroAxis, xMax + 5, zeroAxis - 3);
            drawLine(axisPen, xMax + 5, zeroAxis - 3, xMax + 5, zeroAxis + 3);
            drawLine(axisPen, xMax + 5, zeroAxis + 3, xMax + 10, zeroAxis);
        }

        /// <summary>
        /// Text is always placed at bitmap y = 0, so labels form a single legend row along the top,
        /// laid out left to right.
        /// </summary>
        private void drawString (string text, SolidBrush brush) {
            Point position = new Point(textPos, 0);

            Font f = new Font("Arial", 8);
            graphics.DrawString(text, f, brush, position);
            Size textSize = TextRenderer.MeasureText(text, f);
            textPos += textSize.Width + 15;
            f.Dispose();
        }

        /// <summary>
        /// Draws one column of the chart. It erases the column, repaints the zone bands and the
        /// zero-axis tick, then joins each series' previous point to its new point.
        /// </summary>
        protected void drawImageData (PlotDataItem.PlotDataItemValue[] values) {

            // Wrap-around: blanks the column just past the cursor, then restarts at column 1 with
            // lastX = 0.
            if (x > xMax) {
                // erase the next line:
                drawLine(backPen, x+1, 1, x+1, Height - xOffset);
                lastX = 0;
                x = 1;
            }

            // An axis-coloured vertical line one column ahead marks the sweep position; the next
            // call overwrites it with background.
            drawLine(axisPen, x+2, 0, x+2, Height - xOffset);
            drawLine(backPen, x + 1, 0, x + 1, Height - xOffset);

            // Bands are painted blue, then yellow, then red, so red shows where the bands overlap.
            if(!(blueMin == blueMax)) drawLine(bluezonePen, x + 1, blueMin, x + 1, blueMax);
            if (!(yellowMin == yellowMax)) drawLine(yellowzonePen, x + 1, yellowMin, x + 1, yellowMax);
            if (!(redMin == redMax)) drawLine(redzonePen, x + 1, redMin, x + 1, redMax);
            // Restores the short piece of the zero axis that the background line just erased.
            drawLine(axisPen, x + 1, zeroAxis, x + 2, zeroAxis);

            main.appendText("Plotting x=" + x + "\r\n");

            int i = 0;
            foreach (PlotDataItem.PlotDataItemValue val in values) {
                SolidBrush newBrush = new SolidBrush(val.color);
                Pen newPen = new Pen(newBrush);

                double value = val.value;
                value = (value > 100 ? 100 : value);
                value = (value < 0 ? 0 : value);
                // Same scaling as adjustParamValue. Example: Height 150 and value 42.5 give y =
                // 42; -5 clamps to 0.
                int y = (int)(value * (Height - xOffset) / 100);
                main.appendText("Plotting " + val.color + " y=" + y + "\r\n");
                // On a series' first point the segment start is set equal to the point itself, and
                // the series label, if any, is added to the legend in the series colour.
                if (lastY[i] < 0) {
                    lastY[i] = y;
                    if (val.label != null && val.label.Length > 0) drawString(val.label, newBrush);
                }
                // Uses the same coordinate mapping as drawLine: with Height 150, logical (0,0)
                // becomes pixel (50,130).
                drawLine2(newPen, lastX, lastY[i], x, y);
                lastY[i] = y;
                newPen.Dispose();
                newBrush.Dispose();
                i++;
            }
            lastX = x;
            if (maxX < x) maxX = x;
            x += 1;
        }

        /// <summary>
        /// Maps logical coordinates, with y pointing up from the bottom margin, to bitmap pixels by
        /// adding xOffset to x and flipping y against Height.
        /// </summary>
        private void drawLine (Pen pen, int x0, int y0, int x1, int y1) {
            Point a = new Point(x0 + xOffset, Height - (y0 + yOffset));
            Point b = new Point(x1 + xOffset, Height - (y1 + yOffset));
            graphics.DrawLine(pen, a, b);
        }

        private void drawLine2 (Pen pen, int x0, int y0, int x1, int y1) {
            y0 = Height - (y0 + yOffset);
            y1 = Height - (y1 + yOffset);

            Point a = new Point(x0 + xOffset, y0);
            Point b = new Point(x1 + xOffset, y1);
            graphics.DrawLine(pen, a, b);
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-calls itself synchronously
        /// through Invoke; a disposed control is ignored, and a thread abort is rethrown. On the UI
        /// thread it draws the column and calls Refresh, which leads to OnPaint.
        /// </summary>
        public void addPoint (PlotDataItem.PlotDataItemValue[] values) {
            if (InvokeRequired) {
                try {
                    Object[] v = new Object[1] { values };
                    addPointFunc d = new addPointFunc(addPoint);
                    Invoke(d, v);
                } catch (System.Threading.ThreadAbortException e) {
                    throw;
                } catch (TargetParameterCountException e) {
                    MessageBox.Show("Exception: " + e.Message + "\r\n");
                } catch (ObjectDisposedException) {
                    // Just ignore...
                }
            } else {
                drawImageData(values);
                Refresh();
            }
        }

        #region DataMemebers

        private Button button1;
        private SaveFileDialog saveFileDialog1;

        #endregion DataMembers
        /// <summary>
        /// Positions 0–7 follow the order of the save dialog's filter entries; 8 (.jpeg) and 9
        /// (.tif) are alternate spellings that the switch maps to JPEG and TIFF.
        /// </summary>
        private static string[] extensions = { ".png", ".gif", ".bmp", ".jpg", ".tiff", ".emf", ".wmf", ".exif", ".jpeg", ".tif" };

        private void button1_Click (object sender, EventArgs e) {
            string sanitized = "";
            // Example: the label "Speed km/h" becomes the default file name "Speed km÷h", because
            // '/' is swapped for '÷' and only allowedChars survive.
            string glabel = label.Replace ('/','÷');
            for (int i = 0;i<glabel.Length;i++) {
                if (allowedChars.IndexOf (glabel.Substring(i,1)) >= 0) {
                    sanitized += glabel.Substring (i, 1);
                }
            }
            saveFileDialog1.FileName = sanitized;
            saveFileDialog1.DefaultExt = ".png";
      
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.ValidateNames = true;

            saveFileDialog1.Filter = "Portable Network Graphics (png)|*.png" +
                "|Graphics Interchange Format (gif)|*.gif" +
                "|Bitmap Image File (bmp)|*.bmp" +
                "|Joint Photographic Experts Group (jpg, jpeg)|*.jpg;*.jpeg" +
                "|Tagged Image File Format (tif, tiff)|*.tif;*.tiff" +
                "|Enhanced Metafile (emf)|*.emf" +
                "|Windows Metafile (wmf)|*.wmf" +
                "|Exchangeable Image File Format (exif)|*.exif" ;

            if (saveFileDialog1.ShowDialog () != DialogResult.OK) return;

            int filterIndex;
            // The first matching suffix wins. ".tiff" is checked at index 4 before ".tif" at 9,
            // and ".jpg" at 3 before ".jpeg" at 8, so each name maps to one format.
            for (filterIndex = 0; filterIndex < extensions.Length; filterIndex++) {
                if (saveFileDialog1.FileName.ToLower().EndsWith(extensions[filterIndex])) break;

            }
            // A name with no known suffix gets ".png" appended and is saved as PNG.
            if (filterIndex == extensions.Length) {
                saveFileDialog1.FileName += ".png";
                filterIndex = 0;
            }
            // Looks for an installed GDI+ encoder whose extension list (for example "*.png")
            // contains the chosen suffix; if none has it, the save is abandoned with a message.
            if (!Array.Exists(System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders(), c => c.FilenameExtension.ToLower().Contains("*" + extensions[filterIndex]))) {
                MessageBox.Show("No encoder is available to save " + extensions[filterIndex] + " files.");
                return;
            }


            if (saveFileDialog1.FileName != "") {
                System.IO.FileStream fs = null;
                try {
                    // The dialog opens the chosen file for writing; the finally block closes the
                    // stream even when the save throws.
                    fs = (System.IO.FileStream) saveFileDialog1.OpenFile();

                    switch (filterIndex) {
                        case 0:
                            bmp.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                            break;

                        case 1:
                            bmp.Save (fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;

                        case 2:
                            bmp.Save (fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;

                        case 3:
                        case 8:
                            bmp.Save (fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;
                        case 4:
                        case 9:
                            bmp.Save (fs, System.Drawing.Imaging.ImageFormat.Tiff);
                            break;
                        case 5:
                            bmp.Save (fs, System.Drawing.Imaging.ImageFormat.Emf);
                            break;
                        case 6:
                            bmp.Save (fs, System.Drawing.Imaging.ImageFormat.Wmf);
                            break;
                        case 7:
                            bmp.Save (fs, System.Drawing.Imaging.ImageFormat.Exif);
                            break;

                    }
                   
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                } finally {
                    if (fs != null) {
                        try {
                            fs.Close();
                        } catch { }
                    }
                }
            }
        }
    }
}
