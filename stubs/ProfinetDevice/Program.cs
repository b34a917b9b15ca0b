// Stand-in for a PROFINET IO device (see DeviceSimulator.cs): serves one simulated device on the address given as
// the first argument (default 127.0.0.1), UDP port 0x8894; point the device's IP in ippnio.xml at that address.
using System;
using System.Net;
using System.Threading;

namespace ProfinetDevice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            IPAddress address = args.Length > 0 ? IPAddress.Parse(args[0]) : IPAddress.Loopback;
            using (var device = new DeviceSimulator(address))
            {
                device.Start();
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                Console.WriteLine($"PROFINET device {device.OrderId} (vendor 0x{device.VendorId:X4}, device 0x{device.DeviceId:X4}) on {address}:{DeviceSimulator.Port}; Ctrl+C stops it.");
                stop.Wait();
            }
        }
    }
}
