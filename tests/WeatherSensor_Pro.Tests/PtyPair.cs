using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Xunit;

// The serial and activation tests time their replies; run the classes one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeatherSensor_Pro.Tests
{
    /// <summary>
    /// A pseudo-terminal pair made by socat: the code under test opens DevicePath, the test plays
    /// the device on Peer.
    /// </summary>
    sealed class PtyPair : IDisposable
    {
        readonly Process socat;
        readonly string dir;
        public readonly string DevicePath;
        public readonly SerialPort Peer;

        public PtyPair()
        {
            dir = Directory.CreateTempSubdirectory("pty").FullName;
            DevicePath = Path.Combine(dir, "dev");
            string peerPath = Path.Combine(dir, "peer");
            socat = Process.Start("socat", $"pty,raw,echo=0,link={DevicePath} pty,raw,echo=0,link={peerPath}");
            Stopwatch st = Stopwatch.StartNew();
            while (!(File.Exists(DevicePath) && File.Exists(peerPath)))
            {
                Assert.True(st.ElapsedMilliseconds < 10000, "socat made no pty pair");
                Thread.Sleep(20);
            }
            Peer = new SerialPort(peerPath, 4800) { ReadTimeout = 10000 };
            Peer.Open();
        }

        /// <summary>Reads exactly n bytes from the peer end.</summary>
        public byte[] Read(int n)
        {
            byte[] buf = new byte[n];
            for (int got = 0; got < n;)
                got += Peer.Read(buf, got, n - got);
            return buf;
        }

        public void Write(params byte[] data) => Peer.Write(data, 0, data.Length);

        public void Dispose()
        {
            Peer.Dispose();
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(dir, true);
        }
    }
}
