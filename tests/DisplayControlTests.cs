/*
 * Feeds raw mode 01 responses into a live Obd2Form through parseData and checks the text of the
 * display control each one produces. The show helper empties the result panel first, so each
 * response leaves exactly one control of the expected type. The text and check helpers look up
 * child controls by name at any depth below that control. The byte sequences follow SAE J1979's
 * layout for each PID, and the expected strings are those values after its scaling.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CanApp;
using CanApp.Data;
using CanApp.Obd2;
using Xunit;

namespace CanApp.Tests
{
    // The CanApp.Data controls as the OBD-II window builds them: a response through Obd2Form.parseData.
    public class DisplayControlTests
    {
        /// <summary>
        /// Single throws unless the response produced exactly one T.
        /// </summary>
        static T show<T>(Obd2Form obd, params byte[] response) where T : Control
        {
            obd.resultPanel.clear();
            obd.parseData(response);
            return obd.resultPanel.Controls.OfType<T>().Single();
        }

        static string text(Control c, string name)
        {
            // Find searches all descendants; Single fails if the name is missing or used twice.
            return c.Controls.Find(name, true).Single().Text;
        }

        static bool check(Control c, string name)
        {
            return ((CheckBox)c.Controls.Find(name, true).Single()).Checked;
        }

        [Fact]
        public void SpecialPidsAreDecodedAsJ1979Says()
        {
            // Invariant culture makes decimals print with a point, as "760.0" expects.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            CanMain main = TestEnv.NewMain();
            try
            {
                TestEnv.Click(main, "obd2BT_Click");
                Obd2Form obd = Application.OpenForms.OfType<Obd2Form>().Single();

                // PID 01: A = 0x83 has bit 7 set, so the MIL reads On, and its low seven bits give
                // 3 DTCs.
                MonitorStatus monitor = show<MonitorStatus>(obd, 0x41, 0x01, 0x83, 0x07, 0xE5, 0x21);
                Assert.Equal("On", text(monitor, "val0TF"));
                Assert.Equal("3", text(monitor, "val1TF"));
                Assert.Equal("N/A", text(monitor, "val7TF"));   // heated catalyst not supported
                Assert.False(check(monitor, "chk7CB"));

                // PID 74: A = 0x01 marks only turbo A supported. B-C = 0x3039 = 12345, at 10 rpm
                // per bit, gives 123450, while turbo B is N/A despite its 0xFFFF bytes.
                TurboRpmInfo turbo = show<TurboRpmInfo>(obd, 0x41, 0x74, 0x01, 0x30, 0x39, 0xFF, 0xFF);
                Assert.Equal("123450", text(turbo, "val0TF"));
                Assert.Equal("N/A", text(turbo, "val1TF"));

                // PID 98 covers sensors 5 to 8. B-C = 0x1F40 = 8000, times 0.1 minus 40, gives
                // 760.0.
                EgtInfo egt = show<EgtInfo>(obd, 0x41, 0x98, 0x0F, 0x1F, 0x40, 0, 0, 0, 0, 0, 0);
                Assert.Equal("Sensor 5", text(egt, "name0Label"));
                Assert.Equal("760.0", text(egt, "val0TF"));

                byte[] aecd = new byte[43];
                // 43 bytes are the two header bytes, byte 2 = 0x03, and then 4-byte timers from
                // byte 6; the second timer, starting at byte 10, shows 20, and the fifth is N/A.
                aecd[0] = 0x41; aecd[1] = 0x8A; aecd[2] = 0x03; aecd[6] = 10; aecd[10] = 20; aecd[14] = 30;
                AuxiliaryEmissionControlDeviceInfo device = show<AuxiliaryEmissionControlDeviceInfo>(obd, aecd);
                Assert.Equal("EI-AECD #16 timer 1", text(device, "name0Label"));
                Assert.Equal("20", text(device, "val1TF"));
                Assert.Equal("N/A", text(device, "val4TF"));

                // SCR inducement: D-E the distance in the current 10K block, F-G the one with inducement active in it.
                byte[] scr = new byte[15];
                // D-E is scr[5..6] = 100 and F-G is scr[7..8] = 200; the first lands in val1TF,
                // the second in val0TF.
                scr[0] = 0x41; scr[1] = 0x88; scr[3] = 0x01; scr[6] = 100; scr[8] = 200;
                ScrInducementInfo inducement = show<ScrInducementInfo>(obd, scr);
                Assert.Equal("100", text(inducement, "val1TF"));
                Assert.Equal("200", text(inducement, "val0TF"));
                obd.Close();
            }
            finally
            {
                main.Close();
            }
        }
    }
}
