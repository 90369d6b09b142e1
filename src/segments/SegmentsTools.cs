/*
 * Supplies default segment-display layouts keyed by display name. The constructor fills both maps
 * with the same keys, so a display's digit list and its dot flag are read with one key.
 * DefaultSegmentDigit lists the digit names per display, and DefaultSegmentDot tells whether that
 * display uses a decimal point.
 */
using System.Collections.Generic;

namespace F4TS.activecomponent.segments
{
    public class SegmentsTools : Segments
    {
        private SortedList<string, List<string>> defaultSegmentDigit = new SortedList<string, List<string>>();
        private SortedList<string, bool> defaultSegmentDot = new SortedList<string, bool>();

        public SegmentsTools()
        {
            defaultSegmentDigit = new SortedList<string, List<string>>();
            // The UHF frequency display has six digits and is the only default with a dot; FUEL
            // has five, and the other three have two.
            defaultSegmentDigit.Add("F16-BLOCK52 - UHFFREQ", new List<string> { "DIGIT 1", "DIGIT 2", "DIGIT 3", "DIGIT 4", "DIGIT 5", "DIGIT 6" });
            defaultSegmentDot.Add("F16-BLOCK52 - UHFFREQ", true);
            defaultSegmentDigit.Add("F16-BLOCK52 - UHFCHAN", new List<string> { "DIGIT 1", "DIGIT 2" });
            defaultSegmentDot.Add("F16-BLOCK52 - UHFCHAN", false);
            defaultSegmentDigit.Add("F16-BLOCK52 - CHAFF", new List<string> { "DIGIT 1", "DIGIT 2" });
            defaultSegmentDot.Add("F16-BLOCK52 - CHAFF", false);
            defaultSegmentDigit.Add("F16-BLOCK52 - FLARES", new List<string> { "DIGIT 1", "DIGIT 2" });
            defaultSegmentDot.Add("F16-BLOCK52 - FLARES", false);
            defaultSegmentDigit.Add("F16-BLOCK52 - FUEL", new List<string> { "DIGIT 1", "DIGIT 2", "DIGIT 3", "DIGIT 4", "DIGIT 5" });
            defaultSegmentDot.Add("F16-BLOCK52 - FUEL", false);
        }
        public SortedList<string, bool> DefaultSegmentDot { get => defaultSegmentDot; set => defaultSegmentDot = value; }
        public SortedList<string, List<string>> DefaultSegmentDigit { get => defaultSegmentDigit; set => defaultSegmentDigit = value; }
    }
}
