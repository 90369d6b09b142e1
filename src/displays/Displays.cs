/*
 * Builds JSON command strings for the display hardware and passes each one to
 * MainForm.serial.serialWriteData along with a COM port and a key string. Displays sends either a
 * setup command or a set_display command. The setup command is built from the user configuration's
 * Display entries, turned into DisplaySetup objects. The set_display command carries text lines
 * for one display. DisplaysTools adds a fixed catalog of three display names, the controller
 * models each accepts and a default model for each.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace F4TS.activecomponent.displays
{
    public class Displays
    {
        private SerialObject serialObject { get; set; }
        private int[] pins { get; set; }
        private string controller { get; set; }

        public Displays()
        {
            // Default pin set kept until Pins is assigned; DisplaysTools gets it too through the
            // base constructor.
            pins = new int[5] { 52, 51, 10, 9, 8 };
        }

        /// <summary>
        /// Only configured displays whose full key is in value are included, but the output is
        /// keyed by shortName, so two selected keys with the same short name make SortedList.Add
        /// throw; an empty selection still sends {"setup_display":{}}.
        /// </summary>
        public bool writeSetupCommand(string comPort , List<string> value)
        {
            SortedList<string, JObject> final = new SortedList<string, JObject>();
            foreach (var entry in MainForm.userConf.Display)
            {
                if (value.Contains(entry.Key))
                {
                    DisplaySetup display = new DisplaySetup(entry.Value.Pins, entry.Value.Controller);
                    // FromObject takes DisplaySetup's property names, so each entry becomes
                    // {"model":...,"pins":[...]}.
                    JObject myConfObj = JObject.FromObject(display);
                    final.Add(MainForm.tools.shortName(entry.Key), myConfObj);
                }
            }
            string displayCmd = JsonConvert.SerializeObject(final);
            string cmd = "{\"setup_display\":" + displayCmd + "}";
            return MainForm.serial.serialWriteData(comPort,"setup_display",cmd);
        }
    
        /// <summary>
        /// For short name X and lines ["A","B"] the command is {"set_display":{"X":["A","B"]}},
        /// written under key display_X_ plus the port; returns the write's result.
        /// </summary>
        public bool writeSimpleCommand(string comPort, string displayName, string[] dedLines)
        {
            string cmd = "{\"set_display\":{\"" + MainForm.tools.shortName(displayName) + "\":" + JsonConvert.SerializeObject(dedLines) +"}}";
            if (!MainForm.serial.serialWriteData(comPort, "display_" + MainForm.tools.shortName(displayName) + "_" + comPort, cmd))return false;
            return true;
        }

        public int[] Pins { get => pins; set => pins = value; }
        public string Controller { get => controller; set => controller = value; }
        public SerialObject SerialObject { get => serialObject; set => serialObject = value; }
    }

    public class DisplaySetup
    {
        public string model { get; set; }
        public int[] pins { get; set; }
        public DisplaySetup(int[] Pins, string Controller)
        {
            model = Controller;
            pins = Pins;
        }
    }

    public class DisplaysTools : Displays
    {
        private SortedList<string, List<string>> controllerList { get; set; }
        private SortedList<string, string> controllerDefaut { get; set; }
        private string[] list { get; set; }
        public DisplaysTools()
        {
            // These three names key both controller lists below.
            list = new string[3] {"F16-BLOCK52 - DED", "F16-BLOCK52 - PFL","F16-BLOCK52 - FFI" };
            controllerList = new SortedList<string, List<string>>();
            controllerDefaut = new SortedList<string, string>();
            this.controllerList.Add("F16-BLOCK52 - DED", new List<string> { "SSD1322" });
            this.controllerList.Add("F16-BLOCK52 - PFL", new List<string> { "SSD1322" });
            this.controllerList.Add("F16-BLOCK52 - FFI", new List<string> { "SSD1306", "SH1106", "SSD1309", "SSD1325", "ST7565" });

            controllerDefaut.Add("F16-BLOCK52 - DED", "SSD1322");
            controllerDefaut.Add("F16-BLOCK52 - PFL", "SSD1322");
            controllerDefaut.Add("F16-BLOCK52 - FFI", "SSD1306");
        }

        public SortedList<string, List<string>> ControllerList { get => controllerList; set => controllerList = value; }
        public SortedList<string, string> ControllerDefaut { get => controllerDefaut; set => controllerDefaut = value; }
        /// <summary>
        /// Returns the stored array itself, so a caller's changes alter the catalog.
        /// </summary>
        public string[] GetListOfDisplays { get => list; }

    }
}
