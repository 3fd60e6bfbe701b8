/*
 * Runs a three-step activation exchange with a device over a serial port and keeps the exchange's
 * state in static fields. encryption_device_method first loads the key table. It then calls
 * encryption_get_devid, which sends an 8-byte request and parses a 22-byte reply into a 12-byte
 * ID, a key index and a version byte. Next, encryption_create_active_code hashes the ID, the
 * indexed key and a random value with MD5. Last, encrytion_active_dev sends the hash and the
 * random value in a 30-byte frame and checks the 10-byte reply. The steps must run in this order,
 * because each later step reads VER, MD5_Encryption and Ramdom_Val left by an earlier one.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Diagnostics;
using System.Security.Cryptography;

namespace WeatherSensor_Pro.Tool
{
    public class Encryption
    {
        /// <summary>
        /// Capacity of usb_recv_frame, which every exchange fills again from index 0.
        /// </summary>
        static int USB_RECV_FRAME_MAX_LEN = 1024000;

        /// <summary>
        /// Running count of reply bytes for the current exchange. It is reset to 0 before each
        /// request and compared with the expected frame length.
        /// </summary>
        static volatile int rev_len = 0;          //串口接收到得数据长度

        /// <summary>
        /// Next write position in usb_recv_frame. It grows together with rev_len, so the two stay
        /// equal during an exchange.
        /// </summary>
        static volatile int usb_recv_index = 0;

        /// <summary>
        /// Shared receive buffer, so two exchanges running at once would write into the same bytes.
        /// </summary>
        static byte[] usb_recv_frame = new byte[USB_RECV_FRAME_MAX_LEN];

        /// <summary>
        /// Key table indexed by the two-byte product code from the device's reply. It stays empty
        /// until init_KEY_ARR runs, so before then every bound check against its length fails.
        /// </summary>
        static string[] KEY_ARR = new string[0];

        static int KEY_ID_INDEX = 0;

        /// <summary>
        /// Digest from the last encryption_create_active_code call, read later by
        /// encrytion_active_dev.
        /// </summary>
        static byte[] MD5_Encryption = new byte[16];

        /// <summary>
        /// Random value that was mixed into the last digest; it is also sent in the activation
        /// frame.
        /// </summary>
        static UInt32 Ramdom_Val = 0;

        /// <summary>
        /// Number of bytes found waiting in the port at the latest poll.
        /// </summary>
        static int usb_recv_len = 0;

        /// <summary>
        /// Version byte from offset 2 of the ID reply, echoed at offset 2 of the activation frame.
        /// </summary>
        static byte VER = 0; 



        /// <summary>
        /// Builds a 65535-entry table in which only index 0x301 is filled and every other index is
        /// null. A null key makes GetBytes throw in encryption_create_active_code, which then
        /// returns its failure message.
        /// </summary>
        public static void init_KEY_ARR()
        {
            //init keys
            KEY_ARR = new string[0xFFFF];

            KEY_ARR[0x301] = "PLACEHOLDER_KEY0";

        }

        static string getTime()
        {
            string  time = DateTime.Now.AddHours(0).ToString("yyyy/MM/dd HH:mm:ss.fff");
            return time;
        }

        /// <summary>
        /// Hex dump with a space after every byte, used for the Tx/Rx console logs; lenth must not
        /// exceed bytes.Length.
        /// </summary>
        static string ByteToHexStrTrim(byte[] bytes, int lenth)
        {
            StringBuilder sb = new StringBuilder();
            if (bytes != null)
            {
                for (int i = 0; i < lenth; i++)
                {
                    sb.Append(bytes[i].ToString("X2") + " ");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses a hex string with spaces ignored, so "0A 1B" gives {0x0A, 0x1B}.
        /// </summary>
        static byte[] StrToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }

        /// <summary>
        /// Busy-waits until the stopwatch reaches time milliseconds and returns the elapsed
        /// milliseconds. The thread spins the whole time instead of sleeping.
        /// </summary>
        internal static double delayUs(double time)
        {
            Stopwatch st = new Stopwatch();
            st.Start();

            while (st.Elapsed.TotalMilliseconds < time)
            {

            }
            st.Stop();
            return st.Elapsed.TotalMilliseconds;
        }

        /// <summary>
        /// Hex text with no separators, so {0xAB, 0x01} gives "AB01"; the device ID travels between
        /// steps in this form.
        /// </summary>
        static string ByteToHexStr(byte[] bytes, int lenth)
        {
            StringBuilder sb = new StringBuilder();
            if (bytes != null)
            {
                for (int i = 0; i < lenth; i++)
                {
                    sb.Append(bytes[i].ToString("X2"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// CRC-16 with start value 0xFFFF and reflected polynomial 0xA001, the Modbus CRC, returned
        /// high byte first. An empty array returns {0, 0}. The frames themselves carry the low byte
        /// first.
        /// </summary>
        public static byte[] CRC16(byte[] data)
        {
            int len = data.Length;

            if (len > 0)
            {
                //CRC全为1
                ushort crc = 0xffff;

                for (int i = 0; i < len; i++)
                {
                    crc = (ushort)(crc ^ (data[i]));
                    for (int j = 0; j < 8; j++)
                    {
                        // Shifts out one bit per pass, and folds in the polynomial whenever the
                        // dropped bit was 1.
                        crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                    }
                }
                byte hi = (byte)((crc & 0xFF00) >> 8);
                byte lo = (byte)((crc & 0x00FF));
                return new byte[] { hi, lo };
            }
            return new byte[2];
        }

        /// <summary>
        /// Same CRC, but it leaves out the last four bytes, where the CRC and the frame tail go.
        /// For the 30-byte activation frame len is 26, so offsets 0 to 25 are covered. Arrays of
        /// four bytes or fewer return {0, 0}.
        /// </summary>
        static byte[] CRC16_Method_4(byte[] data)
        {
            int len = data.Length - 4;

            if (len > 0)
            {
                //CRC全为1
                ushort crc = 0xffff;

                for (int i = 0; i < len; i++)
                {
                    crc = (ushort)(crc ^ (data[i]));
                    for (int j = 0; j < 8; j++)
                    {
                        crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                    }
                }
                byte hi = (byte)((crc & 0xFF00) >> 8);
                byte lo = (byte)((crc & 0x00FF));
                return new byte[] { hi, lo };
            }
            return new byte[2];
        }

        /// <summary>
        /// 整合方法，获取ID 产品型号  生成激活码  激活设备
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        public static string encryption_device_method(SerialPort serial)
        {
            // Each step reports through its returned string. A result containing "success" lets
            // the next step run; anything else is passed back unchanged as the error message.
            try
            {
                // The key table is rebuilt on every call, so the bound checks in the steps below
                // always see the filled table.
                init_KEY_ARR();

                if (serial == null)
                {
                    Console.WriteLine("返回串口不能为空");
                    return "串口不能为空.";
                }
                if (usb_recv_frame == null)
                {
                    Console.WriteLine("返回串口不能为空");
                    return "接收参数不能为空.";
                }

                string result = encryption_get_devid(serial);
                if (result.IndexOf("success") == -1)
                {
                    return result;
                }
                else
                {
                    // A result such as "success_<24 hex digits>_769" splits into the marker, the
                    // device ID and the decimal key index. The hex ID holds no underscore, so the
                    // three parts keep their positions.
                    string[] split = result.Split('_');

                    string CPU_ID = split[1];
                    KEY_ID_INDEX = int.Parse(split[2]);

                    if (!(KEY_ID_INDEX < KEY_ARR.Length))
                    {
                        return "获取设备ID 产品代码错误.";
                    }

                    string code = encryption_create_active_code(CPU_ID, KEY_ID_INDEX);
                    if (code.IndexOf("success") == -1)
                    {
                        return code;
                    }

                    // Relies on MD5_Encryption and Ramdom_Val set by the previous step and on VER
                    // set during the ID read.
                    string active = encrytion_active_dev(serial, KEY_ID_INDEX);
                    if (active.IndexOf("success") == -1)
                    {
                        return active;
                    }

                    return "success";
                }

            }
            catch (Exception err)
            {
                // Any exception, such as Write on a closed port or a write timeout, ends here as a
                // generic failure message.
                return "激活失败，异常中断.";
            }
        }

        public static string encryption_get_devid(SerialPort serial)
        {
            try
            {
                if (serial == null)
                {
                    Console.WriteLine("返回串口不能为空");
                    return "串口不能为空.";
                }
                if (usb_recv_frame == null)
                {
                    Console.WriteLine("返回串口不能为空");
                    return "接收参数不能为空.";
                }

                // Request frame of 8 bytes: header 79 3A, four zero bytes and tail 45 2E, with no
                // CRC.
                byte[] bytes = new byte[8];

                int count = 0;


                bytes[count++] = 0x79;
                bytes[count++] = 0x3A;


                bytes[count++] = 0x00;
                bytes[count++] = 0x00;
                bytes[count++] = 0x00;
                bytes[count++] = 0x00;

                bytes[count++] = 0x45;
                bytes[count++] = 0x2E;


                delayUs(200);

                // Counters go back to 0 before the write, so the reply is stored from offset 0 of
                // the shared buffer.
                rev_len = 0;
                usb_recv_index = 0;

                delayUs(52);

                serial.Write(bytes, 0, bytes.Length);

                string str = ByteToHexStrTrim(bytes, bytes.Length);

                Console.WriteLine(getTime() + "-Tx:" + str);

                //获取设备ID 数据帧长度 是22 个字节
                int recv_len = 22;

                int delay_cout = 0;

                // Polls up to 200 times with about 1 ms of spinning between polls, appending
                // whatever has arrived. It stops as soon as exactly 22 bytes are counted. If the
                // count jumps past 22, the loop runs on until the poll limit and then fails the
                // length check.
                while (true)
                {
                    usb_recv_len = serial.BytesToRead;
                    byte[] temp = new byte[usb_recv_len];
                    serial.Read(temp, 0, usb_recv_len);
                    for (int i = 0; i < usb_recv_len; i++)
                    {
                        usb_recv_frame[usb_recv_index++] = temp[i];
                    }
                    rev_len += usb_recv_len;

                    if (rev_len == recv_len)
                    {
                        break;
                    }
                    delay_cout++;
                    if (!(delay_cout < 200))
                        break;
                    delayUs(1);
                }

                if (rev_len > 0)
                {
                    // Whatever arrived is logged, even when the checks below then reject it.
                    Console.WriteLine(getTime() + "-RX:" + ByteToHexStrTrim(usb_recv_frame, rev_len));
                }

                //超时
                if (rev_len == 0)
                {
                    Console.WriteLine(getTime() + "超时");
                    return "获取设备ID超时.";

                }
                else if (rev_len != recv_len)
                {
                    Console.WriteLine(getTime() + "超时");
                    return "获取设备ID 长度不对.";
                }


                // Reply layout: header at 0–1, VER at 2, product code at 4–5, device ID at 6–17,
                // CRC low and high at 18–19, tail at 20–21.
                if (usb_recv_frame[0] != 0x79 || (usb_recv_frame[1] != 0x3A))
                {
                    Console.WriteLine(getTime() + "帧头错误");
                    return "获取设备ID 帧头错误.";
                }


                if (usb_recv_frame[rev_len - 2] != 0x45 || usb_recv_frame[rev_len - 1] != 0x2E)
                {
                    return "获取设备ID 帧尾错误.";
                }

                // The CRC covers offsets 0 to 17, which is everything except the CRC pair and the
                // tail.
                byte[] CRCBytes = new byte[recv_len - 4];

                for (int i = 0; i < CRCBytes.Length; i++)
                {
                    CRCBytes[i] = usb_recv_frame[i];
                }


                // The reply stores the CRC low byte at offset 18 and the high byte at offset 19.
                // So CRC[0], the high byte, is matched with recv_len - 3, and CRC[1] with recv_len
                // - 4.
                byte[] CRC = CRC16(CRCBytes);

                //crc 校验
                if (CRC[0] != usb_recv_frame[recv_len - 3] || CRC[1] != usb_recv_frame[recv_len - 4])
                {
                    return "获取设备ID CRC错误.";
                }


                KEY_ID_INDEX = 0;
                // Product code read high byte first: bytes 03 01 give 0x301, which is 769.
                KEY_ID_INDEX = (usb_recv_frame[4] << 8) + usb_recv_frame[5];

                // Once the table is loaded it has 65535 entries, so only code 0xFFFF is rejected
                // here.
                if (!(KEY_ID_INDEX < KEY_ARR.Length))
                {
                    return "获取设备ID 产品代码错误.";
                }

                VER = usb_recv_frame[2];

                // The 12 ID bytes are returned as 24 uppercase hex digits.
                byte[] DevID = new byte[12];

                for (int i = 0; i < DevID.Length; i++)
                {
                    DevID[i] = usb_recv_frame[i + 6];
                }

                string TempID = ByteToHexStr(DevID, DevID.Length);

                // Result format "success_<ID hex>_<decimal key index>", which
                // encryption_device_method splits on underscores.
                return "success_" + TempID + "_" + KEY_ID_INDEX;
            }
            catch (Exception err)
            {
                return "获取失败，异常中断.";
            }
        }

        //::PN_YYYY_ID12_MD5_RM4   把48位字符两两一组生成24字节数组
        public static string encryption_create_active_code(string cpu_id_str, int key_index)
        {
            try
            {
                byte[] bytes_cpuid = null;

                try
                {
                    // A parse failure here returns a device ID format message instead of the
                    // generic failure.
                    bytes_cpuid = StrToHexByte(cpu_id_str);

                }
                catch (Exception err)
                {
                    return "生成激活码 设备ID 格式不正确.";
                }

                byte[] bytes_cpuid12 = new byte[12];

                byte[] bytesKey = new byte[16];

                byte[] bytes = new byte[bytes_cpuid12.Length + bytesKey.Length + 4];

                int count = 0;

                // Fits the ID to exactly 12 bytes: shorter input is zero-filled and extra bytes
                // are dropped.
                for (int i = 0; i < bytes_cpuid12.Length; i++)
                {
                    if (i < bytes_cpuid.Length)
                    {
                        bytes_cpuid12[i] = bytes_cpuid[i];
                    }
                    bytes[count++] = bytes_cpuid12[i];
                }

                byte[] ranDomBytes = new byte[4];
                using (RandomNumberGenerator ranDom = RandomNumberGenerator.Create())
                {
                    ranDom.GetBytes(ranDomBytes);
                }

                // Taken modulo int.MaxValue, so the value lies between 0 and 2147483646 and its
                // top bit is always clear.
                UInt32 ranDomVal = BitConverter.ToUInt32(ranDomBytes, 0) % (UInt32)int.MaxValue;

                String key = KEY_ARR[key_index];

                // Only the first 16 UTF-8 bytes of the key are used. A key shorter than 16 bytes
                // throws on the copy below and ends in the outer catch.
                byte[] tmppp = Encoding.UTF8.GetBytes(key);

                bytesKey = new byte[16];

                for (int i = 0; i < bytesKey.Length; i++)
                {
                    bytesKey[i] = tmppp[i];
                }

                for (int i = 0; i < bytesKey.Length; i++)
                {
                    bytes[count++] = bytesKey[i];
                }

                // Appends the random value high byte first. This completes the 32-byte hash input:
                // 12 ID bytes, 16 key bytes and 4 random bytes.
                bytes[count++] = (byte)(ranDomVal >> 24);
                bytes[count++] = (byte)(ranDomVal >> 16);
                bytes[count++] = (byte)(ranDomVal >> 8);
                bytes[count++] = (byte)(ranDomVal);



                MD5CryptoServiceProvider m5 = new MD5CryptoServiceProvider();

                byte[] output = m5.ComputeHash(bytes);

                // Kept for encrytion_active_dev, which builds its frame from these static fields
                // rather than from the returned string.
                MD5_Encryption = output;
                Ramdom_Val = ranDomVal;

                Console.WriteLine(output.Length);

                string str = BitConverter.ToString(output);
                str = str.Replace("-", "");

                // The returned code is the 16-byte digest written as 32 uppercase hex digits.
                str = "";
                //把字节转换为字符串
                for (int i = 0; i < output.Length; i++)
                {
                    str += output[i].ToString("X2");
                }

                Console.WriteLine(str);

                return "success_" + str;
            }
            catch (Exception err)
            {
                return "创建失败，异常中断.";
            }
        }


        public static string encrytion_active_dev(SerialPort serial, int key_index)
        {
            try
            {
                // Frame layout, 30 bytes: 79 3A, VER, 0x01, key index high and low, 20 payload
                // bytes, CRC low and high, then the 45 2E tail.
                byte[] bytes = new byte[30];

                int count = 0;

                bytes[count++] = 0x79;
                bytes[count++] = 0x3A;


                bytes[count++] = VER;

                bytes[count++] = 0x01;


                bytes[count++] = (byte)(key_index >> 8);
                bytes[count++] = (byte)(key_index);

                // The random value goes high byte first at payload positions 0, 5, 10 and 15,
                // which are frame offsets 6, 11, 16 and 21. The 16 digest bytes fill the remaining
                // 16 positions in order.
                int md5_count = 0;

                for (int i = 0; i < 20; i++)
                {
                    if (i == 0)
                    {
                        bytes[count++] = (byte)(Ramdom_Val >> 24);
                    }
                    else if (i == 5)
                    {
                        bytes[count++] = (byte)(Ramdom_Val >> 16);
                    }
                    else if (i == 10)
                    {
                        bytes[count++] = (byte)(Ramdom_Val >> 8);
                    }
                    else if (i == 15)
                    {
                        bytes[count++] = (byte)(Ramdom_Val);
                    }
                    else
                    {
                        bytes[count++] = MD5_Encryption[md5_count];
                        md5_count++;
                    }
                }

                // Called while count is 26, so the CRC covers the header through the payload. The
                // four bytes it leaves out are the CRC and the tail, written next.
                byte[] CRC = CRC16_Method_4(bytes);

                // Low byte first, the same order checked in the ID reply.
                bytes[count++] = CRC[1];
                bytes[count++] = CRC[0];

                bytes[count++] = 0x45;
                bytes[count++] = 0x2E;

                delayUs(100);

                rev_len = 0;
                usb_recv_index = 0;

                delayUs(100);
                serial.Write(bytes, 0, bytes.Length);

                string str = ByteToHexStrTrim(bytes, bytes.Length);
                Console.WriteLine(getTime() + "-Tx:" + str);

                //激活设备 数据帧长度 是10 个字节
                int recv_len = 10;
                int delay_cout = 0;

                // Same polling as the ID read, but with a limit of 1500 polls for a 10-byte reply.
                while (true)
                {
                    usb_recv_len = serial.BytesToRead;
                    byte[] temp = new byte[usb_recv_len];
                    serial.Read(temp, 0, usb_recv_len);
                    for (int i = 0; i < usb_recv_len; i++)
                    {
                        usb_recv_frame[usb_recv_index++] = temp[i];
                    }
                    rev_len += usb_recv_len;

                    if (rev_len == recv_len)
                    {
                        break;
                    }
                    delay_cout++;
                    if (!(delay_cout < 1500))
                        break;
                    delayUs(1);
                }
                if (rev_len > 0)
                {
                    Console.WriteLine(getTime() + "-RX:" + ByteToHexStrTrim(usb_recv_frame, rev_len));
                }

                //超时
                if (rev_len == 0)
                {
                    return "激活设备 超时.";
                }
                if (rev_len != recv_len)
                {
                    return "激活失败 长度不一致";
                }

                if (usb_recv_frame[0] != 0x79 || (usb_recv_frame[1] != 0x3A))
                {
                    return "激活设备 接收数据帧头错误";
                }

                if (usb_recv_frame[rev_len - 2] != 0x45 || usb_recv_frame[rev_len - 1] != 0x2E)
                {
                    return "激活设备 接收数据帧尾错误";
                }

                // Offset 6 of the reply is the status byte, and only 0x01 leads to success.
                if (usb_recv_frame[6] != 0x01)
                {
                    return "激活失败，返回错误.";
                }

                return "success";
            }
            catch (Exception err)
            {
                return "激活失败，异常中断.";
            }
        }
    }
}
