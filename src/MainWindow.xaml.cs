/*
 * Main window of the sensor tool. It opens or closes a serial port from the selected connection
 * settings, reads the device's stored communication settings over Modbus RTU and shows them, and
 * opens the upgrade, about, test and debug windows. The window registers itself and a
 * SerialOperateService in UtilParam. Every port action checks UtilParam.conStatus, which becomes 1
 * only after an open has succeeded. Reading runs on its own thread: it sends the request, polls
 * UtilParam.ringBufferRev for the reply, and goes through Dispatcher.Invoke for every control and
 * status update. Status messages are passed as LocalizationManager keys and resolved only when
 * shown.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using WeatherSensor_Pro.Common;
using WeatherSensor_Pro.Entity.AddrManage;
using WeatherSensor_Pro.Entity.Struct;
using WeatherSensor_Pro.Frm;
using WeatherSensor_Pro.Service;
using WeatherSensor_Pro.Tool;
using WeatherSensor_Pro.Tool.CommCommon;
using WeatherSensor_Pro.View;

namespace WeatherSensor_Pro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created once in the constructor; Btn_DebugTool_Click shows this same instance each time
        /// instead of building a new one.
        /// </summary>
        public DebugRecShow_Frm debugRecShow_Frm;
        /// <summary>
        /// Gets the SerialOperateService port object after a successful open, so both work on the
        /// same SerialPort.
        /// </summary>
        public CommSerial commSerial = new CommSerial();
        /// <summary>
        /// Binding source of the window; it holds the status text and colour and the connection and
        /// device selection views.
        /// </summary>
        private ViewModel viewModel;
        // 与 comParam.parityStrs / stopBitStrs 的下标一一对应
        public static readonly Parity[] parityValues = { Parity.None, Parity.Odd, Parity.Even };
        /// <summary>
        /// Example: a selected stop-bit index of 1 opens the port with StopBits.OnePointFive.
        /// Reordering these arrays or the string lists changes what gets opened without any error.
        /// </summary>
        public static readonly StopBits[] stopBitValues = { StopBits.One, StopBits.OnePointFive, StopBits.Two };

        public MainWindow()
        {
            // Must run first so that named controls such as txt_DevAddr_Con exist before they are
            // written below.
            InitializeComponent();
            // Set before the service is built, since the service also receives this window.
            UtilParam.mainWindow = this;
            viewModel = new ViewModel();
            this.DataContext = viewModel;
            debugRecShow_Frm = new DebugRecShow_Frm();
            // Stored globally; every open, write and close in this window goes through
            // UtilParam.serialOperateService.
            UtilParam.serialOperateService = new SerialOperateService(this);
            // Shows the connection address currently held in UtilParam.
            txt_DevAddr_Con.Text = UtilParam.dev_addr_con + "";
            // Applied last so that localized texts replace the texts the controls were created
            // with.
            LocalizationManager.RefreshUi(this);
        }

        /// <summary>
        /// 状态栏显示(任意线程)
        /// </summary>
        private void SetStatus(string key, SolidColorBrush brush)
        {
            // Invoke is synchronous: a worker thread waits until the UI has taken the new text, so
            // successive calls appear in order.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The key is resolved at call time, in the language that is current then.
                viewModel.StatusText = LocalizationManager.GetString(key);
                viewModel.StatusTextForeground = brush;
            }));
        }

        /// <summary>
        /// Exit ends the whole process at once, together with any reading thread still running and
        /// the hidden debug window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // 调试窗口关闭时只隐藏，不会自行退出程序
            Environment.Exit(0);
        }

        /// <summary>
        /// 打开/关闭串口
        /// </summary>
        private void Btn_con_text_Click(object sender, RoutedEventArgs e)
        {
            // A value of 1 means the port is open, so a click in that state closes it and restores
            // the connect caption.
            if (UtilParam.conStatus == 1)
            {
                UtilParam.serialOperateService.CloseSerial();
                UtilParam.conStatus = 0;
                btn_con_text_lang.Content = LocalizationManager.GetString("btn_con_text_lang");
                SetStatus("Tip_ComClose", Brushes.Black);
                return;
            }
            ConSerialView con = viewModel.ConSerialViewE;
            // An index of -1 (nothing selected) is rejected here before the list is touched, and
            // so is an index past the end of the list.
            if (con.SelectedComPort < 0 || con.SelectedComPort >= con.ComPort.Count)
            {
                SetStatus("Tip_ComEmpty", Brushes.Red);
                return;
            }
            int addr;
            // Accepted addresses are 1 to 254. Input such as "0", "255" or non-numeric text stops
            // the open and shows a range message.
            if (!int.TryParse(txt_DevAddr_Con.Text, out addr) || addr < 1 || addr > 254)
            {
                SetStatus("Tip_AddrRange", Brushes.Red);
                return;
            }
            // Stored even if the open below fails. It is the slave address used in later requests.
            UtilParam.dev_addr_con = addr;
            string com = con.ComPort[con.SelectedComPort];
            // AUTO：默认波特率
            int baud = "AUTO".Equals(con.SelectedConComBaudRate) ? UtilParam.comParam.baudRates[UtilParam.AutoBaudIndex] : int.Parse(con.SelectedConComBaudRate);
            Parity parity = parityValues[con.SelectedConComPrity];
            StopBits stopBits = stopBitValues[con.SelectedConStopBit];
            // Data bits stay as text for the CUR_ record and are parsed only for the open call.
            string dataBits = con.ConComDataBit[con.SelectedConComDataBit];
            // Nothing below runs unless the open succeeds. On failure conStatus stays 0 and the
            // CUR_ values keep their previous contents.
            if (!UtilParam.serialOperateService.OpenSerial(com, baud, parity, int.Parse(dataBits), stopBits))
            {
                SetStatus("Tip_ComOpenFailed", Brushes.Red);
                return;
            }
            commSerial._serialPort = UtilParam.serialOperateService.Serial;
            // The CUR_ values record what was actually opened; parity and stop bits are kept as
            // their displayed strings.
            UtilParam.CUR_UART = com;
            UtilParam.CUR_BAUD = baud;
            UtilParam.CUR_PARITY = con.ConComPrity[con.SelectedConComPrity];
            UtilParam.CUR_DATABITS = dataBits;
            UtilParam.CUR_STOPBITS = con.ConStopBit[con.SelectedConStopBit];
            // Set only after the settings above are recorded, so a state of 1 always comes with
            // the settings of this open.
            UtilParam.conStatus = 1;
            btn_con_text_lang.Content = LocalizationManager.GetString("CloseCon");
            SetStatus("Tip_ComOpen", Brushes.Black);
        }

        /// <summary>
        /// 读取设置(升级窗口关闭后也会调用)
        /// </summary>
        public void Btn_ReadSetInfo_Click(object sender, RoutedEventArgs e)
        {
            // Reading needs an open port. The check runs on the UI thread before the worker
            // starts.
            if (UtilParam.conStatus != 1)
            {
                SetStatus("Tip_DeviceNotOpen", Brushes.Red);
                return;
            }
            // The exchange can block for several timeouts, so it runs on a separate thread and the
            // window stays responsive.
            Thread readSetInfot = new Thread(readSetInfoM);
            readSetInfot.Start();
        }

        private void readSetInfoM()
        {
            SetStatus("Reading", Brushes.Blue);
            AddrWeather addrWeather = new AddrWeather();
            // Number of registers requested. The parsing below reads reg[0] to reg[6], so this
            // must be at least 7.
            int count = addrWeather.saveRegisterCount;
            // Modbus RTU 读保持寄存器(0x03)，CRC低字节在前
            byte[] send = new byte[8];
            // Frame layout: address, function, start register high and low, count high and low,
            // then two CRC bytes. Example: address 1 and count 7 give 01 03, the two start bytes,
            // 00 07, then the CRC.
            send[0] = (byte)UtilParam.dev_addr_con;
            send[1] = 0x03;
            send[2] = (byte)(addrWeather.saveStartAddr >> 8);
            send[3] = (byte)addrWeather.saveStartAddr;
            send[4] = (byte)(count >> 8);
            send[5] = (byte)count;
            // The CRC covers exactly the first six bytes.
            byte[] crc = Encryption.CRC16(new byte[] { send[0], send[1], send[2], send[3], send[4], send[5] });
            // crc[1] is sent before crc[0], and the reply check below compares the two bytes in
            // the same order.
            send[6] = crc[1];
            send[7] = crc[0];
            // Expected reply length: address, function and byte count, two bytes per register,
            // then two CRC bytes. For 7 registers that is 5 + 14 = 19 bytes.
            int revLen = 5 + 2 * count;

            byte[] rev = null;
            // Makes up to send_resend attempts and stops early once a valid reply is stored in
            // rev. A value of 0 or less means no attempt at all, which ends in the failure status.
            for (int i = 0; i < UtilParam.send_resend && rev == null; i++)
            {
                if (i > 0)
                {
                    UIUtil.AddDebugText(LocalizationManager.GetString("Resend") + i, Brushes.Orange);
                }
                UIUtil.AddDebugText(LocalizationManager.GetString("SendTxCode") + FormatConvert.ByteToHexStrTrim(send, send.Length), Brushes.Blue);
                UtilParam.serialOperateService.SerialWriteBytes(send);
                Stopwatch st = Stopwatch.StartNew();
                // Polls every 10 ms until enough bytes have arrived or revTimeOut milliseconds
                // have passed. A reply that is still too short leads to the next attempt.
                while (UtilParam.ringBufferRev.Count < revLen && st.ElapsedMilliseconds < UtilParam.revTimeOut)
                {
                    Thread.Sleep(10);
                }
                if (UtilParam.ringBufferRev.Count < revLen)
                {
                    continue;
                }
                // Only the first revLen bytes are checked and parsed; any bytes beyond them are
                // ignored.
                byte[] data = UtilParam.ringBufferRev.GetAllData();
                byte[] body = new byte[revLen - 2];
                Array.Copy(data, body, body.Length);
                crc = Encryption.CRC16(body);
                // The reply must echo the slave address and function 0x03 and end with a matching
                // CRC. A mismatch shows an error and moves on to the next attempt.
                if (data[0] != send[0] || data[1] != 0x03 || data[revLen - 2] != crc[1] || data[revLen - 1] != crc[0])
                {
                    SetStatus("ReadInputCheckError", Brushes.Red);
                    continue;
                }
                rev = data;
            }
            // Reached when every attempt timed out or failed the check.
            if (rev == null)
            {
                SetStatus("ReadInfoFailed", Brushes.Red);
                return;
            }

            // 寄存器大端，顺序同 ComConfig.Serialize
            ushort[] reg = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                // Register i starts at offset 3 + 2i, after the address, function and byte count.
                // For example, the bytes 00 05 give 5.
                reg[i] = FormatConvert.BytesToUInt16(rev, 3 + 2 * i, true);
            }
            // reg[0] to reg[4] are the communication settings, held as indexes into the device
            // lists; reg[5] and reg[6] are the virtual address settings.
            ComConfig comConfig = new ComConfig { ModbusAddr = reg[0], Baudrate = reg[1], ParityBit = reg[2], DataBit = reg[3], StopBit = reg[4] };
            ModbusVirtualParameter virtualParameter = new ModbusVirtualParameter { ModbusVirtualDisable = reg[5], ModbusVirtualAddrBase = reg[6] };
            // Stored globally before the UI update, so they are kept even if a value below turns
            // out to be out of range.
            UtilParam.comConfig = comConfig;
            UtilParam.modbusVirtualParameter = virtualParameter;

            // Written inside the UI delegate and read after Invoke returns. If several fields
            // fail, only the last failing one is reported.
            string error = null;
            this.Dispatcher.Invoke(new Action(() =>
            {
                DevConSerialView dev = viewModel.DevConSerialView;
                // The address goes into the text box unchecked. The baud register is an index that
                // becomes the rate text from baudRates_set; for example, index 2 shows the third
                // rate in that list.
                txt_DevAddr_Set.Text = comConfig.ModbusAddr + "";
                // 不是合法下标的值不赋值，提示该项错误
                if (comConfig.Baudrate < UtilParam.comParamDev.baudRates_set.Length)
                    dev.SelectedConComBaudRate = UtilParam.comParamDev.baudRates_set[comConfig.Baudrate] + "";
                else
                    error = "AssignBaudRateError";
                // Parity, data bits and stop bits are selection indexes. An index past the end of
                // its list leaves that selection unchanged.
                if (comConfig.ParityBit < UtilParam.comParamDev.parityStrs.Length)
                    dev.SelectedConComPrity = comConfig.ParityBit;
                else
                    error = "AssignParityError";
                if (comConfig.DataBit < UtilParam.comParamDev.dataBitStrs.Length)
                    dev.SelectedConComDataBit = comConfig.DataBit;
                else
                    error = "AssignDataBitError";
                if (comConfig.StopBit < UtilParam.comParamDev.stopBitStrs.Length)
                    dev.SelectedConStopBit = comConfig.StopBit;
                else
                    error = "AssignStopBitError";
                // Any nonzero register value shows as checked.
                cb_ModbusVirtualDisable_lang.IsChecked = virtualParameter.ModbusVirtualDisable != 0;
                txt_Virtual_Addr_Base.Text = virtualParameter.ModbusVirtualAddrBase + "";
            }));
            // Runs after Invoke has returned, so any error found inside the delegate is already
            // known here.
            if (error != null)
                SetStatus(error, Brushes.Red);
            else
                SetStatus("ReadInfoCompleted", Brushes.Black);
        }

        /// <summary>
        /// 固件升级
        /// </summary>
        private void Btn_upg_Click(object sender, RoutedEventArgs e)
        {
            // Upgrading needs an open port.
            if (UtilParam.conStatus != 1)
            {
                SetStatus("Tip_DeviceNotOpen", Brushes.Red);
                return;
            }
            // Modal: the main window is blocked until the upgrade window closes.
            new Upg_frm(this).ShowDialog();
        }

        private void Menu_Debug_Setting_Click(object sender, RoutedEventArgs e)
        {
            // Opened modally, whatever the port state.
            new TestFrm().ShowDialog();
        }

        private void Menu_Lang_Chinese_Click(object sender, RoutedEventArgs e)
        {
            // Setting the culture alone does not change the shown texts; RefreshLanguage applies
            // them again.
            LocalizationManager.SetCulture("cn");
            RefreshLanguage();
        }

        private void Menu_Lang_English_Click(object sender, RoutedEventArgs e)
        {
            LocalizationManager.SetCulture("en");
            RefreshLanguage();
        }

        private void RefreshLanguage()
        {
            LocalizationManager.RefreshUi(this);
            // 串口已打开时按钮保持"关闭"
            if (UtilParam.conStatus == 1)
            {
                btn_con_text_lang.Content = LocalizationManager.GetString("CloseCon");
            }
        }

        private void AboutFrm_Click(object sender, RoutedEventArgs e)
        {
            new About_Frm(this).ShowDialog();
        }

        private void Btn_DebugTool_Click(object sender, RoutedEventArgs e)
        {
            // Show makes a hidden window visible again, and Activate brings it to the front if it
            // is already open.
            debugRecShow_Frm.Show();
            debugRecShow_Frm.Activate();
        }
    }
}
