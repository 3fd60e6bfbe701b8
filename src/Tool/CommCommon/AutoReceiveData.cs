/*
 * Plain data holder; the network tests join the receiveData of the entries taken from each
 * transport's receive buffer.
 */
namespace WeatherSensor_Pro.Tool.CommCommon
{
    /// <summary>
    /// 自动接收(持续监听)模式下收到的一段数据及其接收时间戳(毫秒)
    /// </summary>
    public class AutoReceiveData
    {
        public byte[] receiveData;
        public long timestap;
    }
}
