using System.Collections.Generic;
using F4TS.activecomponent.displays;
using F4TS.activecomponent.matricelightbits;
using F4TS.activecomponent.matrices;

namespace F4TS
{
    /// <summary>
    /// The user's settings, read from a JSON file: the light matrices, their cells and the
    /// displays, each matrix and display with the board it is wired to.
    /// </summary>
    public class UserConf
    {
        private SortedList<string, Matrices> matrices { get; set; }
        private List<MatricesLightbits> matricesLightbits { get; set; }
        private SortedList<string, Displays> display { get; set; }

        public SortedList<string, Matrices> Matrices { get => matrices; set => matrices = value; }
        public List<MatricesLightbits> MatricesLightbits { get => matricesLightbits; set => matricesLightbits = value; }
        public SortedList<string, Displays> Display { get => display; set => display = value; }
    }
}
