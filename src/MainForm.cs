/*
 * Reads the JSON settings file named by the first argument, builds the shared services in the
 * static fields, and then drives every board from two phases. First, each distinct serial port
 * named by a matrix or display gets one setup command for the matrices wired to it and, if there
 * are any, one for its displays. Any failure ends the program with exit code 1. Second, it loops
 * forever: it re-reads the file named by the second argument, sends each matrix's state and each
 * display's text, then waits 200 ms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using F4TS.activecomponent.displays;
using F4TS.activecomponent.matrices;
using Newtonsoft.Json;

namespace F4TS
{
    /// <summary>
    /// The program's start: sets up every board named in the settings, then keeps it in step
    /// with the simulator.
    /// </summary>
    public class MainForm
    {
        public static UserConf userConf;
        public static Serial serial;
        public static Sim sim;
        public static Tools tools;

        /// <summary>
        /// args[0] is the settings file, args[1] the simulator stand-in's file.
        /// </summary>
        public static int Main(string[] args)
        {
            userConf = JsonConvert.DeserializeObject<UserConf>(File.ReadAllText(args[0]));
            serial = new Serial();
            sim = new Sim();
            tools = new Tools();
            Matrices matrices = new Matrices();
            Displays displays = new Displays();
            // Union drops duplicate port names, so a board shared by several matrices and displays
            // is set up once.
            IEnumerable<string> comPorts = userConf.Matrices.Values.Select(m => m.SerialObject.ComPort)
                .Union(userConf.Display.Values.Select(d => d.SerialObject.ComPort));
            foreach (string comPort in comPorts)
            {
                List<string> matrixNames = userConf.Matrices.Values.Where(m => m.SerialObject.ComPort == comPort).Select(m => m.Name).ToList();
                List<string> displayNames = userConf.Display.Where(d => d.Value.SerialObject.ComPort == comPort).Select(d => d.Key).ToList();
                // The matrix setup runs for every port, even one with no matrices;
                // short-circuiting skips the display setup when the port has no displays.
                if (!matrices.writeSetupCommand(comPort, matrixNames) || (displayNames.Count > 0 && !displays.writeSetupCommand(comPort, displayNames)))
                {
                    Console.Error.WriteLine("Setup failed on port " + comPort);
                    return 1;
                }
            }
            while (true)
            {
                // The file is read again on each pass, so edits made while the program runs take
                // effect within about one cycle.
                sim.update(args[1]);
                foreach (Matrices m in userConf.Matrices.Values)
                    matrices.writeSimpleCommand(m.SerialObject.ComPort, m.Name);
                foreach (KeyValuePair<string, Displays> d in userConf.Display)
                {
                    // A configured display with no text in the latest read is skipped for this
                    // pass.
                    if (sim.display.ContainsKey(d.Key))
                        displays.writeSimpleCommand(d.Value.SerialObject.ComPort, d.Key, sim.display[d.Key]);
                }
                // Most passes send nothing new, because Serial drops a command equal to the last
                // one sent under the same key.
                Thread.Sleep(200);
            }
        }
    }
}
