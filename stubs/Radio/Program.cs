// Stand-in for the radio device: starts a RadioServer from the command line.
using System;
using System.IO;
using System.Threading;

namespace Radio
{
    /// <summary>
    /// mono Radio.exe PORT [IMAGE | MODEL [CODE]]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Radio.exe PORT [IMAGE | MODEL [CODE]]");
                return 2;
            }
            int port = int.Parse(args[0]);
            RadioDevice device;
            if (args.Length > 1 && File.Exists(args[1]))
            {
                device = new RadioDevice();
                device.LoadImage(args[1]);
            }
            else
            {
                string model = args.Length > 1 ? args[1] : RadioDevice.DefaultModel;
                ushort code = args.Length > 2 ? ushort.Parse(args[2]) : (ushort)0;
                device = new RadioDevice(model, code);
            }
            RadioServer server = new RadioServer(port, device);
            server.Start();
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
