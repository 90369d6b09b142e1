/*
 * Runs the built program as its own process on copies of the sample files. It checks that the two
 * setup lines, then the first matrix and display lines, arrive in order, then turns LOW_FUEL on in
 * the flight data and waits for the changed matrix line. Parallel tests are turned off because
 * every test writes MainForm's static fields.
 */
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace F4TS.Tests
{
    public class StartTest
    {
        [Fact]
        public void MainSetsUpTheBoardAndFollowsTheSimulator()
        {
            using PtyPair pair = new PtyPair();
            string folder = Path.GetDirectoryName(pair.Port);
            string settings = Path.Combine(folder, "userconf.json");
            string flightData = Path.Combine(folder, "flightdata.json");
            // The sample settings name port "COM3"; this swaps in the quoted path of the
            // pseudo-terminal.
            File.WriteAllText(settings, File.ReadAllText("userconf.json").Replace("\"COM3\"", JsonConvert.ToString(pair.Port)));
            File.Copy("flightdata.json", flightData);
            using Process program = Process.Start("dotnet", $"{typeof(MainForm).Assembly.Location} {settings} {flightData}");
            try
            {
                Assert.Equal("{\"setup_matrix\":{\"CAUTION\":{\"cols\":3,\"rows\":2,\"pinStart\":22}}}", pair.ReadLine());
                Assert.Equal("{\"setup_display\":{\"DED\":{\"model\":\"SSD1322\",\"pins\":[52,51,10,9,8]}}}", pair.ReadLine());
                Assert.Equal("{\"update_matrix\":{\"CAUTION\":{\"matrice\":[[1,0,0],[0,0,0]]}}}", pair.ReadLine());
                Assert.StartsWith("{\"set_display\":{\"DED\":[\"UHF 242.00  STPT 1\",", pair.ReadLine());
                File.WriteAllText(flightData + ".new", File.ReadAllText(flightData).Replace("\"LOW_FUEL\": false", "\"LOW_FUEL\": true"));
                // Writing a new file and moving it over the old one means a poll never reads a
                // partly written file.
                File.Move(flightData + ".new", flightData, true);
                // The display text has not changed, so Serial sends it no more, and the next line
                // is the new matrix.
                Assert.Equal("{\"update_matrix\":{\"CAUTION\":{\"matrice\":[[1,0,0],[0,0,1]]}}}", pair.ReadLine());
            }
            finally
            {
                // Main never returns, so the process must be killed.
                program.Kill();
            }
        }
    }
}
