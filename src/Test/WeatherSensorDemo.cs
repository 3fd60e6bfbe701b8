/*
 * Drives the serial helper against a sensor. It configures the first port the system lists at 9600
 * baud, then asks for a reading three ways: once synchronously, once through a callback, and every
 * five seconds on a timer until a key is pressed. Every reply goes to ProcessWeatherData, which
 * checks, decodes and prints it. Run disposes the CommSerial in its finally block, whatever
 * happened before.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace WeatherSensor_Pro.Test {
    /// <summary>
    /// 气象六要素传感器串口通讯演示类
    /// 通讯协议：9600波特率，8位数据位，无校验，1位停止位
    /// 指令格式：发送数据包 0X01
    /// 响应格式：温度16进制(2字节) + 湿度16进制(2字节) + 校验和(1字节) + 0x00(1字节)
    /// </summary>
    public class WeatherSensorDemo {
        /// <summary>
        /// Created once in the constructor and shared by all steps; Run disposes it at the end.
        /// </summary>
        private readonly WeatherSensor_Pro.Tool.CommCommon.CommSerial _commSerial;
        private const byte REQUEST_DATA = 0x01;  // 请求数据指令
        /// <summary>
        /// ProcessWeatherData rejects any reply whose length differs from this, and also a null
        /// reply.
        /// </summary>
        private const int RESPONSE_LENGTH = 6;   // 响应数据长度：2+2+1+1
        private const int TIMEOUT_MS = 1000;    // 超时时间 1秒

        public WeatherSensorDemo() {
            _commSerial = new WeatherSensor_Pro.Tool.CommCommon.CommSerial();
        }

        /// <summary>
        /// 运行演示程序
        /// </summary>
        public void Run() {
            // The steps run in order, so a failed port setup skips all reads, and its wrapped
            // exception is printed by the catch below.
            try {
                // 1. 初始化串口
                InitializeSerialPort();

                // 2. 演示同步获取数据
                GetWeatherDataSync();

                // 3. 演示异步获取数据
                GetWeatherDataAsync();

                // 4. 演示持续监测
                StartContinuousMonitoring();
            } catch (Exception ex) {
                Console.WriteLine("程序执行异常：" + ex.Message);
            } finally {
                _commSerial.Dispose();
            }
        }

        /// <summary>
        /// 初始化串口
        /// </summary>
        private void InitializeSerialPort() {
            try {
                // 获取可用串口列表
                string[] ports = WeatherSensor_Pro.Tool.CommCommon.CommSerial.GetAvailablePorts();
                // An empty port list is treated as an error, and the catch below wraps it like any
                // other setup failure.
                if (ports.Length == 0) {
                    throw new InvalidOperationException("未找到可用串口");
                }

                // 使用第一个可用串口（实际使用时请指定具体串口）
                string portName = ports[0];
                Console.WriteLine("使用串口：" + portName);

                // 初始化串口：9600波特率，8数据位，无校验，1停止位
                _commSerial.InitPort(
                    portName: portName,
                    baudRate: 9600,
                    dataBits: 8,
                    parity: Parity.None,
                    stopBits: StopBits.One,
                    handshake: Handshake.None,
                    rtsEnable: false,
                    dtrEnable: false
                );

                Console.WriteLine("串口初始化成功");
            } catch (Exception ex) {
                // Every setup failure reaches Run as an InvalidOperationException, with the
                // original cause kept as InnerException.
                throw new InvalidOperationException("串口初始化失败", ex);
            }
        }

        /// <summary>
        /// 同步方式获取气象数据
        /// </summary>
        private void GetWeatherDataSync() {
            Console.WriteLine("\n--- 同步方式获取气象数据 ---");

            try {
                // 发送请求并等待响应
                byte[] response = _commSerial.SendAndWaitForResponse(
                    sendData: new byte[] { REQUEST_DATA },
                    expectedLength: RESPONSE_LENGTH,
                    timeoutMilliseconds: TIMEOUT_MS
                );

                // 处理数据
                ProcessWeatherData(response);
            } catch (TimeoutException ex) {
                // Timeouts are reported separately from other errors, and neither one stops the
                // demo, which goes on to the async step.
                Console.WriteLine("数据接收超时：" + ex.Message);
            } catch (Exception ex) {
                Console.WriteLine("数据获取异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 异步方式获取气象数据
        /// </summary>
        private void GetWeatherDataAsync() {
            Console.WriteLine("\n--- 异步方式获取气象数据 ---");

            // 异步发送请求
            _commSerial.SendAsync(
                sendData: new byte[] { REQUEST_DATA },
                expectedLength: RESPONSE_LENGTH,
                timeoutMilliseconds: TIMEOUT_MS,
                callback: (data, exception) => {
                    if (exception != null) {
                        Console.WriteLine("异步获取数据异常：" + exception.Message);
                    } else {
                        ProcessWeatherData(data);
                    }
                }
            );

            // Returns before the reply arrives.
            Console.WriteLine("已发送异步请求，等待回调...");
        }

        /// <summary>
        /// 开始持续监测气象数据（按任意键停止）
        /// </summary>
        private void StartContinuousMonitoring() {
            Console.WriteLine("\n--- 开始持续监测气象数据 ---");
            Console.WriteLine("按任意键停止监测...");

            // 定时器，每5秒获取一次数据
            Timer timer = new Timer(_ => {
                // This callback runs on a thread-pool thread, first after 5 s and then every 5 s.
                // Errors are caught here because an exception escaping a timer callback would end
                // the process.
                try {
                    byte[] response = _commSerial.SendAndWaitForResponse(
                        sendData: new byte[] { REQUEST_DATA },
                        expectedLength: RESPONSE_LENGTH,
                        timeoutMilliseconds: TIMEOUT_MS
                    );

                    ProcessWeatherData(response);
                } catch (Exception ex) {
                    Console.WriteLine("定时获取数据异常：" + ex.Message);
                }
            }, null, 5000, 5000);

            // 等待用户按键
            Console.ReadKey();
            // ReadKey blocks until a key is pressed; disposing the timer then stops further ticks,
            // and Run disposes the port afterwards.
            timer.Dispose();
        }

        /// <summary>
        /// 处理气象数据
        /// </summary>
        /// <param name="data">接收到的原始数据</param>
        private void ProcessWeatherData(byte[] data) {
            // A null reply, or one of any length other than six bytes, is reported and ignored.
            if (data == null || data.Length != RESPONSE_LENGTH) {
                Console.WriteLine("数据格式错误");
                return;
            }

            // 解析温度和湿度（大端格式）
            int temperature = (data[0] << 8) | data[1];
            // Both values are big-endian unsigned 16-bit numbers in the range 0 to 65535, and they
            // are shown divided by ten.
            int humidity = (data[2] << 8) | data[3];

            // 计算校验和：前4字节相加取低8位
            byte calculatedChecksum = (byte)(data[0] + data[1] + data[2] + data[3]);
            // Example: the bytes 01 2C 02 58 87 00 give a temperature of 0x012C = 300, shown as
            // 30.0 °C, and a humidity of 0x0258 = 600, shown as 60.0 %. The sum 1+44+2+88 = 135 =
            // 0x87 matches byte 4, and byte 5 is zero, so the check passes. The byte cast keeps
            // only the low 8 bits of a larger sum.
            bool checksumValid = (calculatedChecksum == data[4]) && (data[5] == 0x00);

            // 显示结果
            string timeInfo = $"[{DateTime.Now:HH:mm:ss}] ";
            Console.WriteLine(
                $"{timeInfo}" +
                $"温度: {temperature / 10.0}°C, " +
                $"湿度: {humidity / 10.0}%, " +
                $"校验: {(checksumValid ? "成功" : "失败")}"
            );
        }
    }
}
