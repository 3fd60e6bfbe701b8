/*
 * Extends the ConSerialView serial-settings binding model with two notifying integers for packet
 * splitting: a length and a timeout. ViewModel creates one for the device-debug settings and
 * starts both at 0.
 */
using WeatherSensor_Pro.Common;


namespace WeatherSensor_Pro.View
{
    /// <summary>
    /// 设备调试 串口设置 UI绑定
    /// 从ConSerialView派生
    /// </summary>
    public class DevConSerialView : ConSerialView
    {
        #region 带自动更新功能的参数

        //串口分包长度
        private int comPackLen;
        public int ComPackLen
        {
            get { return comPackLen; }
            set
            {
                comPackLen = value;
                this.OnPropertyChanged("ComPackLen");
            }
        }

        //串口分包超时
        private int comPackTime;
        public int ComPackTime
        {
            get { return comPackTime; }
            set
            {
                comPackTime = value;
                this.OnPropertyChanged("ComPackTime");
            }
        }
        #endregion

    }
}
