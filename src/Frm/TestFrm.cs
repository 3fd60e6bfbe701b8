/*
 * Sets up a form whose button click configures a CommSerial on COM13 at 4800 baud, 8 data bits, no
 * parity and one stop bit, with handshake, RTS and DTR off, then passes a fixed eight-byte frame
 * to SendAsync. The callback prints either the error message or the length of the returned data.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using WeatherSensor_Pro.Tool.CommCommon;

namespace WeatherSensor_Pro.Frm
{
    public partial class TestFrm : Form
    {
        public TestFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each click builds a new CommSerial and calls InitPort on it before SendAsync, so the
        /// port name and line settings are fixed here rather than shared between clicks.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // 创建CommSerial对象
            CommSerial _commSerial = new CommSerial();
            //4800波特率，8数据位，无校验，1停止位
            _commSerial.InitPort(
                portName: "COM13",
                    baudRate: 4800,
                    dataBits: 8,
                    parity: Parity.None,
                    stopBits: StopBits.One,
                    handshake: Handshake.None,
                    rtsEnable: false,
                    dtrEnable: false
            );

            byte[] sendData = new byte[]{
                0x01,
                0x03,
                0x20,
                0x00,
                0x00,
                0x08,
                0x4F,
                0xCC
            };
            Console.WriteLine("准备发送异步指令...");

            // The callback is given either a non-null exception, whose message is printed, or
            // resultData, of which only the length is used.
            _commSerial.SendAsync(
                sendData: sendData,  // 要发送的数据
                expectedLength: 21,              // 等待返回的字节数
                timeoutMilliseconds: 500,        // 超时时间（毫秒）500ms = 0.5秒
                callback: (resultData, ex) =>    // 异步回调函数（收到响应/超时后执行）
                {
                    // 判断是否出错
                    if (ex != null)
                    {
                        Console.WriteLine("接收失败: " + ex.Message);
                    }
                    else
                    {
                        // 接收成功！resultData就是收到的数据
                        Console.WriteLine("接收成功！数据长度: " + resultData.Length);
                    }
                }
            );
        }
    }
}
