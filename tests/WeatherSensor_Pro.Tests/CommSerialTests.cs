/*
 * Exercises CommSerial over a pseudo-terminal pair: CommSerial opens the device end at 4800 baud
 * with 8 data bits, no parity and one stop bit, while a peer task on the other end checks each
 * request and writes scripted answers. The static helpers turn SendAsync callbacks into tasks,
 * poll the queue of unasked data and read with a timeout. Each test awaits its peer task after the
 * call under test, so a failed assertion in the peer also fails the test.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WeatherSensor_Pro.Tool.CommCommon;
using Xunit;

namespace WeatherSensor_Pro.Tests
{
    public class CommSerialTests
    {
        // TestFrm's request: read 8 holding registers from 0x2000 at address 1
        internal static readonly byte[] Request = { 0x01, 0x03, 0x20, 0x00, 0x00, 0x08, 0x4F, 0xCC };
        /// <summary>
        /// Twenty-one bytes, 1 to 21, matching the length every call is told to wait for.
        /// </summary>
        static readonly byte[] Answer = Enumerable.Range(0, 21).Select(i => (byte)(i + 1)).ToArray();

        /// <summary>Polls a link's queue of unasked data until something is there.</summary>
        internal static AutoReceiveData[] WaitForUnasked(Func<AutoReceiveData[]> getReceiveBuffer)
        {
            // Starts empty, so if nothing arrives in 500 polls of 10 ms, about five seconds, the
            // caller gets an empty array, not null.
            AutoReceiveData[] got = new AutoReceiveData[0];
            for (int i = 0; i < 500 && got.Length == 0; i++)
            {
                Thread.Sleep(10);
                got = getReceiveBuffer();
            }
            return got;
        }

        static CommSerial Open(PtyPair pty)
        {
            CommSerial comm = new CommSerial();
            comm.InitPort(pty.DevicePath, 4800, 8, Parity.None, StopBits.One);
            return comm;
        }

        internal static byte[] ReadExactly(Stream stream, int n)
        {
            byte[] buf = new byte[n];
            // The ten-second timeout makes a missing frame fail the test instead of blocking it.
            stream.ReadTimeout = 10000;
            stream.ReadExactly(buf, 0, n);
            return buf;
        }

        /// <summary>Starts a SendAsync call and returns its reply, or its error, as a task.</summary>
        internal static Task<byte[]> Sent(Action<Action<byte[], Exception>> sendAsync)
        {
            TaskCompletionSource<byte[]> result = new TaskCompletionSource<byte[]>();
            // An error goes onto the task, so awaiting it rethrows the callback's exception.
            sendAsync((data, ex) => { if (ex != null) result.SetException(ex); else result.SetResult(data); });
            return result.Task;
        }

        /// <summary>The peer checks the request, then answers it, in parts 100 ms apart.</summary>
        internal static Task Answering(Stream stream, params byte[][] parts) => Task.Run(() =>
        {
            // The peer fails if the bytes it reads differ from Request.
            Assert.Equal(Request, ReadExactly(stream, Request.Length));
            foreach (byte[] part in parts)
            {
                stream.Write(part);
                // The pause makes the receiver see the answer across separate reads and join them.
                Thread.Sleep(100);
            }
        });

        [Fact]
        public async Task TestFrmRequestGetsItsAnswer()
        {
            using PtyPair pty = new PtyPair();
            using CommSerial comm = Open(pty);
            Task peer = Answering(pty.Peer.BaseStream, Answer);
            Assert.Equal(Answer, comm.SendAndWaitForResponse(Request, 21, 5000));
            await peer;
        }

        [Fact]
        public async Task AsyncJsonAndUnaskedData()
        {
            using PtyPair pty = new PtyPair();
            using CommSerial comm = Open(pty);

            Task peer = Answering(pty.Peer.BaseStream, Answer);
            Assert.Equal(Answer, await Sent(callback => comm.SendAsync(Request, 21, 5000, callback)));
            await peer;

            // The first part is not complete JSON, so the call must keep reading until the second
            // part closes the array and object.
            peer = Answering(pty.Peer.BaseStream, Encoding.UTF8.GetBytes("{\"t\":[1,"), Encoding.UTF8.GetBytes("2]}"));
            Assert.Equal("{\"t\":[1,2]}", comm.SendAndWaitForJsonResponse(Request, 5000));
            await peer;

            long before = comm.getCurTimeStap();
            // Bytes sent with no request pending go to the receive buffer, stamped between the two
            // time readings.
            pty.Write(0x55, 0xAA);
            AutoReceiveData[] got = WaitForUnasked(comm.GetReceiveBuffer);
            // SelectMany joins entries because the two bytes may arrive in more than one read.
            Assert.Equal(new byte[] { 0x55, 0xAA }, got.SelectMany(d => d.receiveData));
            Assert.InRange(got[0].timestap, before, comm.getCurTimeStap());
        }

        /// <summary>The device answers while a long request is still being written.</summary>
        [Fact]
        public async Task AnswerDuringTheWriteIsKept()
        {
            using PtyPair pty = new PtyPair();
            using CommSerial comm = Open(pty);
            // 262144 zero bytes, so the answer lands while the request is still being written.
            byte[] longRequest = new byte[1 << 18];
            Func<byte[], Task> answeringEarly = answer => Task.Run(() =>
            {
                ReadExactly(pty.Peer.BaseStream, 8);
                pty.Write(answer);
                Thread.Sleep(100);
                // Drains the remaining 262136 bytes so the whole request is consumed.
                ReadExactly(pty.Peer.BaseStream, longRequest.Length - 8);
            });

            Task peer = answeringEarly(Answer);
            Assert.Equal(Answer, comm.SendAndWaitForResponse(longRequest, 21, 5000));
            await peer;

            peer = answeringEarly(Encoding.UTF8.GetBytes("{\"t\":1}"));
            Assert.Equal("{\"t\":1}", comm.SendAndWaitForJsonResponse(longRequest, 5000));
            await peer;
        }

        [Fact]
        public void TimeoutAndPortErrors()
        {
            using PtyPair pty = new PtyPair();
            using CommSerial comm = Open(pty);
            // No peer answers, so a 300 ms wait throws TimeoutException.
            Assert.Throws<TimeoutException>(() => comm.SendAndWaitForResponse(Request, 21, 300));
            // Opening an already open port throws InvalidOperationException; an empty name throws
            // ArgumentNullException.
            Assert.Throws<InvalidOperationException>(() => comm.InitPort(pty.DevicePath, 4800, 8, Parity.None, StopBits.One));
            Assert.Throws<ArgumentNullException>(() => new CommSerial().InitPort("", 4800, 8, Parity.None, StopBits.One));
            comm.ClosePort();
            Assert.Throws<InvalidOperationException>(() => comm.SendAndWaitForResponse(Request, 21, 300));
        }
    }
}
