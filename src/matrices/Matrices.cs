/*
 * Holds one LED matrix's name, size, start pin and serial port, and builds the JSON commands that
 * drive matrices over serial. writeSetupCommand looks up each requested name in
 * MainForm.userConf.Matrices, collects their sizes into a name-sorted map and sends one
 * setup_matrix command. writeSimpleCommand turns one matrix's mapped lightbits into a rows-by-cols
 * grid of 0/1 from MainForm.sim and sends it as update_matrix. Both methods need
 * MainForm.userConf, MainForm.serial and MainForm.sim to be populated first.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace F4TS.activecomponent.matrices
{
    public class Matrices
    {
        private SerialObject serialObject { get; set; }
        private int cols { get; set; }
        private int rows { get; set; }
        private int start { get; set; }
        private string name { get; set; }

        public Matrices() { }

        public bool writeSetupCommand(string comPort, List<string> ListOfMatrice)
        {
            SortedList<string, MatriceSetup> matriceSetups = new SortedList<string, MatriceSetup>();
            MatriceSetup matriceSetup;
            foreach (string MatriceName in ListOfMatrice)
            {
                foreach (KeyValuePair<string, F4TS.activecomponent.matrices.Matrices> m in MainForm.userConf.Matrices.Where(s => s.Value.Name == MatriceName))
                {
                    matriceSetup = new MatriceSetup(m.Value.Cols, m.Value.Rows, m.Value.Start);
                    // SortedList.Add throws ArgumentException on a duplicate key, so a name listed
                    // twice in ListOfMatrice, or shared by two configured matrices, aborts the
                    // method.
                    matriceSetups.Add(m.Value.Name, matriceSetup);
                }
            }
            // When no requested name matches, nothing is sent and the method still reports
            // success.
            if (matriceSetups.Count > 0)
            {
                // Json.NET writes the SortedList as an object keyed by matrix name, e.g.
                // {"setup_matrix":{"A":{"cols":8,"rows":2,"pinStart":3}}}.
                string commandObject = "{\"setup_matrix\":" + JsonConvert.SerializeObject(matriceSetups) + "}";
                if (MainForm.serial.serialWriteData(comPort, "setup_matrix", commandObject) == false) return false;
            }
            return true;
        }
        public bool writeSimpleCommand(string comPort, string ContextMatrix)
        {
            // Only the first matrix matching both port and name is handled, because the loop body
            // returns.
            foreach (KeyValuePair<string, F4TS.activecomponent.matrices.Matrices> m in MainForm.userConf.Matrices.Where(m => m.Value.SerialObject.ComPort == comPort && m.Value.Name == ContextMatrix))
            {
                int[,] mat = new int[m.Value.Rows, m.Value.Cols];
                if (MainForm.userConf.MatricesLightbits.Where(ml => ml.Matrices.Name == m.Value.Name).Count() > 0)
                {
                    for (int row = 0; row < m.Value.Rows; row++)
                    {
                        for (int col = 0; col < m.Value.Cols; col++)
                        {
                            // Lightbit rows and columns are 1-based while the loops are 0-based,
                            // so row 0, col 2 matches Row 1, Col 3.
                            if (MainForm.userConf.MatricesLightbits.Find(ml => ml.Col == col + 1 && ml.Row == row + 1 && ml.Matrices.Name == ContextMatrix) != null)
                            {
                                string lightbit = MainForm.userConf.MatricesLightbits.Find(ml => ml.Col == col + 1 && ml.Row == row + 1 && ml.Matrices.Name == ContextMatrix).Function;
                                // Throws KeyNotFoundException if the mapped function is missing
                                // from the simulator's lightbit table.
                                mat[row, col] = MainForm.sim.lightbit[lightbit] ? 1 : 0;
                            }
                            else
                                mat[row, col] = 0;
                        }
                    }
                }
                // Json.NET writes int[,] as nested arrays by row, so a 2x3 grid becomes
                // [[1,0,0],[0,0,1]].
                string commandObject = "{\"update_matrix\":{\"" + m.Value.Name + "\":{\"matrice\":" + JsonConvert.SerializeObject(mat) + "}}}";
                return MainForm.serial.serialWriteData(comPort, "matrix_" + m.Value.Name, commandObject);
            }
            // No matching matrix sends nothing and counts as success.
            return true;
        }

        public SerialObject SerialObject { get => serialObject; set => serialObject = value; }
        public string Name { get => name; set => name = value; }
        public int Cols { get => cols; set => cols = value; }
        public int Rows { get => rows; set => rows = value; }
        public int Start { get => start; set => start = value; }
    }

    public class MatriceSetup
    {
        /// <summary>
        /// These lowercase property names become the JSON keys of each setup entry.
        /// </summary>
        public int cols { get; set; }
        public int rows { get; set; }
        public int pinStart { get; set; }
        public MatriceSetup(int Cols, int Rows, int Start)
        {
            cols = Cols;
            rows = Rows;
            pinStart = Start;
        }
    }
}
