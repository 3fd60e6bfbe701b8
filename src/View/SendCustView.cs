/*
 * Holds the state a send/receive console binds to: per-direction flags for timestamps and hex
 * display, a running byte count for each direction, and the text to send. Each setter stores the
 * value and then raises PropertyChanged with the property's name, so bound controls refresh.
 * ViewModel and DebugRecShowViewModel each create one and set its starting values.
 */
using System.ComponentModel;
using System.IO.Ports;
using WeatherSensor_Pro.Tool;

namespace WeatherSensor_Pro.View
{
    /// <summary>
    /// 串口调试 发送 接收显示 绑定
    /// </summary>
    public class SendCustView : INotifyPropertyChanged
    {
        #region 带自动更新功能的参数

        //串口接收显示时间戳
        private bool showRevTimestamp;
        public bool ShowRevTimestamp
        {
            get { return showRevTimestamp; }
            set
            {
                showRevTimestamp = value;
                this.OnPropertyChanged("ShowRevTimestamp");
            }
        }

        //串口发送显示时间戳
        private bool showSendTimestamp;
        public bool ShowSendTimestamp
        {
            get { return showSendTimestamp; }
            set
            {
                showSendTimestamp = value;
                this.OnPropertyChanged("ShowSendTimestamp");
            }
        }

        //串口接收 以HEX显示
        private bool showRevHex;
        public bool ShowRevHex
        {
            get { return showRevHex; }
            set
            {
                showRevHex = value;
                this.OnPropertyChanged("ShowRevHex");
            }
        }

        //串口发送 以HEX显示
        private bool showSendHex;
        public bool ShowSendHex
        {
            get { return showSendHex; }
            set
            {
                showSendHex = value;
                this.OnPropertyChanged("ShowSendHex");
            }
        }

        //串口接收 字节数
        private long showRevCnt;
        /// <summary>
        /// The setter replaces the total rather than adding to it, so an update must pass the new
        /// sum. For example, 100 bytes plus 20 more is set as 120.
        /// </summary>
        public long ShowRevCnt
        {
            get { return showRevCnt; }
            set
            {
                showRevCnt = value;
                this.OnPropertyChanged("ShowRevCnt");
            }
        }

        //串口发送 字节数
        private long showSendCnt;
        public long ShowSendCnt
        {
            get { return showSendCnt; }
            set
            {
                showSendCnt = value;
                this.OnPropertyChanged("ShowSendCnt");
            }
        }

        //串口发送 发送文本
        private string sendText;
        public string SendText
        {
            get { return sendText; }
            set
            {
                sendText = value;
                this.OnPropertyChanged("SendText");
            }
        }
        #endregion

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
            // With no subscriber the event is null and nothing is raised. The string passed must
            // match the property name exactly, or the binding for that property will not refresh.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
