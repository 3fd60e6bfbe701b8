using System.Runtime.Remoting;

namespace WeatherSensor_Pro.Tool.CommCommon
{
    /// <summary>
    /// Selects how the serial link pairs sends with receives.
    /// </summary>
    public enum SerialReceiveMode
    {
        /// <summary>
        /// 只接收不发送
        /// </summary>
        ListenOnly = 0,

        /// <summary>
        /// 发送等回复模式
        /// </summary>
        SendWaitReceive = 1,
        /// <summary>
        /// 只发送不接收
        /// </summary>
        NoReceive = 2
    }

    /// <summary>
    /// TCP状态枚举
    /// </summary>
    public enum TcpReceiveMode
    {
        /// <summary>
        /// 只接收不发送
        /// </summary>
        ListenOnly = 0,

        /// <summary>
        /// 发送等回复模式
        /// </summary>
        SendWaitReceive = 1,
    }

    /// <summary>
    /// UDP状态枚举
    /// </summary>
    public enum UdpReceiveMode
    {
        /// <summary>
        /// 只接收不发送
        /// </summary>
        ListenOnly = 0,

        /// <summary>
        /// 发送等回复模式
        /// </summary>
        SendWaitReceive = 1,
    }


}
