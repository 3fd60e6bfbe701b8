/*
 * Loopback tests for the TCP client, TCP server and UDP transports. Each test pairs a transport
 * with a plain socket that plays the device, then checks request and response exchanges, timeouts
 * and argument errors. They also check that unsolicited data lands in the receive buffer and that
 * concurrent async sends each get their own answer. Helpers from CommSerialTests supply the
 * request frame and the peer tasks. Every peer task is awaited, so a failure on the device side
 * fails the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WeatherSensor_Pro.Tool.CommCommon;
using Xunit;

namespace WeatherSensor_Pro.Tests
{
    public class CommNetworkTests
    {
        static readonly byte[] Request = CommSerialTests.Request;
        /// <summary>
        /// A seven-byte reply, so Answer.Length is the response length the transports are told to
        /// wait for.
        /// </summary>
        static readonly byte[] Answer = { 0x01, 0x03, 0x02, 0x00, 0x2A, 0x39, 0x9B };

        static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back and released for the
            // server under test.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>A CommTcpClient connected on loopback to a plain socket, which plays the server.</summary>
        static CommTcpClient ConnectedTcpClient(out TcpClient server)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            CommTcpClient comm = new CommTcpClient();
            // The client must start connecting before AcceptTcpClient, which blocks until a
            // connection arrives. Only the listener is stopped; the accepted connection stays
            // open.
            comm.InitPort("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            server = listener.AcceptTcpClient();
            listener.Stop();
            return comm;
        }

        [Fact]
        public async Task TcpClientExchanges()
        {
            using CommTcpClient comm = ConnectedTcpClient(out TcpClient accepted);
            using TcpClient server = accepted;
            NetworkStream stream = server.GetStream();

            // The peer runs concurrently with the blocking send below.
            Task peer = CommSerialTests.Answering(stream, Answer);
            Assert.Equal(Answer, comm.SendAndWaitForResponse(Request, Answer.Length, 5000));
            await peer;

            // The JSON arrives in two writes, and the assertion expects the joined text, so the
            // JSON wait must collect chunks until the text is whole.
            peer = CommSerialTests.Answering(stream, Encoding.UTF8.GetBytes("[{\"t\":"), Encoding.UTF8.GetBytes("1}]"));
            Assert.Equal("[{\"t\":1}]", comm.SendAndWaitForJsonResponse(Request, 5000));
            await peer;

            // With no reply, a 300 ms wait ends in TimeoutException. The next line consumes the
            // request that was still sent, so the stream holds no leftovers.
            Assert.Throws<TimeoutException>(() => comm.SendAndWaitForResponse(Request, Answer.Length, 300));
            CommSerialTests.ReadExactly(stream, Request.Length);

            // Data sent without a request must show up in the receive buffer.
            stream.Write(Answer);
            Assert.Equal(Answer, CommSerialTests.WaitForUnasked(comm.GetReceiveBuffer).SelectMany(d => d.receiveData));

            // 65536 is outside the TCP port range of 0 to 65535.
            Assert.Throws<ArgumentException>(() => new CommTcpClient().InitPort("127.0.0.1", 65536));
        }

        [Fact]
        public async Task TcpServerExchangesWithItsClient()
        {
            int port = FreePort();
            using CommTcpServer comm = new CommTcpServer();
            comm.InitPort(port);
            using TcpClient client = new TcpClient(AddressFamily.InterNetwork);
            client.Connect(IPAddress.Loopback, port);
            // Waits up to 500 × 10 ms = 5 s for the server to register the connection.
            for (int i = 0; i < 500 && comm.ClientCount == 0; i++)
                Thread.Sleep(10);
            Assert.Equal(1, comm.ClientCount);
            string clientId = client.Client.LocalEndPoint.ToString();
            Assert.Equal(new[] { clientId }, comm.OnlineClients);
            NetworkStream stream = client.GetStream();

            Task peer = CommSerialTests.Answering(stream, Answer);
            Assert.Equal(Answer, comm.SendAndWaitForResponse(clientId, Request, Answer.Length, 5000));
            await peer;

            // An id with no connected client raises KeyNotFoundException instead of a timeout.
            Assert.Throws<KeyNotFoundException>(() => comm.SendAndWaitForResponse("127.0.0.1:1", Request, Answer.Length, 300));

            stream.Write(Answer);
            Assert.Equal(Answer, CommSerialTests.WaitForUnasked(comm.GetReceiveBuffer).SelectMany(d => d.receiveData));

            // A client that closes its end is dropped.
            client.Close();
            // Gives the server up to 5 s to notice the closed connection.
            for (int i = 0; i < 500 && comm.ClientCount > 0; i++)
                Thread.Sleep(10);
            Assert.Equal(0, comm.ClientCount);
        }

        /// <summary>Each request read from the stream is answered 100 ms later with its bytes reversed.</summary>
        static Task AnsweringLate(Stream stream, int requests) => Task.Run(() =>
        {
            for (int i = 0; i < requests; i++)
            {
                byte[] request = CommSerialTests.ReadExactly(stream, Request.Length);
                Thread.Sleep(100);
                // Reversing makes each answer differ from its request and tie back to it; the
                // delay keeps both sends pending at the same time.
                stream.Write(request.Reverse().ToArray());
            }
        });

        [Fact]
        public async Task AsyncSendsAtOnceEachGetTheirOwnAnswer()
        {
            // Enough pool threads that both sends start at once
            ThreadPool.SetMinThreads(8, 8);
            byte[] other = (byte[])Request.Clone();
            // Only the first byte differs, so the two reversed answers are distinct.
            other[0] = 2;

            using CommTcpClient tcpClient = ConnectedTcpClient(out TcpClient accepted);
            using TcpClient server = accepted;
            Task peer = AnsweringLate(server.GetStream(), 2);
            Task<byte[]> first = CommSerialTests.Sent(callback => tcpClient.SendAsync(Request, Request.Length, 2000, callback));
            Task<byte[]> second = CommSerialTests.Sent(callback => tcpClient.SendAsync(other, other.Length, 2000, callback));
            // Each callback must receive the reverse of its own request, which shows the two
            // concurrent answers were not swapped.
            Assert.Equal(Request.Reverse(), await first);
            Assert.Equal(other.Reverse(), await second);
            await peer;

            int port = FreePort();
            using CommTcpServer tcpServer = new CommTcpServer();
            tcpServer.InitPort(port);
            using TcpClient one = new TcpClient(AddressFamily.InterNetwork), two = new TcpClient(AddressFamily.InterNetwork);
            one.Connect(IPAddress.Loopback, port);
            two.Connect(IPAddress.Loopback, port);
            for (int i = 0; i < 500 && tcpServer.ClientCount < 2; i++)
                Thread.Sleep(10);
            // Each of the two clients answers one request, so the server must route each reply to
            // the send for that client.
            peer = Task.WhenAll(AnsweringLate(one.GetStream(), 1), AnsweringLate(two.GetStream(), 1));
            first = CommSerialTests.Sent(callback => tcpServer.SendAsync(one.Client.LocalEndPoint.ToString(), Request, Request.Length, 2000, callback));
            second = CommSerialTests.Sent(callback => tcpServer.SendAsync(two.Client.LocalEndPoint.ToString(), other, other.Length, 2000, callback));
            Assert.Equal(Request.Reverse(), await first);
            Assert.Equal(other.Reverse(), await second);
            await peer;
        }

        [Fact]
        public async Task UdpExchangesWithItsTarget()
        {
            using UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            // A missing request fails after 10 s instead of hanging the test.
            peer.Client.ReceiveTimeout = 10000;
            using CommUdp comm = new CommUdp();
            // Port 0 binds the transport to a free local port.
            comm.InitPort(0);
            comm.SetRemoteTarget("127.0.0.1", ((IPEndPoint)peer.Client.LocalEndPoint).Port);

            Task answering = Task.Run(() =>
            {
                IPEndPoint from = null;
                // The peer checks the exact request bytes and replies to the endpoint they came
                // from.
                Assert.Equal(Request, peer.Receive(ref from));
                peer.Send(Answer, Answer.Length, from);
            });
            Assert.Equal(Answer, comm.SendAndWaitForResponse(Request, Answer.Length, 5000));
            await answering;

            using CommUdp noTarget = new CommUdp();
            noTarget.InitPort(0);
            // Without SetRemoteTarget there is no destination, so the send fails with
            // InvalidOperationException before any wait.
            Assert.Throws<InvalidOperationException>(() => noTarget.SendAndWaitForResponse(Request, Answer.Length, 300));
        }
    }
}
