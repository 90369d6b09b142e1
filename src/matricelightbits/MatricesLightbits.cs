/*
 * Holds a Matrices reference, integer Col and Row values, a Function string and a PintEtat flag,
 * each exposed by a public read-write property over a private auto-property, with no checks on
 * stored values.
 */
using F4TS.activecomponent.matrices;

namespace F4TS.activecomponent.matricelightbits
{
    public class MatricesLightbits
    {

        private Matrices matrice { get; set; }
        private int col { get; set; }
        private int row { get; set; }
        private string function { get; set; }
        private bool pintEtat { get; set; }
        public MatricesLightbits()
        {
            // PintEtat starts false, while Matrices and Function stay null and Col and Row stay
            // zero until they are set.
            pintEtat = false;
        }
        public bool PintEtat { get { return pintEtat; } set { pintEtat = value; } }

        public Matrices Matrices { get { return matrice; } set { matrice = value; } }
        public string Function { get { return function; } set { function = value; } }
        public int Col { get { return col; } set { col = value; } }
        public int Row { get { return row; } set { row = value; } }
    }
}
