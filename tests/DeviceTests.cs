using System.Linq;
using CanApp;
using CanApp.Api;
using Xunit;

namespace CanApp.Tests
{
    // The stand-in device through the program's own PassThruGlue, with both vendor interfaces.
    public unsafe class DeviceTests
    {
        static PASSTHRU_MSG msg(int protocol, params byte[] data)
        {
            PASSTHRU_MSG m = CanMain.getMaskedMsg(protocol);
            for (int i = 0; i < data.Length; i++) m.Data[i] = data[i];
            m.DataSize = data.Length;
            return m;
        }

        static int filter(PassThruGlue ptg, int type, PASSTHRU_MSG mask, PASSTHRU_MSG pattern, PASSTHRU_MSG flow)
        {
            int id;
            return ptg.Gl_PassThruStartMsgFilter(type, &mask, &pattern, type == 3 ? &flow : null, out id);
        }

        static int write(PASSTHRU_MSG m, PassThruGlue ptg)
        {
            int n = 1;
            return ptg.Gl_PassThruWriteMsgs(&m, &n, 100);
        }

        // The next received message that is not a loopback copy, or null.
        static byte[] read(PassThruGlue ptg, int timeout = 500)
        {
            for (int tries = 0; tries < 20; tries++)
            {
                PASSTHRU_MSG m = new PASSTHRU_MSG();
                int n = 1;
                if (ptg.Gl_PassThruReadMsgs(&m, &n, timeout) != 0 || n == 0) return null;
                if ((m.RxStatus & 1) == 0) { byte[] b = new byte[m.DataSize]; for (int i = 0; i < b.Length; i++) b[i] = m.Data[i]; return b; }
            }
            return null;
        }

        static PassThruGlue open(CanMain main, int index, int protocol, uint flags, uint speed)
        {
            PassThruGlue ptg = new PassThruGlue(PassThruGlue.getInterfaces(main)[index], main);
            Assert.Equal(0, ptg.Gl_PassThruOpen());
            Assert.Equal(0, ptg.Gl_PassThruConnect(protocol, flags, speed));
            return ptg;
        }

        [Fact]
        public void BothInterfacesOpenConnectAndAnswerOnEveryProtocol()
        {
            CanMain main = TestEnv.NewMain();
            try
            {
                for (int dev = 0; dev < 2; dev++)
                {
                    PassThruGlue ptg = new PassThruGlue(PassThruGlue.getInterfaces(main)[dev], main);
                    Assert.Equal(0, ptg.Gl_PassThruOpen());
                    string api, dll, fw;
                    Assert.Equal(0, ptg.Gl_PassThruReadVersion(out api, out dll, out fw));
                    Assert.StartsWith("04.04", api);
                    Assert.Equal(J2534_Error.ERR_INVALID_PROTOCOL_ID, ptg.Gl_PassThruConnect(1, 0, 10400));
                    Assert.NotEqual("", ptg.lastError);

                    // ISO 15765, 11-bit: 01 0C to the functional id, answered from 0x7E8.
                    Assert.Equal(0, ptg.Gl_PassThruConnect(6, 0, 500000));
                    Assert.Equal(0, filter(ptg, 3, msg(6, 0xFF, 0xFF, 0xFF, 0xFF), msg(6, 0, 0, 0x07, 0xE8), msg(6, 0, 0, 0x07, 0xE0)));
                    Assert.Equal(0, write(msg(6, 0, 0, 0x07, 0xDF, 0x01, 0x0C), ptg));
                    Assert.Equal(new byte[] { 0, 0, 0x07, 0xE8, 0x41, 0x0C }, read(ptg).Take(6));
                    Assert.Equal(0, ptg.Gl_PassThruDisconnect());

                    // ISO 14230 after a fast init: header C2 33 F1, answer 8x F1 10, the device strips the checksum.
                    Assert.Equal(0, ptg.Gl_PassThruConnect(4, 0, 10400));
                    PASSTHRU_MSG response;
                    Assert.Equal(0, ptg.IoctlFastInit(4, 0xF1, out response));
                    Assert.Equal(0xC1, response.Data[3]);
                    Assert.Equal(0, filter(ptg, 1, msg(4, 0), msg(4, 0), msg(4, 0)));
                    Assert.Equal(0, write(msg(4, 0xC2, 0x33, 0xF1, 0x01, 0x0D), ptg));
                    byte[] rx = read(ptg);
                    Assert.Equal(new byte[] { 0x83, 0xF1, 0x10, 0x41, 0x0D }, rx.Take(5));
                    Assert.Equal(6, rx.Length);
                    Assert.Equal(0, ptg.Gl_PassThruClose());
                }
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void FiltersPassAndBlock()
        {
            CanMain main = TestEnv.NewMain();
            PassThruGlue ptg = open(main, 0, 5, 0, 500000);
            try
            {
                // No filter: nothing is received.
                Assert.Null(read(ptg, 300));
                // Pass all but block 0x0C9: the periodic frames of the other ids still arrive, 0x0C9 never.
                Assert.Equal(0, filter(ptg, 1, msg(5, 0, 0, 0, 0), msg(5, 0, 0, 0, 0), msg(5)));
                Assert.Equal(0, filter(ptg, 2, msg(5, 0xFF, 0xFF, 0xFF, 0xFF), msg(5, 0, 0, 0x00, 0xC9), msg(5)));
                for (int i = 0; i < 10; i++)
                {
                    byte[] frame = read(ptg);
                    Assert.NotNull(frame);
                    Assert.False(frame[2] == 0x00 && frame[3] == 0xC9);
                }
            }
            finally
            {
                ptg.Gl_PassThruClose();
                main.Close();
            }
        }

        [Fact]
        public void KLineChecksumIsTheApplicationsWithNoChecksumFlag()
        {
            CanMain main = TestEnv.NewMain();
            PassThruGlue ptg = open(main, 0, 3, PassThruGlue.connflags.ISO9141_NO_CHECKSUM, 10400);
            try
            {
                uint k1, k2;
                Assert.Equal(0, ptg.IoctlFiveBaudInit(0x33, out k1, out k2));
                Assert.Equal(0, filter(ptg, 1, msg(3, 0), msg(3, 0), msg(3, 0)));
                // A wrong checksum is ignored by the ECU, the right one answered with the checksum kept.
                Assert.Equal(0, write(msg(3, 0x68, 0x6A, 0xF1, 0x01, 0x05, 0x00), ptg));
                Assert.Null(read(ptg, 300));
                byte[] req = { 0x68, 0x6A, 0xF1, 0x01, 0x05 };
                Assert.Equal(0, write(msg(3, req.Concat(new[] { (byte)req.Sum(b => b) }).ToArray()), ptg));
                byte[] rx = read(ptg);
                Assert.Equal(new byte[] { 0x48, 0x6B, 0x10, 0x41, 0x05 }, rx.Take(5));
                Assert.Equal(rx.Take(rx.Length - 1).Sum(b => b) & 0xFF, rx[rx.Length - 1]);
            }
            finally
            {
                ptg.Gl_PassThruClose();
                main.Close();
            }
        }

        [Fact]
        public void ClearingDtcsClearsStoredAndPendingButNotPermanent()
        {
            CanMain main = TestEnv.NewMain();
            PassThruGlue ptg = open(main, 1, 6, 0, 500000);
            try
            {
                Assert.Equal(0, filter(ptg, 3, msg(6, 0xFF, 0xFF, 0xFF, 0xFF), msg(6, 0, 0, 0x07, 0xE8), msg(6, 0, 0, 0x07, 0xE0)));
                byte[] ask(params byte[] req) { Assert.Equal(0, write(msg(6, new byte[] { 0, 0, 0x07, 0xDF }.Concat(req).ToArray()), ptg)); return read(ptg).Skip(4).ToArray(); }
                Assert.Equal(new byte[] { 0x43, 2, 0x01, 0x33, 0x03, 0x00 }, ask(0x03));
                Assert.Equal(new byte[] { 0x7F, 0x02, 0x13 }, ask(0x02, 0x02));
                Assert.Equal(new byte[] { 0x44 }, ask(0x04));
                Assert.Equal(new byte[] { 0x43, 0 }, ask(0x03));
                Assert.Equal(new byte[] { 0x47, 0 }, ask(0x07));
                Assert.Equal(new byte[] { 0x4A, 1, 0x01, 0x33 }, ask(0x0A));
            }
            finally
            {
                ptg.Gl_PassThruClose();
                main.Close();
            }
        }
    }
}
