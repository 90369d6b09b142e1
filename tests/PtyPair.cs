using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace F4TS.Tests
{
    /// <summary>
    /// A socat pseudo-terminal pair in a temporary folder: the program writes to Port, and the
    /// test reads the lines that reach the other end.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        private Process socat;
        private SerialPort board;

        public string Port { get; }

        public PtyPair()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Port = Path.Combine(folder, "COM3");
            string boardEnd = Path.Combine(folder, "board");
            socat = Process.Start("socat", $"pty,link={Port},raw,echo=0 pty,link={boardEnd},raw,echo=0");
            for (int i = 0; i < 50 && !(File.Exists(Port) && File.Exists(boardEnd)); i++) Thread.Sleep(100);
            board = new SerialPort(boardEnd) { ReadTimeout = 10000 };
            board.Open();
        }

        public string ReadLine() => board.ReadLine();

        public void Dispose()
        {
            board.Close();
            socat.Kill();
        }
    }
}
