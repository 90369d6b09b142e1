namespace F4TS
{
    /// <summary>
    /// The board a matrix or display is wired to, reached through the serial port ComPort.
    /// </summary>
    public class SerialObject
    {
        private string comPort { get; set; }

        public string ComPort { get => comPort; set => comPort = value; }
    }
}
