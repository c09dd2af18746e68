/*
 * Checks VCPWrap.Discover against the simulated device list, together with the Utils helpers.
 * Discover is expected to report only the simulated controller, with its port, plugin name, type,
 * key and channel, even after lines for other devices are added to the list file. The Utils tests
 * cover mapping a product id to a controller type, finding a process by name, and building folder
 * paths with backslashes and a trailing separator.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Pelrevan.Communication.VCP;
using Xunit;

namespace CONEXPP.Tests
{
    public class DiscoveryTests : Simulated
    {
        [Fact]
        public void DiscoverListsTheSimulatedController()
        {
            IInstrumentDiscovery[] found = new VCPWrap().Discover();

            IInstrumentDiscovery device = Assert.Single(found);
            Assert.Equal(Port, device.ComPort);
            Assert.Equal("VCP", device.PluginName);
            Assert.Equal("CONEX-PP", device.InstumentType);
            // The key joins the port, the type, and the serial number followed by A\0000.
            Assert.Equal("COM7: CONEX-PP (" + Simulator.SerialNumber + @"A\0000)", device.InstumentKey);
            Assert.Equal("USB", device.CommunicationChannel);
        }

        [Fact]
        public void DiscoverLeavesOutOtherVendorsProductsAndBuses()
        {
            // Compared with the COM14 line below, which differs from the reported entry only in
            // its empty name, these lines differ in vendor id, in product id and type, or in bus
            // prefix, and Discover must still report only Port.
            File.AppendAllLines(DevicesFile, new[]
            {
                "COM11\tX1\tOther\tFTDIBUS\\VID_0403+PID_3003+X1A\\0000\tUSB Serial Port (COM11)\t/dev/null",
                "COM12\tX2\tMeter\tFTDIBUS\\VID_104D+PID_CEC7+X2A\\0000\tUSB Serial Port (COM12)\t/dev/null",
                "COM13\tX3\tCONEX-PP\tUSB\\VID_104D&PID_3003\\X3\tUSB Serial Port (COM13)\t/dev/null",
            });

            IInstrumentDiscovery device = Assert.Single(new VCPWrap().Discover());
            Assert.Equal(Port, device.ComPort);

            // A device without a name, listed first, is passed over.
            File.WriteAllLines(DevicesFile, new[] { "COM14\tX4\tCONEX-PP\tFTDIBUS\\VID_104D+PID_3003+X4A\\0000\t\t/dev/null" }.Concat(File.ReadAllLines(DevicesFile)));
            Assert.Equal(Port, Assert.Single(new VCPWrap().Discover()).ComPort);
        }

        [Fact]
        public void ControllerTypeFromProductId()
        {
            Assert.Equal("CONEX-PP", Utils.GetControllerTypeFromPID(Utils.PID_CONEX_PP));
            Assert.True(Utils.IsCONEX(Utils.PID_CONEX_PP));
            Assert.Equal("POWER METER", Utils.GetControllerTypeFromPID(Utils.PID_POWER_METER));
            Assert.False(Utils.IsCONEX(Utils.PID_POWER_METER));
            // An unknown or empty product id gives an empty type and is not counted as a
            // controller.
            Assert.Equal(string.Empty, Utils.GetControllerTypeFromPID("1234"));
            Assert.False(Utils.IsCONEX("1234"));
            Assert.Equal(string.Empty, Utils.GetControllerTypeFromPID(string.Empty));
            Assert.False(Utils.IsCONEX(string.Empty));
        }

        [Fact]
        public void ScanProcessFindsRunningProcesses()
        {
            Assert.True(Utils.ScanProcess(Process.GetCurrentProcess().ProcessName));
            // No process has this name, so ScanProcess returns false.
            Assert.False(Utils.ScanProcess("no-such-process-'x'.exe"));
        }

        [Fact]
        public void FoldersInBackslashForm()
        {
            string folder = Path.GetDirectoryName(typeof(Utils).Assembly.Location);
            // GetExeFolder is the assembly folder with slashes turned into backslashes and a
            // closing backslash added. GetParentFolder gives the same parent whether or not the
            // path has a trailing backslash.
            Assert.Equal(folder.Replace("/", @"\") + @"\", Utils.GetExeFolder());
            Assert.True(Directory.Exists(Utils.GetExeFolder()));
            Assert.Equal(@"C:\a\", Utils.GetParentFolder(@"C:\a\b\"));
            Assert.Equal(@"C:\a\", Utils.GetParentFolder(@"C:\a\b"));
        }
    }
}
