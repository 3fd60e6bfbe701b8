/*
 * Static helpers that turn raw byte arrays into numbers and hex text, and back again. The integer
 * readers copy the requested bytes into a scratch array in a chosen order and let BitConverter
 * read it. The BCD readers remove a 0x33 offset from each byte and read its two hex digits as
 * decimal digits. The hex helpers convert between byte arrays or encoded text and hex strings. No
 * method checks bounds, so an index past the array end throws.
 */
using System;
using System.Text;

namespace WeatherSensor_Pro.Tool
{
    class FormatConvert
    {

        /// <summary>
        /// 字节数组转16位无符整数
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="BeginIndex"></param>
        /// <param name="isBigEndian">大小端</param>
        /// <returns></returns>
        public static UInt16 BytesToUInt16(byte[] bytes, int BeginIndex, bool isBigEndian)
        {
            // BitConverter reads in machine order, little-endian on usual PCs, so big-endian input
            // is swapped first. Bytes 12 34 give 0x1234 with isBigEndian set and 0x3412 without
            // it.
            byte[] H_L_Bytes = new byte[2];

            if (isBigEndian)
            {
                H_L_Bytes[0] = bytes[BeginIndex + 1];
                H_L_Bytes[1] = bytes[BeginIndex + 0];
            }
            else
            {
                H_L_Bytes[0] = bytes[BeginIndex + 0];
                H_L_Bytes[1] = bytes[BeginIndex + 1];
            }
            return BitConverter.ToUInt16(H_L_Bytes, 0);
        }


        /// <summary>
        /// 字节数组转16位有符整数
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="BeginIndex"></param>
        /// <param name="isBigEndian">大小端</param>
        /// <returns></returns>
        public static Int16 BytesToInt16(byte[] bytes, int BeginIndex, bool isBigEndian)
        {
            // Same ordering as BytesToUInt16, but read as signed, so FF FE big-endian gives -2.
            byte[] H_L_Bytes = new byte[2];

            if (isBigEndian)
            {
                H_L_Bytes[0] = bytes[BeginIndex + 1];
                H_L_Bytes[1] = bytes[BeginIndex + 0];
            }
            else
            {
                H_L_Bytes[0] = bytes[BeginIndex + 0];
                H_L_Bytes[1] = bytes[BeginIndex + 1];
            }
            return BitConverter.ToInt16(H_L_Bytes, 0);
        }

        /// <summary>
        /// 字节数组转成32位无符整数
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="BeginIndex"></param>
        /// <param name="DataFormat">数据高低字节调整格式ABCD BADC DCBA CDAB</param>
        /// <returns></returns>
        public static UInt32 BytesToUInt32(byte[] bytes, int BeginIndex, string DataFormat)
        {
            // The format names the order of the four input bytes, from most to least significant.
            // For input 12 34 56 78 on a little-endian machine, ABCD gives 0x12345678, BADC gives
            // 0x34127856, CDAB gives 0x56781234 and DCBA gives 0x78563412. An unknown format
            // leaves the scratch array all zero, so the result is 0.
            byte[] H_L_Bytes = new byte[4];

            switch (DataFormat)
            {
                case "ABCD":
                    H_L_Bytes[0] = bytes[BeginIndex + 3];
                    H_L_Bytes[1] = bytes[BeginIndex + 2];
                    H_L_Bytes[2] = bytes[BeginIndex + 1];
                    H_L_Bytes[3] = bytes[BeginIndex + 0];
                    break;
                case "BADC":
                    H_L_Bytes[0] = bytes[BeginIndex + 2];
                    H_L_Bytes[1] = bytes[BeginIndex + 3];
                    H_L_Bytes[2] = bytes[BeginIndex + 0];
                    H_L_Bytes[3] = bytes[BeginIndex + 1];
                    break;
                case "CDAB":
                    H_L_Bytes[0] = bytes[BeginIndex + 1];
                    H_L_Bytes[1] = bytes[BeginIndex + 0];
                    H_L_Bytes[2] = bytes[BeginIndex + 3];
                    H_L_Bytes[3] = bytes[BeginIndex + 2];
                    break;
                case "DCBA":
                    H_L_Bytes[0] = bytes[BeginIndex + 0];
                    H_L_Bytes[1] = bytes[BeginIndex + 1];
                    H_L_Bytes[2] = bytes[BeginIndex + 2];
                    H_L_Bytes[3] = bytes[BeginIndex + 3];
                    break;
                default:
                    break;
            }

            return BitConverter.ToUInt32(H_L_Bytes, 0);
        }

        /// <summary>
        /// 字节数组转成32位有符整数
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="BeginIndex"></param>
        /// <param name="DataFormat">数据高低字节调整格式ABCD BADC DCBA CDAB</param>
        /// <returns></returns>
        public static Int32 BytesToInt32(byte[] bytes, int BeginIndex, string DataFormat)
        {
            // Signed twin of BytesToUInt32, with the same four formats and the same 0 result for
            // an unknown format.
            byte[] H_L_Bytes = new byte[4];

            switch (DataFormat)
            {
                case "ABCD":
                    H_L_Bytes[0] = bytes[BeginIndex + 3];
                    H_L_Bytes[1] = bytes[BeginIndex + 2];
                    H_L_Bytes[2] = bytes[BeginIndex + 1];
                    H_L_Bytes[3] = bytes[BeginIndex + 0];
                    break;
                case "BADC":
                    H_L_Bytes[0] = bytes[BeginIndex + 2];
                    H_L_Bytes[1] = bytes[BeginIndex + 3];
                    H_L_Bytes[2] = bytes[BeginIndex + 0];
                    H_L_Bytes[3] = bytes[BeginIndex + 1];
                    break;
                case "CDAB":
                    H_L_Bytes[0] = bytes[BeginIndex + 1];
                    H_L_Bytes[1] = bytes[BeginIndex + 0];
                    H_L_Bytes[2] = bytes[BeginIndex + 3];
                    H_L_Bytes[3] = bytes[BeginIndex + 2];
                    break;
                case "DCBA":
                    H_L_Bytes[0] = bytes[BeginIndex + 0];
                    H_L_Bytes[1] = bytes[BeginIndex + 1];
                    H_L_Bytes[2] = bytes[BeginIndex + 2];
                    H_L_Bytes[3] = bytes[BeginIndex + 3];
                    break;
                default:
                    break;
            }

            return BitConverter.ToInt32(H_L_Bytes, 0);
        }

        /// <summary>
        /// 四字节BCD转 浮点数
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="begin">浮点数开始地址</param>
        /// <param name="BB">倍数</param>
        /// <returns></returns>
        public static decimal BCDToFloat(byte[] temp, int begin, int BB)
        {
            // Each byte has 0x33 removed and its hex digits reread as decimal, so 0x45 becomes
            // 0x12 and then 12. Byte 3 gives the ten-thousands pair, byte 2 the hundreds, byte 1
            // the units and byte 0 the hundredths. Stripped bytes 00 12 34 25 from begin+3 down to
            // begin give 1234.25, then times BB. A raw byte below 0x33, or a stripped byte with a
            // digit A to F, makes the conversion throw.
            return (Convert.ToUInt16((temp[begin + 3] - 0x33).ToString("X"))) * 10000.0M * BB +
                (Convert.ToUInt16((temp[begin + 2] - 0x33).ToString("X"))) * 100.0M * BB +
                (Convert.ToUInt16((temp[begin + 1] - 0x33).ToString("X")) * BB) * 1.0M +
                (Convert.ToUInt16((temp[begin + 0] - 0x33).ToString("X"))) * 0.01M * BB;
        }

        /// <summary>
        /// (正负) 4字节BCD转 浮点数  
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="begin">浮点数开始地址</param>
        /// <param name="BB">倍数</param>
        /// <returns></returns>
        public static decimal BCDToFloat_P(byte[] temp, int begin, int BB)
        {
            // The sign is the top bit of the third byte once the offset is removed. Bit clear
            // gives a positive value and bit set a negative one, and % 128 strips that bit from
            // the integer digits. The result keeps four decimal places.
            if (((temp[begin + 2] - 0x33) & 0x80) == 0)
                return (Convert.ToUInt16(((temp[begin + 2] - 0x33) % 128).ToString("X")) * BB) * 1.0M +
                    (Convert.ToUInt16((temp[begin + 1] - 0x33).ToString("X"))) * 0.01M * BB +
                    (Convert.ToUInt16((temp[begin + 0] - 0x33).ToString("X"))) * 0.0001M * BB;
            else
            {
                // Negating the multiplier makes all three terms negative. Stripped bytes 00, 50,
                // 81 at begin to begin+2 with BB 1 give -1.5.
                BB = -BB;
                return (Convert.ToUInt16(((temp[begin + 2] - 0x33) % 128).ToString("X")) * BB) * 1.0M +
                    (Convert.ToUInt16((temp[begin + 1] - 0x33).ToString("X"))) * 0.01M * BB +
                    (Convert.ToUInt16((temp[begin + 0] - 0x33).ToString("X"))) * 0.0001M * BB;
            }
                
        }

        /// <summary>
        /// 16进制字符串转成字节数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] StrToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            // An odd digit count pads the last digit to a byte, so "abc" gives AB 0C.
            if ((hexString.Length % 2) != 0)
                hexString = hexString.Insert(hexString.Length - 1, "0");
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }

        /// <summary>
        /// byte[]
        /// </summary>
        /// <returns></returns>
        public static string ByteToHexStrTrim(byte[] bytes, int lenth)
        {
            // Each byte as two uppercase digits plus a space, including after the last byte, so
            // {0A, FF} gives "0A FF ".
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

        public static string ByteToHexStr(byte[] bytes, int lenth)
        {
            // Same digits with no separators; only the first lenth bytes are written.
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
        /// byte数组转字符串，高低位调整
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="lenth"></param>
        /// <returns></returns>
        public static string byteToHexStrRe(byte[] bytes, int lenth)
        {
            // Reads the first lenth bytes from last to first, so {01, 02} with lenth 2 gives
            // "0201".
            string result = "";
            if (bytes != null)
            {
                for (int i = 0; i < lenth; i++)
                {
                    result += bytes[lenth - i - 1].ToString("X2");
                }
            }
            return result;
        }

        /// <summary>
        /// byte数组转字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string byteToHexStr(byte[] bytes)
        {
            // Converts the whole array in order, like ByteToHexStr without a length.
            string result = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    result += bytes[i].ToString("X2");
                }
            }
            return result;
        }

        public static String ToHex(String s, String charset, Boolean fenge)
        {
            // An odd character count gets a trailing space before encoding, so "abc" is encoded as
            // "abc ", and UnHex returns that space along with the text.
            if ((s.Length % 2) != 0)
            {
                s += " ";//空格 
            }
            // GetEncoding throws for a charset name it does not know.
            System.Text.Encoding chs = System.Text.Encoding.GetEncoding(charset);
            byte[] bytes = chs.GetBytes(s);
            string str = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                // Two digits per byte, so bytes below 0x10 can be split back.
                str += string.Format("{0:X2}", bytes[i]);
                if (fenge && (i != bytes.Length - 1)) { str += string.Format("{0}", ","); }
            }
            // Lowercase result: in ASCII, "ab" gives "6162", or "61,62" with fenge set.
            return str.ToLower();
        }

        //将16进制还原成string
        public static String UnHex(String hex, String charset)
        {
            if (hex == null)
                throw new ArgumentNullException("hex");
            // Removes the commas ToHex may add, plus newlines, backslashes and spaces, so "61,62"
            // decodes back to "ab".
            hex = hex.Replace(",", "");
            hex = hex.Replace("\n", "");
            hex = hex.Replace("\\", "");
            hex = hex.Replace(" ", "");
            // An odd digit count pads the last digit to a byte, so "abc" gives AB 0C.
            if (hex.Length % 2 != 0)
            {
                hex = hex.Insert(hex.Length - 1, "0");
            }
            // 需要将 hex 转换成 byte 数组。  
            byte[] bytes = new byte[hex.Length / 2];

            // Any pair that is not valid hex is reported as one ArgumentException naming hex.
            for (int i = 0; i < bytes.Length; i++)
            {
                try
                {
                    // 每两个字符是一个 byte。  
                    bytes[i] = byte.Parse(hex.Substring(i * 2, 2),
                    System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    // Rethrow an exception with custom message.  
                    throw new ArgumentException("hex is not a valid hex number!", "hex");
                }
            }
            System.Text.Encoding chs = System.Text.Encoding.GetEncoding(charset);
            return chs.GetString(bytes);
        }
    }
}
