/*
 * Small helpers for listing ports, time-stamp strings, a delay, a file lock check and digit-only
 * input.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace WeatherSensor_Pro.Tool
{
    /// <summary>
    /// 通用工具
    /// </summary>
    static class Util
    {
        /// <summary>
        /// 获取本机串口列表
        /// </summary>
        public static string[] getComPort()
        {
            // Returns an empty array when the machine has no serial ports.
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// 当前时间(不含日期)，用于收发日志的时间戳
        /// </summary>
        public static string getCurTimeNoDate()
        {
            // Gives text such as 14:03:07.042.
            return DateTime.Now.ToString("HH:mm:ss.fff");
        }

        /// <summary>
        /// 忙等延时，参数单位为毫秒
        /// </summary>
        public static double delayUs(double time)
        {
            // Hands the value to Encryption.delayUs unchanged and returns that method's result.
            return Encryption.delayUs(time);
        }

        /// <summary>
        /// 日志文件名：当前时间精确到毫秒，每次调用得到新的文件名
        /// </summary>
        public static string GetLastCompileTimeSave()
        {
            // Pattern: year, month and day, then hours, minutes and seconds, then milliseconds.
            // Two calls within the same millisecond return the same name.
            return DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
        }

        /// <summary>
        /// 文件是否被占用，文件不存在时返回false
        /// </summary>
        public static bool IsFileLocked(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                // Opening with FileShare.None fails with an IOException whenever any other handle
                // is open on the file. The empty using block closes the probe handle at once.
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                // Other exceptions, such as UnauthorizedAccessException, are not caught and reach
                // the caller.
                return true;
            }
        }

        /// <summary>
        /// 无符号整数输入框：只允许数字和控制键(退格等)
        /// </summary>
        public static void Uint32_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled drops the character. Control characters such as backspace still
            // pass, so editing keeps working.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
