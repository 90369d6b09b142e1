/*
 * Checks the command lines that Matrices, Displays and Serial send, by reading them at the far end
 * of a real pseudo-terminal pair. Before each test, Start fills MainForm's static fields with
 * fresh objects and with settings aimed at that pair's port.
 */
using System.Collections.Generic;
using System.Linq;
using F4TS.activecomponent.displays;
using F4TS.activecomponent.matrices;
using F4TS.activecomponent.segments;
using Newtonsoft.Json;
using Xunit;

namespace F4TS.Tests
{
    public class JobTests
    {
        private PtyPair Start(string settings = "{}")
        {
            PtyPair pair = new PtyPair();
            // JsonConvert.ToString quotes and escapes the path, so the settings text writes PORT
            // without quotes. The default "{}" gives settings with no matrices or displays.
            MainForm.userConf = JsonConvert.DeserializeObject<UserConf>(settings.Replace("PORT", JsonConvert.ToString(pair.Port)));
            // A new Serial is needed each time, so that repeat-suppression from an earlier test
            // can't swallow this test's first command.
            MainForm.serial = new Serial();
            MainForm.sim = new Sim();
            MainForm.tools = new Tools();
            return pair;
        }

        [Fact]
        public void MatrixSetupListsTheNamedMatricesInNameOrder()
        {
            using PtyPair pair = Start("""
                { "Matrices": {
                    "B": { "Name": "B", "Cols": 3, "Rows": 2, "Start": 22, "SerialObject": { "ComPort": PORT } },
                    "A": { "Name": "A", "Cols": 8, "Rows": 1, "Start": 40, "SerialObject": { "ComPort": PORT } },
                    "C": { "Name": "C", "Cols": 1, "Rows": 1, "Start": 2, "SerialObject": { "ComPort": PORT } } } }
                """);
            // The names are asked for as B then A, and C is not asked for.
            Assert.True(new Matrices().writeSetupCommand(pair.Port, new List<string> { "B", "A" }));
            // The command lists A before B, and leaves C out.
            Assert.Equal("{\"setup_matrix\":{\"A\":{\"cols\":8,\"rows\":1,\"pinStart\":40},\"B\":{\"cols\":3,\"rows\":2,\"pinStart\":22}}}", pair.ReadLine());
            // An unknown name still counts as success. The marker arriving next shows that this
            // call put no line on the port.
            Assert.True(new Matrices().writeSetupCommand(pair.Port, new List<string> { "X" }));
            MainForm.serial.serialWriteData(pair.Port, "marker", "marker");
            Assert.Equal("marker", pair.ReadLine());
        }

        [Fact]
        public void MatrixUpdateLightsTheCellsOfLitFunctions()
        {
            using PtyPair pair = Start("""
                { "Matrices": {
                    "CAUTION": { "Name": "CAUTION", "Cols": 3, "Rows": 2, "SerialObject": { "ComPort": PORT } },
                    "OTHER": { "Name": "OTHER", "Cols": 3, "Rows": 2, "SerialObject": { "ComPort": PORT } } },
                  "MatricesLightbits": [
                    { "Matrices": { "Name": "CAUTION" }, "Function": "ON_1", "Col": 1, "Row": 1 },
                    { "Matrices": { "Name": "CAUTION" }, "Function": "ON_2", "Col": 3, "Row": 2 },
                    { "Matrices": { "Name": "CAUTION" }, "Function": "OFF", "Col": 2, "Row": 1 },
                    { "Matrices": { "Name": "OTHER" }, "Function": "ON_1", "Col": 2, "Row": 2 } ] }
                """);
            MainForm.sim.lightbit = new Dictionary<string, bool> { { "ON_1", true }, { "ON_2", true }, { "OFF", false } };
            Assert.True(new Matrices().writeSimpleCommand(pair.Port, "CAUTION"));
            // Rows are the outer arrays, and Col and Row count from 1. ON_1 at Col 1, Row 1 sets
            // [0][0]; ON_2 at Col 3, Row 2 sets [1][2]. OFF is false, so it stays 0, and OTHER's
            // cell is not part of CAUTION.
            Assert.Equal("{\"update_matrix\":{\"CAUTION\":{\"matrice\":[[1,0,0],[0,0,1]]}}}", pair.ReadLine());
        }

        [Fact]
        public void DisplaySetupGivesEachDisplayItsControllerAndPins()
        {
            using PtyPair pair = Start("""
                { "Display": {
                    "F16-BLOCK52 - PFL": { "Controller": "SSD1322", "SerialObject": { "ComPort": PORT } },
                    "F16-BLOCK52 - FFI": { "Controller": "SH1106", "Pins": [ 1, 2, 3, 4, 5 ], "SerialObject": { "ComPort": PORT } } } }
                """);
            Assert.True(new Displays().writeSetupCommand(pair.Port, new List<string> { "F16-BLOCK52 - PFL", "F16-BLOCK52 - FFI" }));
            // Keys are shortened to FFI and PFL and come in name order. PFL gives no Pins, so it
            // gets [52,51,10,9,8].
            Assert.Equal("{\"setup_display\":{\"FFI\":{\"model\":\"SH1106\",\"pins\":[1,2,3,4,5]},\"PFL\":{\"model\":\"SSD1322\",\"pins\":[52,51,10,9,8]}}}", pair.ReadLine());
        }

        [Fact]
        public void DisplayTextIsSentUnderTheShortName()
        {
            using PtyPair pair = Start();
            // No settings are needed here; the catalogue name "F16-BLOCK52 - DED" is sent as
            // "DED".
            Assert.True(new Displays().writeSimpleCommand(pair.Port, "F16-BLOCK52 - DED", new[] { "LINE 1", "LINE 2" }));
            Assert.Equal("{\"set_display\":{\"DED\":[\"LINE 1\",\"LINE 2\"]}}", pair.ReadLine());
        }

        [Fact]
        public void SerialFailsOnAMissingPortAndSkipsARepeatedCommand()
        {
            using PtyPair pair = Start("""{ "Matrices": { "A": { "Name": "A", "Cols": 1, "Rows": 1 } } }""");
            string missing = pair.Port + ".missing";
            // The pair has no device at this path, so opening it fails and false comes back.
            Assert.False(MainForm.serial.serialWriteData(missing, "key", "one"));
            Assert.False(new Matrices().writeSetupCommand(missing, new List<string> { "A" }));
            Assert.True(MainForm.serial.serialWriteData(pair.Port, "key", "one"));
            Assert.Equal("one", pair.ReadLine());
            // This repeats the same data under the same key, so nothing is written. If it had been
            // written, the read of "two" further down would get a stale "one".
            Assert.True(MainForm.serial.serialWriteData(pair.Port, "key", "one"));
            // The same data under a new key is sent, because the last-sent record is kept per port
            // and key.
            Assert.True(MainForm.serial.serialWriteData(pair.Port, "other", "one"));
            Assert.Equal("one", pair.ReadLine());
            Assert.True(MainForm.serial.serialWriteData(pair.Port, "key", "two"));
            Assert.Equal("two", pair.ReadLine());
        }

        [Fact]
        public void CataloguesAgree()
        {
            DisplaysTools displays = new DisplaysTools();
            // Each display's default controller must appear in that display's controller list.
            foreach (KeyValuePair<string, string> controller in displays.ControllerDefaut)
                Assert.Contains(controller.Value, displays.ControllerList[controller.Key]);
            // The controller list's keys must match the display list once it is sorted.
            Assert.Equal(displays.ControllerList.Keys, displays.GetListOfDisplays.OrderBy(name => name));
            SegmentsTools segments = new SegmentsTools();
            // The digit and dot segment defaults must cover the same keys.
            Assert.Equal(segments.DefaultSegmentDigit.Keys, segments.DefaultSegmentDot.Keys);
        }
    }
}
