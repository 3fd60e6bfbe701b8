/*
 * Holds five ushort serial settings and packs them, in declaration order, into a 10-byte array.
 */
using System;
using System.Linq;

namespace WeatherSensor_Pro.Entity.Struct
{
    [Serializable]
    public class ComConfig
    {
        public ushort ModbusAddr { get; set; }
        public ushort Baudrate { get; set; }
        public ushort ParityBit { get; set; }
        public ushort DataBit { get; set; }
        public ushort StopBit { get; set; }

        public byte[] Serialize()
        {
            using (var pMemory = new System.IO.MemoryStream())
            {
                using (var pBinaryWrite = new System.IO.BinaryWriter(pMemory))
                {
                    // Each value is written high byte first (big-endian), so ModbusAddr 1 becomes
                    // 0x00 0x01 and a value of 0x2580 becomes 0x25 0x80.
                    pBinaryWrite.Write((byte)(ModbusAddr >> 8));
                    pBinaryWrite.Write((byte)(ModbusAddr));
                    pBinaryWrite.Write((byte)(Baudrate >> 8));
                    pBinaryWrite.Write((byte)(Baudrate));
                    pBinaryWrite.Write((byte)(ParityBit >> 8));
                    pBinaryWrite.Write((byte)(ParityBit));
                    pBinaryWrite.Write((byte)(DataBit >> 8));
                    pBinaryWrite.Write((byte)(DataBit));
                    pBinaryWrite.Write((byte)(StopBit >> 8));
                    pBinaryWrite.Write((byte)(StopBit));
                }
                // Disposing the writer closes the stream, but ToArray still works on a closed
                // MemoryStream and returns exactly the 10 bytes written.
                return pMemory.ToArray();
            }
        }




    }
}
