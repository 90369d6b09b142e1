namespace F4TS
{
    public class Tools
    {
        /// <summary>
        /// The display's own part of a catalogue name: "F16-BLOCK52 - DED" gives "DED"; a name
        /// without " - " stays whole.
        /// </summary>
        public string shortName(string name)
        {
            int separator = name.IndexOf(" - ");
            return separator < 0 ? name : name.Substring(separator + 3);
        }
    }
}
