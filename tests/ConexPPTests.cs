/*
 * Drives the ConexPP command interface directly on the simulated port. Each test gets a fresh
 * instance, opened in the constructor and closed in Dispose, and every call returns SUCCESS or
 * FAILURE and puts any message in the shared error field. The tests cover typed setters and
 * getters, the state sequence through homing, moving and stopping, decoded state and error texts,
 * the parameter dump, raw WriteToInstrument commands, a reply that does not echo its command, and
 * a closed port.
 */
using System.Collections.Generic;
using System.Threading;
using CommandInterfaceConexPP;
using Pelrevan.Communication.VCP;
using Xunit;

namespace CONEXPP.Tests
{
    public class ConexPPTests : Simulated
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test opens and closes its own
        /// connection.
        /// </summary>
        readonly ConexPP conex = new ConexPP(null);
        string error;

        public ConexPPTests()
        {
            // OpenInstrument returns 0 on success, so every test starts with the port open.
            Assert.Equal(0, conex.OpenInstrument(Port));
        }

        public override void Dispose()
        {
            conex.CloseInstrument();
            base.Dispose();
        }

        /// <summary>
        /// Reads controller 1's state with TS and fails the test if the call itself fails, so
        /// callers can compare the returned codes directly.
        /// </summary>
        string State()
        {
            string errorCode, state;
            Assert.Equal(ConexPP.SUCCESS, conex.TS(1, out errorCode, out state, out error));
            return state;
        }

        void Home()
        {
            Assert.Equal(ConexPP.SUCCESS, conex.OR(1, out error));
            Assert.True(WaitFor(() => State() == "32"));
        }

        [Fact]
        public void DoubleSetterAndGetter()
        {
            double velocity;
            Assert.Equal(ConexPP.SUCCESS, conex.VA_Set(1, 5.5, out error));
            Assert.Equal(ConexPP.SUCCESS, conex.VA_Get(1, out velocity, out error));
            Assert.Equal(5.5, velocity);
            Assert.Equal(string.Empty, error);
        }

        [Fact]
        public void IntegerAndStringGetters()
        {
            int homeType;
            string text;
            Assert.Equal(ConexPP.SUCCESS, conex.HT_Get(1, out homeType, out error));
            Assert.Equal(1, homeType);
            Assert.Equal(ConexPP.SUCCESS, conex.ID_Get(1, out text, out error));
            Assert.Equal("PP_SIMULATED_STAGE", text);
            Assert.Equal(ConexPP.SUCCESS, conex.VE(1, out text, out error));
            Assert.Contains("PP", text);
            Assert.False(text.StartsWith(" "));
        }

        [Fact]
        public void HomeMoveAndStop()
        {
            string state = null;
            // The state is 0A before OR and 1E right after it, and WaitFor polls until 32, so
            // homing finishes after the call has returned.
            Assert.Equal("0A", State());
            Assert.Equal(ConexPP.SUCCESS, conex.OR(1, out error));
            Assert.Equal("1E", State());
            Assert.True(WaitFor(() => State() == "32"));

            double position;
            // PA_Set(1, 2) makes the state 28 at once and 33 when the move ends, and TP then reads
            // 2.0.
            Assert.Equal(ConexPP.SUCCESS, conex.PA_Set(1, 2, out error));
            Assert.Equal("28", State());
            Assert.True(WaitFor(() => State() == "33"));
            Assert.Equal(ConexPP.SUCCESS, conex.TP(1, out position, out error));
            Assert.Equal(2.0, position);

            // Velocity is lowered to 1 so that the move toward 10 is still running after 300 ms;
            // ST then halts it, the state is 33 again and the position is expected between 2.1 and
            // 3.
            conex.VA_Set(1, 1, out error);
            conex.PA_Set(1, 10, out error);
            Thread.Sleep(300);
            Assert.Equal(ConexPP.SUCCESS, conex.ST(1, out error));
            Assert.Equal("33", State());
            conex.TP(1, out position, out error);
            Assert.InRange(position, 2.1, 3);
            // MM_Set(1, 0) changes the state that MM_Get then reads as 3C.
            Assert.Equal(ConexPP.SUCCESS, conex.MM_Set(1, 0, out error));
            Assert.Equal(ConexPP.SUCCESS, conex.MM_Get(1, out state, out error));
            Assert.Equal("3C", state);
        }

        [Fact]
        public void StateDecodingWithErrorBits()
        {
            string errorCode, state;
            // OT is changed while PW is 1. With OT at 0.2 the state reads 0C, homing ends in 0B,
            // and TS gives the homing time-out text.
            conex.PW_Set(1, 1, out error);
            conex.OT_Set(1, 0.2, out error);
            conex.PW_Set(1, 0, out error);
            Assert.Equal("0C", State());
            conex.OR(1, out error);
            Assert.True(WaitFor(() => State() == "0B"));
            Assert.Equal(ConexPP.SUCCESS, conex.TS(1, out errorCode, out state, out error));
            Assert.Equal("TS error = 0040 , Homing time-out", errorCode);
        }

        [Fact]
        public void CommandErrorAndItsText()
        {
            string code, text;
            // TE gives @ before any error; PA_Set before homing leaves H, which TB turns into its
            // text, while TB with address 0 fails.
            Assert.Equal(ConexPP.SUCCESS, conex.TE(1, out code, out error));
            Assert.Equal("@", code);
            conex.PA_Set(1, 1, out error);
            Assert.Equal(ConexPP.SUCCESS, conex.TE(1, out code, out error));
            Assert.Equal("H", code);
            Assert.Equal(ConexPP.SUCCESS, conex.TB(1, code, out text, out error));
            Assert.Equal("H Command not allowed in NOT REFERENCED state", text);
            Assert.Equal(ConexPP.FAILURE, conex.TB(0, code, out text, out error));
            Assert.Equal("Unknown command", error);
        }

        [Fact]
        public void AllParameters()
        {
            List<string> parameters;
            // ZT gives one entry per parameter, each prefixed by the address, so in the joined
            // text every name is found as 1 plus the name.
            Assert.Equal(ConexPP.SUCCESS, conex.ZT(1, out parameters, out error));
            string all = string.Join(" ", parameters);
            foreach (string name in new[] { "AC", "BA", "BH", "FRM", "HT", "JR", "KI", "KP", "OH", "OT", "QIL", "SL", "SR", "VA" })
                Assert.Contains("1" + name, all);
        }

        [Fact]
        public void WriteToInstrumentQueriesWritesAndRefusesUnknownCommands()
        {
            string response = string.Empty;
            // A lower-case query still gets the upper-case reply, which starts with the address,
            // the command and the value 10.
            Assert.Equal(ConexPP.SUCCESS, conex.WriteToInstrument("1va?", ref response, 0));
            Assert.StartsWith("1VA10", response);
            Assert.Equal(ConexPP.SUCCESS, conex.WriteToInstrument("1VA3", ref response, 0));
            double velocity;
            conex.VA_Get(1, out velocity, out error);
            Assert.Equal(3, velocity);

            // For ZT the whole multi-line dump comes back in response, with the PW line last.
            Assert.Equal(ConexPP.SUCCESS, conex.WriteToInstrument("1ZT", ref response, 0));
            Assert.Contains("1AC40", response);
            Assert.EndsWith("1PW0", response.Trim());

            // An unknown command gives FAILURE, and TE then reports @, the same code it gives
            // before any error.
            Assert.Equal(ConexPP.FAILURE, conex.WriteToInstrument("1XX", ref response, 0));
            string code;
            conex.TE(1, out code, out error);
            Assert.Equal("@", code);
        }

        [Fact]
        public void ReplyWithoutEchoIsRefused()
        {
            // A second VCPWrap writes 1VE on the same port without reading, so its reply waits in
            // the shared port's buffer.
            var other = new VCPWrap();
            other.Open(Port, 115200);
            try
            {
                other.Write("1VE");
                Assert.True(WaitFor(() => Global_COM.GetSerialPortInstance(Port).BytesToRead > 0));
                double position;
                // No controller answers address 2, so its reply cannot join the stray one.
                Assert.Equal(ConexPP.FAILURE, conex.TP(2, out position, out error));
                // The stray reply does not echo the TP query, so TP fails and sets the position to
                // double.MinValue.
                Assert.Equal("Response does not match the command", error);
                Assert.Equal(double.MinValue, position);
            }
            finally
            {
                other.Close();
            }
        }

        [Fact]
        public void ClosedPortGivesCommunicationError()
        {
            double velocity;
            // Once the port is closed, each call fails with code -100, and the message begins with
            // the command text as sent.
            conex.CloseInstrument();
            Assert.Equal(ConexPP.FAILURE, conex.VA_Get(1, out velocity, out error));
            Assert.Equal("1VA command: -100 => The specified port is not open", error);
            Assert.Equal(ConexPP.FAILURE, conex.VA_Set(1, 2, out error));
        }
    }
}
