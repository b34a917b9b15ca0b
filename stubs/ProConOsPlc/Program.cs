// Stand-in for the ProConOS soft PLC (see PlcSimulator.cs): serves the simulated PLC on 127.0.0.1, port from
// the first argument (default 20547, the PLC's port); point the server's "proConOS:ip" setting at 127.0.0.1.
using System;
using System.Threading;

namespace ProConOsPlc
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var simulator = new PlcSimulator(args.Length > 0 ? int.Parse(args[0]) : 20547))
            {
                simulator.Start();
                foreach (var variable in PlcSimulator.Variables)
                {
                    Console.WriteLine($"{variable.Name} : {variable.Type} at 0x{variable.Address:X}");
                }

                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                Console.WriteLine($"ProConOS PLC listening on 127.0.0.1:{simulator.Port}; Ctrl+C stops it.");
                stop.Wait();
            }
        }
    }
}
