/*
 * Holds two ushort settings and packs them into 4 bytes, each value written high byte first.
 */
using System;
using System.Linq;

namespace WeatherSensor_Pro.Entity.Struct
{
    [Serializable]
    public class ModbusVirtualParameter
    {
        public ushort ModbusVirtualDisable { get; set; }
        public ushort ModbusVirtualAddrBase { get; set; }


        public byte[] Serialize()
        {
            using (var pMemory = new System.IO.MemoryStream())
            {
                using (var pBinaryWrite = new System.IO.BinaryWriter(pMemory))
                {
                    // For example, ModbusVirtualDisable 1 and ModbusVirtualAddrBase 0x0100
                    // serialize to 00 01 01 00.
                    pBinaryWrite.Write((byte)(ModbusVirtualDisable >> 8));
                    pBinaryWrite.Write((byte)(ModbusVirtualDisable));
                    pBinaryWrite.Write((byte)(ModbusVirtualAddrBase >> 8));
                    pBinaryWrite.Write((byte)(ModbusVirtualAddrBase));
                }
                // The writer's disposal closes the stream before this call, and a MemoryStream
                // still allows ToArray after being closed.
                return pMemory.ToArray();
            }
        }

    }
}
