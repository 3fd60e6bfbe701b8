/*
 * Checks the pure helpers with fixed inputs: every link's IsCompleteJson against the same six
 * strings, FormatConvert's byte-order, BCD and hex conversions, high-byte-first register
 * serialization, the byte ring buffer's order and overflow, and Calculator. Nothing here touches a
 * port, so each case can be traced by hand from the bytes given.
 */
using System;
using WeatherSensor_Pro.Entity.Queue;
using WeatherSensor_Pro.Entity.Struct;
using WeatherSensor_Pro.Test;
using WeatherSensor_Pro.Tool;
using WeatherSensor_Pro.Tool.CommCommon;
using Xunit;

namespace WeatherSensor_Pro.Tests
{
    public class DataTests
    {
        [Fact]
        public void IsCompleteJsonInEveryLink()
        {
            // The four link classes each have their own IsCompleteJson, so one table holds them to
            // the same cases.
            Func<string, bool>[] checks = { CommSerial.IsCompleteJson, CommTcpClient.IsCompleteJson, CommTcpServer.IsCompleteJson, CommUdp.IsCompleteJson };
            foreach (Func<string, bool> isComplete in checks)
            {
                Assert.True(isComplete("{\"a\": [1, 2.5, -3], \"b\": null}"));
                Assert.True(isComplete("[true, false]"));
                Assert.False(isComplete("{\"a\": [1, 2"));
                // Brackets closing in the wrong order are rejected even though the counts of
                // opening and closing ones match.
                Assert.False(isComplete("{\"a\": [1}]"));
                // An escaped quote and a brace inside a string must not end the string or count as
                // structure.
                Assert.True(isComplete("{\"a\": \"\\\"{\"}"));
                // A bare word that is not a JSON literal makes the text incomplete, while null,
                // true and false pass.
                Assert.False(isComplete("{\"a\": x}"));
            }
        }

        [Fact]
        public void FormatConvertRules()
        {
            Assert.Equal(0x1234, FormatConvert.BytesToUInt16(new byte[] { 0x12, 0x34 }, 0, true));
            Assert.Equal(0x3412, FormatConvert.BytesToUInt16(new byte[] { 0x12, 0x34 }, 0, false));
            // Offset 1 reads 0xFF 0xFE high byte first: 0xFFFE, which as a signed 16-bit value is
            // -2; the little-endian case below reads 0xFEFF, which is -257.
            Assert.Equal(-2, FormatConvert.BytesToInt16(new byte[] { 0x00, 0xFF, 0xFE }, 1, true));
            Assert.Equal(-257, FormatConvert.BytesToInt16(new byte[] { 0xFF, 0xFE }, 0, false));

            byte[] abcd = { 0x12, 0x34, 0x56, 0x78 };
            Assert.Equal(0x12345678u, FormatConvert.BytesToUInt32(abcd, 0, "ABCD"));
            Assert.Equal(0x34127856u, FormatConvert.BytesToUInt32(abcd, 0, "BADC"));
            Assert.Equal(0x56781234u, FormatConvert.BytesToUInt32(abcd, 0, "CDAB"));
            Assert.Equal(0x78563412u, FormatConvert.BytesToUInt32(abcd, 0, "DCBA"));
            // An order string other than the four known ones yields 0, not an exception.
            Assert.Equal(0u, FormatConvert.BytesToUInt32(abcd, 0, "AB"));
            byte[] negative = { 0xFE, 0xFF, 0xFF, 0xFF };
            // Traced: ABCD gives 0xFEFFFFFF = -16777217, BADC 0xFFFEFFFF = -65537, CDAB 0xFFFFFEFF
            // = -257, DCBA 0xFFFFFFFE = -2.
            Assert.Equal(-16777217, FormatConvert.BytesToInt32(negative, 0, "ABCD"));
            Assert.Equal(-65537, FormatConvert.BytesToInt32(negative, 0, "BADC"));
            Assert.Equal(-257, FormatConvert.BytesToInt32(negative, 0, "CDAB"));
            Assert.Equal(-2, FormatConvert.BytesToInt32(negative, 0, "DCBA"));
            Assert.Equal(0, FormatConvert.BytesToInt32(negative, 0, "xyz"));

            // BCD digits with 0x33 added to each byte, lowest byte first
            Assert.Equal(5634.12M, FormatConvert.BCDToFloat(new byte[] { 0x45, 0x67, 0x89, 0x33 }, 0, 1));
            // Each byte minus 0x33 gives 12, 34, 56; read from the highest byte down, this is
            // 56.3412.
            Assert.Equal(56.3412M, FormatConvert.BCDToFloat_P(new byte[] { 0x45, 0x67, 0x89 }, 0, 1));
            Assert.Equal(12.3412M, FormatConvert.BCDToFloat_P(new byte[] { 0x45, 0x67, 0x45 }, 0, 1));
            // the top bit of the highest data byte is the sign
            Assert.Equal(-12.3412M, FormatConvert.BCDToFloat_P(new byte[] { 0x45, 0x67, 0xC5 }, 0, 1));

            Assert.Equal(new byte[] { 0x01, 0x0A, 0xFF }, FormatConvert.StrToHexByte("01 0A ff"));
            byte[] bytes = { 0x01, 0xAB };
            Assert.Equal("01AB", FormatConvert.ByteToHexStr(bytes, 2));
            // The trimmed form puts a space after every byte, including the last.
            Assert.Equal("01 AB ", FormatConvert.ByteToHexStrTrim(bytes, 2));
            // This form reverses the byte order before formatting.
            Assert.Equal("AB01", FormatConvert.byteToHexStrRe(bytes, 2));
            Assert.Equal("48,69", FormatConvert.ToHex("Hi", "utf-8", true));
            // UnHex reverses the unseparated ToHex form; the tab case shows that control
            // characters survive the round trip.
            Assert.Equal("Hi", FormatConvert.UnHex(FormatConvert.ToHex("Hi", "utf-8", false), "utf-8"));
            Assert.Equal("\t1", FormatConvert.UnHex(FormatConvert.ToHex("\t1", "utf-8", false), "utf-8"));
        }

        [Fact]
        public void RegistersSerializeHighByteFirst()
        {
            ComConfig config = new ComConfig { ModbusAddr = 0x0102, Baudrate = 0x0304, ParityBit = 0x0506, DataBit = 0x0708, StopBit = 0x090A };
            // Each 16-bit field is written high byte first, in declaration order, so 0x0102
            // becomes 1, 2.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, config.Serialize());
            ModbusVirtualParameter virtualParameter = new ModbusVirtualParameter { ModbusVirtualDisable = 0x0102, ModbusVirtualAddrBase = 0x0304 };
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, virtualParameter.Serialize());
        }

        [Fact]
        public void RingBufferKeepsOrderAndDropsOldest()
        {
            RingBufferRev ring = new RingBufferRev(4);
            ring.Enqueue(1);
            ring.Enqueue(2);
            ring.Enqueue(3);
            Assert.Equal(1, ring.Dequeue());
            ring.Enqueue(4);
            ring.Enqueue(5);
            // With size 4, the ring holds at most three bytes: adding 5 to 2, 3, 4 dropped 2, the
            // oldest.
            Assert.Equal(new byte[] { 3, 4, 5 }, ring.GetAllData());
            Assert.Equal(3, ring.GetDataByIndex(0));
            Assert.Equal(5, ring.GetDataByIndex(2));
            Assert.Equal(3, ring.Peek());
            Assert.Equal(3, ring.Dequeue());
            Assert.Equal(4, ring.Dequeue());
            Assert.Equal(5, ring.Dequeue());
            // An empty ring returns null from GetAllData, but Dequeue and Peek throw.
            Assert.Null(ring.GetAllData());
            Assert.Throws<InvalidOperationException>(() => ring.Dequeue());
            Assert.Throws<InvalidOperationException>(() => ring.Peek());
        }

        [Fact]
        public void CalculatorAddsAndSubtracts()
        {
            Calculator calculator = new Calculator();
            Assert.Equal(5, calculator.Add(2, 3));
            Assert.Equal(-1, calculator.Subtract(2, 3));
        }
    }
}
