/*
 * Builds the window-level binding model. It owns the general serial settings, the device-debug
 * serial settings and a send/receive console model, plus status-bar text and colour and four
 * further notifying strings (BootVer, Model, SN, SQT). The constructor fills each settings
 * object's option lists from UtilParam tables, picks defaults and then sets the console flags, so
 * bindings find populated lists on first read. The three child models are exposed through setters
 * that raise no change event, while the remaining properties notify on every set.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.IO.Ports;
using WeatherSensor_Pro.Tool;
using WeatherSensor_Pro.Common;
namespace WeatherSensor_Pro.View
{
    public class ViewModel : INotifyPropertyChanged
    {
        private ConSerialView conSerialView;
        public ConSerialView ConSerialViewE
        {
            get
            {
                return conSerialView;
            }
            set
            {
                conSerialView = value;
            }
        }

        //GroupBox颜色
        private string groupBackground;
        /// <summary>
        /// Held as a string, unlike the brush used for the status colour, and left null by the
        /// constructor until something sets it.
        /// </summary>
        public string GroupBackground
        {
            get { return groupBackground; }
            set
            {
                groupBackground = value;
                this.OnPropertyChanged("GroupBackground");
            }
        }

        private DevConSerialView devConSerialView;
        public DevConSerialView DevConSerialView
        {
            get
            {
                return devConSerialView;
            }
            set
            {
                devConSerialView = value;
            }
        }

        //状态文本
        private string statusText;
        public string StatusText
        {
            get { return statusText; }
            set
            {
                statusText = value;
                this.OnPropertyChanged("StatusText");
            }
        }

        //状态文本颜色
        private SolidColorBrush statusTextForeground;
        public SolidColorBrush StatusTextForeground
        {
            get { return statusTextForeground; }
            set
            {
                statusTextForeground = value;
                this.OnPropertyChanged("StatusTextForeground");
            }
        }

        private SendCustView sendCustView;
        public SendCustView SendCustViewE
        {
            get
            {
                return sendCustView;
            }
            set
            {
                sendCustView = value;
            }
        }


        /// <summary>
        /// BootVer, Model, SN and SQT are not set by the constructor, so they start null; each
        /// notifies on set like the status properties.
        /// </summary>
        private string bootVer;
        public string BootVer
        {
            get { return bootVer; }
            set
            {
                bootVer = value;
                this.OnPropertyChanged("BootVer");
            }
        }
        private string model;
        public string Model
        {
            get { return model; }
            set
            {
                model = value;
                this.OnPropertyChanged("Model");
            }
        }
        private string sn;
        public string SN
        {
            get { return sn; }
            set
            {
                sn = value;
                this.OnPropertyChanged("SN");
            }
        }
        private string sqt;
        public string SQT
        {
            get { return sqt; }
            set
            {
                sqt = value;
                this.OnPropertyChanged("SQT");
            }
        }
        public ViewModel()
        {
            #region 串口设置初始化 
            //数据绑定初始化
            try
            {
                // Created first because every step below writes into it. If any step throws, the
                // catch below swallows the exception and the fields not yet assigned stay null.
                conSerialView = new ConSerialView();
                //======初始化默认值======
                conSerialView.ComPort = new ObservableCollection<string>();
                //COM口设置
                string[] ports = Util.getComPort();
                // A null result leaves the port list empty; Clear on the freshly created
                // collection keeps it that way.
                if (ports == null)
                {
                    conSerialView.ComPort.Clear();
                }
                else
                {
                    for (int i = 0; i < ports.Length; i++)
                    {
                        conSerialView.ComPort.Add(ports[i]);
                    }
                    // Index 0 is set explicitly only when two or more ports exist. With exactly
                    // one port the field already holds its default 0, but no change event is
                    // raised for it.
                    if (ports.Length > 1)
                    {
                        conSerialView.SelectedComPort = 0;
                    }
                }
                //波特率设置--开机默认选择自动
                conSerialView.ConComBaudRate = new ObservableCollection<string>();
                // AUTO is added before the numeric rates, so it sits at index 0 and the Count
                // check below always passes. Unlike the other selections, the baud rate is chosen
                // by its text rather than by index.
                conSerialView.ConComBaudRate.Add("AUTO");
                for (int i = 0; i < UtilParam.comParam.baudRates.Length; i++)
                {
                    // Appending "" turns each table entry into its string form for the list.
                    conSerialView.ConComBaudRate.Add(UtilParam.comParam.baudRates[i] + "");
                }
                if (conSerialView.ConComBaudRate.Count > 0)
                {
                    conSerialView.SelectedConComBaudRate = "AUTO";
                }
                //数据位
                conSerialView.ConComDataBit = new ObservableCollection<string>();
                for (int i = 0; i < UtilParam.comParam.dataBitStrs.Length; i++)
                {
                    conSerialView.ConComDataBit.Add(UtilParam.comParam.dataBitStrs[i] + "");
                }
                // Index 0 picks the first entry of each table; if a table were empty, the index
                // would point at nothing.
                conSerialView.SelectedConComDataBit = 0;
                //奇偶校验
                conSerialView.ConComPrity = new ObservableCollection<string>();
                for (int i = 0; i < UtilParam.comParam.parityStrs.Length; i++)
                {
                    conSerialView.ConComPrity.Add(UtilParam.comParam.parityStrs[i] + "");
                }
                conSerialView.SelectedConComPrity = 0;
                //停止位
                conSerialView.ConStopBit = new ObservableCollection<string>();
                for (int i = 0; i < UtilParam.comParam.stopBitStrs.Length; i++)
                {
                    conSerialView.ConStopBit.Add(UtilParam.comParam.stopBitStrs[i] + "");
                }
                conSerialView.SelectedConStopBit = 0;
                //-----------------------------------设备调试----------------------------------
                devConSerialView = new DevConSerialView();
                //波特率设置--开机默认选择115200
                devConSerialView.ConComBaudRate = new ObservableCollection<string>();
                // The device-debug list uses its own table and has no AUTO entry.
                for (int i = 0; i < UtilParam.comParamDev.baudRates_set.Length; i++)
                {
                    devConSerialView.ConComBaudRate.Add(UtilParam.comParamDev.baudRates_set[i] + "");
                }
                if (devConSerialView.ConComBaudRate.Count > 0)
                {
                    // The literal text 115200 is assigned whenever the list is non-empty, without
                    // looking it up in the list.
                    devConSerialView.SelectedConComBaudRate = "115200";
                }

                //数据位
                devConSerialView.ConComDataBit = new ObservableCollection<string>();
                for (int i = 0; i < UtilParam.comParamDev.dataBitStrs.Length; i++)
                {
                    devConSerialView.ConComDataBit.Add(UtilParam.comParamDev.dataBitStrs[i] + "");
                }
                devConSerialView.SelectedConComDataBit = 0;
                //奇偶校验
                devConSerialView.ConComPrity = new ObservableCollection<string>();
                for (int i = 0; i < UtilParam.comParamDev.parityStrs.Length; i++)
                {
                    devConSerialView.ConComPrity.Add(UtilParam.comParamDev.parityStrs[i] + "");
                }
                devConSerialView.SelectedConComPrity = 0;
                //停止位
                devConSerialView.ConStopBit = new ObservableCollection<string>();
                for (int i = 0; i < UtilParam.comParamDev.stopBitStrs.Length; i++)
                {
                    devConSerialView.ConStopBit.Add(UtilParam.comParamDev.stopBitStrs[i] + "");
                }
                devConSerialView.SelectedConStopBit = 0;
                //分包长度
                devConSerialView.ComPackLen = 0;
                //分包超时
                devConSerialView.ComPackTime = 0;

                //状态栏状态
                statusText = "...";
                //状态栏颜色
                StatusTextForeground = new SolidColorBrush(Colors.Black);

                //发送框
                SendCustViewE = new SendCustView();
                // The general console starts with hex display off in both directions, the opposite
                // of DebugRecShowViewModel, and with +++ preloaded as the text to send.
                SendCustViewE.ShowRevTimestamp = true;
                SendCustViewE.ShowRevHex = false;
                SendCustViewE.ShowRevCnt = 0;

                SendCustViewE.ShowSendTimestamp = true;
                SendCustViewE.ShowSendHex = false;
                SendCustViewE.ShowSendCnt = 0;
                SendCustViewE.SendText = "+++";
            }
            catch (Exception)
            {
            }
            #endregion

            
        }

        /// <summary>
        /// 属性修改后触发该事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性修改函数
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public void OnPropertyChanged(string propertyName)
        {
            // Raised only when a handler is attached; the name must match a property of this class
            // for its binding to refresh.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
