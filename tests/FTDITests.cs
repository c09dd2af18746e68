/*
 * Exercises FTDIWrap against the simulated controller, which is addressed by a key made of the
 * type and the serial number. The tests list and open the device, send a query and also a separate
 * write followed by a read, set connection attributes and read them back, and check that unknown
 * keys fail and that a query to an address with no controller times out.
 */
using System.Text;
using Pelrevan.Communication.FTDI;
using Xunit;

namespace CONEXPP.Tests
{
    public class FTDITests : Simulated
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test has its own wrapper, and a test
        /// that opens it closes it itself.
        /// </summary>
        readonly FTDIWrap ftdi = new FTDIWrap();

        string Key
        {
            get { return "CONEX-PP (" + Simulator.SerialNumber + ")"; }
        }

        [Fact]
        public void ListsOpensQueriesWritesReadsAndCloses()
        {
            Assert.Equal(new[] { Key }, ftdi.GetDevices());
            Assert.Equal(0, ftdi.Open(Key));
            Assert.True(ftdi.IsOpen());

            var reply = new StringBuilder();
            // Query writes and reads in one call; the reply begins with the echoed command and
            // keeps its CR LF ending.
            Assert.Equal(0, ftdi.Query("1VE", ref reply));
            Assert.Equal("1VE CONEX-PP 2.0.0\r\n", reply.ToString());

            reply.Clear();
            // Write and Read split the same exchange, and the builder is cleared first so that
            // only this reply is compared.
            Assert.Equal(0, ftdi.Write("1TS"));
            Assert.Equal(0, ftdi.Read(ref reply));
            Assert.Equal("1TS00000A\r\n", reply.ToString());

            Assert.Equal(0, ftdi.Close());
            Assert.False(ftdi.IsOpen());
        }

        [Fact]
        public void AttributesAreSetAndRead()
        {
            string value = null;
            foreach (var attribute in new[] { new[] { FTDIWrap.TIMEOUT, "1500" }, new[] { FTDIWrap.BAUDRATE, "115200" },
                new[] { FTDIWrap.TERMCHAR, "\r" }, new[] { FTDIWrap.RESPONSETERMCHAR, "\n" } })
            {
                Assert.Equal(0, ftdi.SetAttribute(Key, attribute[0], attribute[1]));
                Assert.Equal(0, ftdi.GetAttribute(Key, attribute[0], ref value));
                Assert.Equal(attribute[1], value);
            }
            // Parity, a name outside the four listed attributes, gives -1 on both set and get.
            Assert.Equal(-1, ftdi.SetAttribute(Key, "Parity", "1"));
            Assert.Equal(-1, ftdi.GetAttribute(Key, "Parity", ref value));
        }

        [Fact]
        public void UnknownSerialNumberDoesNotOpen()
        {
            Assert.Equal(-1, ftdi.Open("CONEX-PP (NOSUCHSERIAL)"));
            // A key with an unknown serial number, or one not in the key form at all, gives -1 and
            // leaves the wrapper closed.
            Assert.Equal(-1, ftdi.Open("USB device already used"));
            Assert.False(ftdi.IsOpen());
        }

        [Fact]
        public void QueryWithoutReplyTimesOut()
        {
            ftdi.Open(Key);
            // The timeout is cut to 300 ms so that the failing query ends quickly; with no
            // controller at address 2, Query returns -101.
            ftdi.SetAttribute(Key, FTDIWrap.TIMEOUT, "300");
            var reply = new StringBuilder();
            Assert.Equal(-101, ftdi.Query("2VE", ref reply));
            ftdi.Close();
        }
    }
}
