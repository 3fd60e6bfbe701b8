/*
 * Wraps one System.IO.Ports.SerialPort: OpenSerial builds and opens the port with the configured
 * buffer sizes and hooks Serial_Received, the two write methods send text or raw bytes, and the
 * two close methods shut it down. Each write first empties the driver's input buffer and the
 * shared UtilParam.ringBufferRev, and Serial_Received then appends every incoming byte to that
 * same ring buffer, so the buffer holds only what arrived after the latest send. When a main
 * window was passed in, received bytes are also counted and echoed to the debug view as hex or
 * text. The writes go through UtilParam.serialOperateService.Serial, so a port must have been
 * opened on that shared instance first.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Windows.Media;
using WeatherSensor_Pro.Common;
using System.Threading;

namespace WeatherSensor_Pro.Service
{
    class SerialOperateService
    {
        /// <summary>
        /// Only tested for null in Serial_Received to decide whether to count and display received
        /// bytes; the display itself goes through UtilParam.mainWindow.
        /// </summary>
        private MainWindow mainWindow_ = null;
        /// <summary>
        /// Null until the first OpenSerial and replaced by each later call; CloseSerialForce uses
        /// it without a null check.
        /// </summary>
        private SerialPort serial = null;
        private int serialRevTimeout = 0;
        //串口接收缓冲区大小
        private int serialPortReadBufferSize = 1024 * 10  ;
        //串口发送缓冲区大小
        private int serialPortWriteBufferSize = 1024 * 10 ;


        /// <summary>
        /// With this constructor, receive counting and the debug echo are on; the parameterless one
        /// leaves mainWindow_ null and turns both off.
        /// </summary>
        public SerialOperateService(MainWindow mainWindow)
        {
            this.mainWindow_ = mainWindow;
        }

        public SerialOperateService()
        { }

        public SerialPort Serial { get => serial; set => serial = value; }

        public void SerialWriteStr(string send_str)
        {
            // Acts on the port of the shared UtilParam.serialOperateService instance rather than
            // this object's own field.
            try
            {
                // Dropping pending input and the ring buffer before writing keeps bytes from an
                // earlier exchange from being taken as the reply to this send.
                UtilParam.serialOperateService.Serial.DiscardInBuffer();
                UtilParam.ringBufferRev.Clear();
                //string输出的时候并不需要转hex
                byte[] sendBytes = System.Text.Encoding.UTF8.GetBytes(send_str);
                // UTF-8 gives one byte per ASCII character, so "AT\r\n" sends 4 bytes, while each
                // Chinese character sends 3.
                UtilParam.serialOperateService.Serial.Write(sendBytes, 0, sendBytes.Length);
            }
            catch (Exception)
            {
                // Any failure, including a port that was never opened or is closed, is only
                // logged; the caller gets no result back.
                Tool.UIUtil.AddDebugText("write error.", Brushes.Red);
            }

        }

        public void SerialWriteBytes(byte[] send_bytes)
        {
            try
            {
                // Same clear-then-write order as SerialWriteStr; the bytes go out as given, with
                // no encoding step.
                UtilParam.serialOperateService.Serial.DiscardInBuffer();
                UtilParam.ringBufferRev.Clear();
                UtilParam.serialOperateService.Serial.Write(send_bytes, 0, send_bytes.Length);
            }
            catch (Exception)
            {
                Tool.UIUtil.AddDebugText("write error.", Brushes.Red);
            }
            
        }

        /// <summary>
        /// 串口接收缓冲区大小
        /// </summary>
        public int SerialPortReadBufferSize { get => serialPortReadBufferSize; set => serialPortReadBufferSize = value; }
        /// <summary>
        /// 串口发送缓冲区大小
        /// </summary>
        public int SerialPortWriteBufferSize { get => serialPortWriteBufferSize; set => serialPortWriteBufferSize = value; }

        //各个串口操作函数

        /// <summary>
        /// 接收串口的延时设置
        /// </summary>
        public int SerialRevTimeout { 
            get => serialRevTimeout; set => serialRevTimeout = value; }

        /// <summary>
        /// 新建串口
        /// </summary>
        /// <param name="com">COM号</param>
        /// <param name="baud">波特率</param>
        /// <param name="parity">校验</param>
        /// <param name="dataBits">数据位</param>
        /// <param name="stopBits">停止位</param>
        /// <returns></returns>
        public bool OpenSerial(string com,  int baud,
            Parity parity, int dataBits, StopBits stopBits)
        {

            try
            {
                // A new SerialPort object is built on every call, so the buffer sizes and the
                // receive handler below are applied to it each time.
                serial = new System.IO.Ports.SerialPort(com, baud, parity, dataBits, stopBits);

                // SerialPort only accepts buffer-size changes while closed, so these must precede
                // Open; later changes to the properties take effect on the next OpenSerial.
                serial.WriteBufferSize = serialPortWriteBufferSize;
                serial.ReadBufferSize = serialPortReadBufferSize;

                // Attached before Open so bytes that arrive right after opening still raise the
                // handler.
                serial.DataReceived += new SerialDataReceivedEventHandler(Serial_Received);
                serial.Open();
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as a missing or busy COM name or an invalid setting, yields
                // false instead of an exception.
                return false;
            }
        }

        /// <summary>
        /// 串口接收的服务程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Serial_Received(object sender, SerialDataReceivedEventArgs e)
        {
            // SerialPort raises DataReceived on a secondary thread, so this runs off the UI thread
            // and the Sleep below does not stall the window.
            System.IO.Ports.SerialPort serial = (System.IO.Ports.SerialPort)sender;

            try
            {
                // While the device is locked the bytes stay in the driver buffer; a later event
                // reads them, or the next write's DiscardInBuffer drops them.
                if (UtilParam.DeviceIsLock)
                {
                    return;
                }
                int curBytesToRead = serial.BytesToRead;

                //循环串口一直对接收到数据进行处理，直到没有后续数据输入完毕
                if (curBytesToRead > 0)
                {
                    
                    if (UtilParam.is_uart_rev_show)
                    {
                        // Waits for a burst to end: every revTimeOutT milliseconds the pending
                        // count is rechecked, and the loop stops once it no longer grows or passes
                        // 4096. For example, counts of 8, then 20, then 20 stop at the second 20,
                        // so all 20 bytes are read and echoed as one block.
                        while (true)
                        {
                            System.Threading.Thread.Sleep(UtilParam.revTimeOutT);

                            int lastBytesToRead = serial.BytesToRead;

                            if (curBytesToRead == lastBytesToRead)
                            {
                                break;
                            }

                            if (lastBytesToRead > 4096)
                            {
                                break;
                            }
                            curBytesToRead = lastBytesToRead;
                        }
                    }
                    // Re-read after the wait so the buffer covers everything queued now; with the
                    // echo off there is no wait and only the bytes present at this moment are
                    // taken.
                    curBytesToRead = serial.BytesToRead;

                    byte[] buf = new byte[curBytesToRead];
                    serial.Read(buf, 0, curBytesToRead);       //读入数据 
                    for (int i = 0; i < curBytesToRead; i++)
                    {
                        // Every byte reaches the ring buffer whether or not the echo is on or
                        // scrolling is paused.
                        UtilParam.ringBufferRev.Enqueue(buf[i]);
                    }

                    if (mainWindow_ != null)
                    {
                        // The counter adds bytes, not lines, and keeps adding while scrolling is
                        // paused.
                        UtilParam.mainWindow.debugRecShow_Frm.debugRecShowViewModel.SendCustViewE.ShowRevCnt += curBytesToRead;
                        if (UtilParam.is_uart_rev_show)
                        {
                            if (!UtilParam.isScrollPaused)
                            {
                                if (UtilParam.mainWindow.debugRecShow_Frm.debugRecShowViewModel.SendCustViewE.ShowRevHex)
                                {
                                    //hex
                                    string s_show = "";
                                    // Hex mode formats the whole block with ByteToHexStrTrim; the
                                    // optional header line before it carries the time and a [hex]
                                    // tag.
                                    s_show = Tool.FormatConvert.ByteToHexStrTrim(buf, buf.Length);
                                    if (UtilParam.mainWindow.debugRecShow_Frm.debugRecShowViewModel.SendCustViewE.ShowRevTimestamp)
                                        Tool.UIUtil.AddDebugText(">[Rx<-][" + Tool.Util.getCurTimeNoDate() + "][hex]",
                                            System.Windows.Media.Brushes.Green);

                                    Tool.UIUtil.AddDebugText(s_show,
                                        Brushes.Green);
                                }
                                else
                                {
                                    //ascii
                                    StringBuilder s_show = new StringBuilder();
                                    // Text mode decodes the block as UTF-8, with an [asc] tag on
                                    // the optional header.
                                    string s0 = Encoding.UTF8.GetString(buf.ToArray());
                                    if (UtilParam.mainWindow.debugRecShow_Frm.debugRecShowViewModel.SendCustViewE.ShowRevTimestamp)
                                        Tool.UIUtil.AddDebugText(">[Rx<-][" + Tool.Util.getCurTimeNoDate() + "][asc]",
                                            Brushes.Green);

                                    Tool.UIUtil.AddDebugText(s0,
                                        Brushes.Green);
                                }
                            }

                        }


                    }


                }
            }
            catch (Exception)
            {
                // A failed read, such as an unplugged device, is logged in red like a failed write.
                Tool.UIUtil.AddDebugText("read error.", Brushes.Red);
            }
        }

        /// <summary>
        /// 串口异常关闭或操作错误关闭 为了不弹出框框选择议出强制关闭
        /// </summary>
        /// <returns></returns>
        public bool CloseSerial()
        {
            try
            {
                // A port never created or already closed counts as success, so repeated calls
                // return true.
                if (serial != null)
                {
                    if (serial.IsOpen)
                    {

                        serial.Close();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// 串口被外部拔出的时候使用的专有关闭
        /// </summary>
        /// <returns></returns>
        public bool CloseSerialForce()
        {
            try
            {
                // Closes without checking state; with no port ever opened the null access is
                // caught and reported as false.
                serial.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

    }
}
