// Stand-in for the flight simulator's shared memory: the simulator is a host program that
// can't run here, so the cockpit lights and display lines are read from a JSON file instead.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace F4TS
{
    public class Sim
    {
        /// <summary>
        /// The cockpit lights, on or off, by function name.
        /// </summary>
        public Dictionary<string, bool> lightbit { get; set; }
        /// <summary>
        /// The text lines of each display, keyed by its catalogue name.
        /// </summary>
        public Dictionary<string, string[]> display { get; set; }

        public void update(string file)
        {
            Sim read = JsonConvert.DeserializeObject<Sim>(File.ReadAllText(file));
            lightbit = read.lightbit;
            display = read.display;
        }
    }
}
