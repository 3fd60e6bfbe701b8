/*
 * Debug logging helpers. Any thread can queue coloured records into
 * UtilParam.ringBufferDebugRecord; AppendColoredText shows a line in a RichTextBox, and
 * WriteDebugRecToFile writes one to the shared writer UtilParam.sr.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using WeatherSensor_Pro.Common;
using WeatherSensor_Pro.Entity.Debug;

namespace WeatherSensor_Pro.Tool
{
    /// <summary>
    /// 调试日志显示与保存
    /// </summary>
    static class UIUtil
    {
        /// <summary>
        /// 日志放入缓冲区，由调试窗口的读取线程显示
        /// </summary>
        public static void AddDebugText(string str, SolidColorBrush solidColorBrush)
        {
            // Touches no UI element, which is why the reading thread of the main window calls it
            // directly.
            UtilParam.ringBufferDebugRecord.Enqueue(new DebugRecord { str = str, solidColorBrush = solidColorBrush });
        }

        /// <summary>
        /// 每条日志追加为一个段落
        /// </summary>
        public static void AppendColoredText(RichTextBox richTextBox, string text, SolidColorBrush solidColorBrush)
        {
            // Each call adds a new paragraph, so every entry gets its own line. WPF requires the
            // call to be made on the RichTextBox's thread.
            richTextBox.Document.Blocks.Add(new Paragraph(new Run(text)) { Foreground = solidColorBrush });
        }

        /// <summary>
        /// 写一行日志到文件，写入成功返回true
        /// </summary>
        public static bool WriteDebugRecToFile(string str)
        {
            try
            {
                // Flushed after every line so the record reaches the file at once. Any exception,
                // including one from a null or closed writer, returns false.
                UtilParam.sr.WriteLine(str);
                UtilParam.sr.Flush();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
