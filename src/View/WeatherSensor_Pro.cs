/*
 * Defines two binding models. ConSerialView holds, for each serial setting (port, baud rate,
 * parity, data bits, stop bits), the option list shown to the user and the current choice; each
 * setter stores the value and raises PropertyChanged. ViewModel fills these lists and picks
 * defaults, and DevConSerialView derives from ConSerialView to add packet settings.
 * DebugRecShowViewModel wraps one SendCustView for a terminal view, created in its constructor
 * with timestamps and hex display on for both directions.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.IO.Ports;
using WeatherSensor_Pro.Tool;

namespace WeatherSensor_Pro.View
{
    /// <summary>
    /// 串口设置UI绑定
    /// </summary>
    public class ConSerialView : INotifyPropertyChanged
    {
        #region 带自动更新功能

        private ObservableCollection<string> comPort;
        /// <summary>
        /// Replacing the whole collection raises ComPort; adding to or clearing the existing
        /// collection is reported by ObservableCollection's own change events instead.
        /// </summary>
        public ObservableCollection<string> ComPort
        {
            get { return comPort; }
            set
            {
                comPort = value;
                this.OnPropertyChanged("ComPort");
            }
        }

        private int selectedComPort;
        /// <summary>
        /// An index into ComPort, not a port name; a value of 0 with an empty list points at
        /// nothing.
        /// </summary>
        public int SelectedComPort
        {
            get { return selectedComPort; }
            set
            {
                selectedComPort = value;
                this.OnPropertyChanged("SelectedComPort");
            }
        }

        private ObservableCollection<string> conComBaudRate;
        public ObservableCollection<string> ConComBaudRate
        {
            get { return conComBaudRate; }
            set
            {
                conComBaudRate = value;
                this.OnPropertyChanged("ConComBaudRate");
            }
        }

        private string selectedConComBaudRate;
        /// <summary>
        /// Unlike the other selections, this is the chosen text itself, for example AUTO or 115200,
        /// so it is compared against list entries rather than used as a position.
        /// </summary>
        public string SelectedConComBaudRate
        {
            get { return selectedConComBaudRate; }
            set
            {
                selectedConComBaudRate = value;
                this.OnPropertyChanged("SelectedConComBaudRate");
            }
        }

        private ObservableCollection<string> conComPrity;
        public ObservableCollection<string> ConComPrity
        {
            get { return conComPrity; }
            set
            {
                conComPrity = value;
                this.OnPropertyChanged("ConComPrity");
            }
        }

        private int selectedConComPrity;
        /// <summary>
        /// An index into ConComPrity, the parity options; the other Selected integers follow the
        /// same index rule for their lists.
        /// </summary>
        public int SelectedConComPrity
        {
            get { return selectedConComPrity; }
            set
            {
                selectedConComPrity = value;
                this.OnPropertyChanged("SelectedConComPrity");
            }
        }

        private ObservableCollection<string> conComDataBit;
        public ObservableCollection<string> ConComDataBit
        {
            get { return conComDataBit; }
            set
            {
                conComDataBit = value;
                this.OnPropertyChanged("ConComDataBit");
            }
        }

        private int selectedConComDataBit;
        public int SelectedConComDataBit
        {
            get { return selectedConComDataBit; }
            set
            {
                selectedConComDataBit = value;
                this.OnPropertyChanged("SelectedConComDataBit");
            }
        }

        private ObservableCollection<string> conStopBit;
        public ObservableCollection<string> ConStopBit
        {
            get { return conStopBit; }
            set
            {
                conStopBit = value;
                this.OnPropertyChanged("ConStopBit");
            }
        }

        private int selectedConStopBit;
        public int SelectedConStopBit
        {
            get { return selectedConStopBit; }
            set
            {
                selectedConStopBit = value;
                this.OnPropertyChanged("SelectedConStopBit");
            }
        }

        /// <summary>
        /// 属性更改时发生
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性更改处理
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising when nothing subscribes. Because OnPropertyChanged is
            // public, DevConSerialView's setters use it to notify for their own properties.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    /// <summary>
    /// 终端 发送 接收显示 绑定
    /// </summary>
    public class DebugRecShowViewModel : INotifyPropertyChanged
    {
        private SendCustView sendCustView;
        /// <summary>
        /// Stores the instance without raising PropertyChanged; the constructor sets it before any
        /// binding can subscribe.
        /// </summary>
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
        /// 构造函数 UI显示绑定变量会有改变
        /// </summary>
        public DebugRecShowViewModel()
        {
            // Any exception while setting defaults is swallowed here, so a failure partway leaves
            // the remaining flags at their type defaults (false, 0, null).
            try
            {
                //发送框
                SendCustViewE = new SendCustView();
                SendCustViewE.ShowRevTimestamp = true;
                // Hex display is on for both directions here, while ViewModel's console starts
                // with it off.
                SendCustViewE.ShowRevHex = true;
                SendCustViewE.ShowRevCnt = 0;

                SendCustViewE.ShowSendTimestamp = true;
                SendCustViewE.ShowSendHex = true;
                SendCustViewE.ShowSendCnt = 0;
                SendCustViewE.SendText = "+++";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 属性修改后触发该事件 UI界面显示
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 属性修改函数
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public void OnPropertyChanged(string propertyName)
        {
            // Raises PropertyChanged with the caller's name, and only when a handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
