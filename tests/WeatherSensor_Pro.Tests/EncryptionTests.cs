/*
 * Drives Encryption's device activation over a pseudo-terminal. A device task on the peer end
 * checks the ID query and sends an ID answer built with CRC16. It then rebuilds the expected MD5
 * from the device ID, the key read by reflection and the frame's random bytes, and replies.
 * Activate disposes its own SerialPort, so one pair can run a second activation.
 */
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using WeatherSensor_Pro.Tool;
using Xunit;

namespace WeatherSensor_Pro.Tests
{
    public class EncryptionTests
    {
        static readonly byte[] IdQuery = { 0x79, 0x3A, 0x00, 0x00, 0x00, 0x00, 0x45, 0x2E };
        static readonly byte[] DevId = Enumerable.Range(0xA0, 12).Select(i => (byte)i).ToArray();

        /// <summary>The 22-byte ID answer of a device with product code 0x0301.</summary>
        static byte[] IdAnswer()
        {
            // Layout: a 6-byte header, the 12-byte ID at 6 to 17, the CRC of bytes 0 to 17 with
            // the low byte first, then two trailer bytes.
            byte[] frame = new byte[22];
            new byte[] { 0x79, 0x3A, 0x02, 0x00, 0x03, 0x01 }.CopyTo(frame, 0);
            DevId.CopyTo(frame, 6);
            byte[] crc = Encryption.CRC16(frame.Take(18).ToArray());
            frame[18] = crc[1];
            frame[19] = crc[0];
            frame[20] = 0x45;
            frame[21] = 0x2E;
            return frame;
        }

        static string Activate(PtyPair pty)
        {
            using SerialPort serial = new SerialPort(pty.DevicePath, 4800);
            serial.Open();
            return Encryption.encryption_device_method(serial);
        }

        [Fact]
        public async Task ActivatesDevice()
        {
            // CRC-16 {hi, lo} of TestFrm's frame 01 03 20 00 00 08, sent as 4F CC
            Assert.Equal(new byte[] { 0xCC, 0x4F }, Encryption.CRC16(new byte[] { 0x01, 0x03, 0x20, 0x00, 0x00, 0x08 }));

            Encryption.init_KEY_ARR();
            // KEY_ARR is private, so reflection reads the entry at 0x301 after init_KEY_ARR fills
            // it.
            string key = ((string[])typeof(Encryption).GetField("KEY_ARR", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[0x301];

            using PtyPair pty = new PtyPair();
            Task device = Task.Run(() =>
            {
                Assert.Equal(IdQuery, pty.Read(8));
                pty.Write(IdAnswer());

                byte[] frame = pty.Read(30);
                Assert.Equal(new byte[] { 0x79, 0x3A, 0x02, 0x01, 0x03, 0x01 }, frame.Take(6));
                byte[] crc = Encryption.CRC16(frame.Take(26).ToArray());
                Assert.Equal(new byte[] { crc[1], crc[0], 0x45, 0x2E }, frame.Skip(26));
                // payload: random bytes at 0, 5, 10 and 15, the MD5 around them
                byte[] payload = frame.Skip(6).Take(20).ToArray();
                byte[] random = { payload[0], payload[5], payload[10], payload[15] };
                // The 16 bytes at positions not divisible by 5 must equal the MD5 of the device
                // ID, the first 16 key bytes and the four random bytes.
                byte[] md5 = payload.Where((b, i) => i % 5 != 0).ToArray();
                byte[] hashed = DevId.Concat(Encoding.UTF8.GetBytes(key).Take(16)).Concat(random).ToArray();
                Assert.Equal(MD5.HashData(hashed), md5);

                pty.Write(0x79, 0x3A, 0x02, 0x01, 0x00, 0x00, 0x01, 0x00, 0x45, 0x2E);
            });
            Assert.Equal("success", Activate(pty));
            await device;
        }

        [Fact]
        public async Task IdAnswerErrors()
        {
            using PtyPair pty = new PtyPair();
            Task device = Task.Run(() =>
            {
                pty.Read(8);
                byte[] answer = IdAnswer();
                // Flipping a CRC byte makes the answer fail the check, so the method returns its
                // CRC error string.
                answer[18] ^= 0xFF;
                pty.Write(answer);
            });
            Assert.Equal("获取设备ID CRC错误.", Activate(pty));
            await device;

            // No device task runs now, so the query goes unanswered and the timeout string comes
            // back.
            Assert.Equal("获取设备ID超时.", Activate(pty));
        }
    }
}
