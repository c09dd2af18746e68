/*
 * Tests the serial wrapper and the shared port class directly against the simulated port, with no
 * applet. VCPWrap is checked for open, query, write and read, a repeated close, attributes, error
 * texts, timeouts and the port list. SerialCom is checked for sharing one SerialPort between users
 * through a counter in Global_COM. It is also checked for a second user timing out while the first
 * is blocked in a read.
 */
using System.Text;
using Pelrevan.Communication.VCP;
using Xunit;

namespace CONEXPP.Tests
{
    public class SerialTests : Simulated
    {
        [Fact]
        public void OpenQueryWriteReadClose()
        {
            var wrap = new VCPWrap();
            Assert.Equal(VCPWrap.NO_ERROR, wrap.Open(Port, 115200));
            Assert.True(wrap.IsOpen());

            var reply = new StringBuilder();
            // Query sends and reads in one call, and the reply starts with the command echo and a
            // space.
            Assert.Equal(VCPWrap.NO_ERROR, wrap.Query("1VE", ref reply));
            Assert.StartsWith("1VE ", reply.ToString());

            reply.Clear();
            // Write then Read do the same in two steps. The reply is trimmed of surrounding
            // whitespace before comparing.
            Assert.Equal(VCPWrap.NO_ERROR, wrap.Write("1TS"));
            Assert.Equal(VCPWrap.NO_ERROR, wrap.Read(ref reply));
            Assert.Equal("1TS00000A", reply.ToString().Trim());

            // Close returns 0 the first time and -1 once the port is already closed.
            Assert.Equal(0, wrap.Close());
            Assert.False(wrap.IsOpen());
            Assert.Equal(-1, wrap.Close());
        }

        [Fact]
        public void AttributesAreSetAndRead()
        {
            var wrap = new VCPWrap();
            string value = null;
            // Setting an attribute before Open fails with -1.
            Assert.Equal(-1, wrap.SetAttribute(Port, VCPWrap.TIMEOUT, "100"));
            wrap.Open(Port, 115200);
            try
            {
                // Each known attribute reads back exactly as set, terminator characters included.
                // An unknown name such as Parity fails both ways with -1.
                foreach (var attribute in new[] { new[] { VCPWrap.TIMEOUT, "1234" }, new[] { VCPWrap.BAUDRATE, "57600" },
                    new[] { VCPWrap.TERMINATOR_WRITE, "\r" }, new[] { VCPWrap.TERMINATOR_READ, "\n" } })
                {
                    Assert.Equal(0, wrap.SetAttribute(Port, attribute[0], attribute[1]));
                    Assert.Equal(0, wrap.GetAttribute(Port, attribute[0], ref value));
                    Assert.Equal(attribute[1], value);
                }
                Assert.Equal(-1, wrap.SetAttribute(Port, "Parity", "1"));
                Assert.Equal(-1, wrap.GetAttribute(Port, "Parity", ref value));
            }
            finally
            {
                wrap.Close();
            }
        }

        [Fact]
        public void ErrorDescriptions()
        {
            var wrap = new VCPWrap();
            Assert.Equal(VCPWrap.STR_NO_ERROR, wrap.GetErrorDescription(VCPWrap.NO_ERROR));
            Assert.Equal(VCPWrap.STR_ERR_PORT_NOT_OPENED, wrap.GetErrorDescription(VCPWrap.ERR_PORT_NOT_OPENED));
            Assert.Equal(VCPWrap.STR_ERR_TIMEOUT, wrap.GetErrorDescription(VCPWrap.ERR_TIMEOUT));
            Assert.Equal(VCPWrap.STR_ERR_ARGUMENT_NULL, wrap.GetErrorDescription(VCPWrap.ERR_ARGUMENT_NULL));
            // A code outside the named ones, here -1, maps to the unknown error text.
            Assert.Equal(VCPWrap.STR_UNKNOWN_ERROR, wrap.GetErrorDescription(-1));
        }

        [Fact]
        public void QueryFailsOnClosedPortAndTimesOutWithoutReply()
        {
            var reply = new StringBuilder();
            Assert.Equal(VCPWrap.ERR_PORT_NOT_OPENED, new VCPWrap().Query("1VE", ref reply));

            var wrap = new VCPWrap();
            wrap.Open(Port, 115200);
            // Address 2 gets no reply, so after the 300 ms timeout the query fails and leaves the
            // reply empty.
            wrap.SetAttribute(Port, VCPWrap.TIMEOUT, "300");
            Assert.Equal(VCPWrap.ERR_TIMEOUT, wrap.Query("2VE", ref reply));
            Assert.Equal(string.Empty, reply.ToString());
            wrap.Close();
        }

        [Fact]
        public void GetInstrumentsListsSerialPorts()
        {
            // The list must match the system's port names in the same order.
            Assert.Equal(System.IO.Ports.SerialPort.GetPortNames(), VCPWrap.GetInstruments());
        }

        [Fact]
        public void SharedPortStaysOpenUntilItsLastUserCloses()
        {
            // Two users of one port name share a single SerialPort, and the counter reaches 2. The
            // second Open keeps the first's 115200 baud rather than its own 9600.
            var first = new SerialCom();
            var second = new SerialCom();
            Assert.Equal(SerialCom.NO_ERROR, first.Open(Port, 115200));
            Assert.Equal(SerialCom.NO_ERROR, second.Open(Port, 9600));
            Assert.Same(first.m_COMM, second.m_COMM);
            Assert.Equal(115200, second.m_COMM.BaudRate);
            Assert.Equal(2, Global_COM.GetPortCounter(Port));

            // Closing one user drops the counter to 1 and leaves the port working for the other.
            // The last Close brings it to 0.
            first.Close();
            Assert.Equal(1, Global_COM.GetPortCounter(Port));
            Assert.True(second.IsOpened());
            var reply = new StringBuilder();
            Assert.Equal(SerialCom.NO_ERROR, second.SendAndWaitResponse("1TS", reply));

            second.Close();
            Assert.False(second.IsOpened());
            Assert.Equal(0, Global_COM.GetPortCounter(Port));
        }

        [Fact]
        public void PortLockIsSharedByItsUsersAndAlwaysGivenBack()
        {
            var first = new SerialCom();
            var second = new SerialCom();
            first.Open(Port, 115200);
            second.Open(Port, 115200);
            try
            {
                // The reply to a sent command is waited for in the buffer. Reading into a null
                // builder returns the argument error, and the buffer is then discarded so the
                // later read finds nothing.
                Assert.Equal(SerialCom.NO_ERROR, first.SendCommand("1TS"));
                Assert.True(WaitFor(() => first.m_COMM.BytesToRead > 0));
                Assert.Equal(SerialCom.ERR_ARGUMENT_NULL, first.ReadResponse(null));
                first.m_COMM.DiscardInBuffer();

                // The first user waits 3 s for a reply that never comes, holding the port.
                first.m_COMM.ReadTimeout = 3000;
                int read = 0;
                var reader = new System.Threading.Thread(() => read = first.ReadResponse(new StringBuilder()));
                reader.Start();
                // The sleep gives the reader 300 ms to enter its read before second tries to send,
                // which must then give up with ERR_TIMEOUT. Join waits out the reader, which
                // reports ERR_TIMEOUT too.
                System.Threading.Thread.Sleep(300);
                Assert.Equal(SerialCom.ERR_TIMEOUT, second.SendCommand("1TS"));
                reader.Join();
                Assert.Equal(SerialCom.ERR_TIMEOUT, read);
            }
            finally
            {
                // Both users close even when an assertion fails, and afterwards second must report
                // closed.
                first.Close();
                second.Close();
            }
            Assert.False(second.IsOpened());
        }
    }
}
