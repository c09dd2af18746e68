using System;
using System.IO;
using System.Threading;
using ConexSimulator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CONEXPP.Tests
{
    /// <summary>Each test gets fresh simulated controllers (address 1, or 1..n) on COM7.</summary>
    public abstract class Simulated : IDisposable
    {
        protected const string Port = "COM7";
        protected readonly ControllerSimulator Simulator;

        /// <summary>The simulators publish their devices in a file of this test run.</summary>
        protected static readonly string DevicesFile = Path.GetTempFileName();

        static Simulated()
        {
            Environment.SetEnvironmentVariable("SIMULATED_DEVICES", DevicesFile);
        }

        protected Simulated() : this(1)
        {
        }

        /// <summary>Controllers at addresses 1..controllers.</summary>
        protected Simulated(int controllers)
        {
            Simulator = new ControllerSimulator(Port, controllers);
            File.Delete(DevicesFile);
            Simulator.Start();
        }

        public virtual void Dispose()
        {
            Simulator.Dispose();
        }

        /// <summary>Polls until the condition holds or the time is up.</summary>
        protected static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            for (int waited = 0; !condition(); waited += 50)
            {
                if (waited >= milliseconds) return false;
                Thread.Sleep(50);
            }
            return true;
        }
    }
}
