/*
 * Sends and receives UDP datagrams through one UdpClient bound to a local port, with a background
 * thread that polls every 10 ms. In SendWaitReceive mode a datagram's bytes join the queue the
 * send-and-wait methods read, whatever its sender. Otherwise the datagram is stored whole with a
 * timestamp for GetReceiveBuffer. SetRemoteTarget must be called after InitPort and before any
 * send. The async wrappers run one request at a time on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks; // 必须引入，否则Task.Run报错

namespace WeatherSensor_Pro.Tool.CommCommon
{
    /// <summary>
    /// UDP协议通信类，复用串口接收逻辑（无客户端管理，纯报文收发）
    /// </summary>
    public class CommUdp : IDisposable
    {
        // 核心成员
        private UdpClient _udpClient;
        /// <summary>
        /// The destination of every send. It stays null until SetRemoteTarget is called, and both
        /// send methods throw while it is null.
        /// </summary>
        private IPEndPoint _remoteEndPoint;
        /// <summary>
        /// The receive thread sets this after each stored datagram; the send-and-wait loops wait on
        /// it in 1 ms slices.
        /// </summary>
        private readonly AutoResetEvent _receiveEvent = new AutoResetEvent(false);
        private readonly object _lockObj = new object();
        private readonly object _sendLock = new object(); // 异步发送依次进行，不共用接收缓冲区和工作模式
        private Thread _receiveThread;
        private Encoding _encoding = Encoding.UTF8;
        private bool _disposed = false;

        // 统一的接收工作模式
        public UdpReceiveMode rev_work_mode = UdpReceiveMode.ListenOnly;

        // 复用串口的接收缓冲区
        private readonly Queue<byte> _ReceiveBuffer = new Queue<byte>();
        /// <summary>
        /// 持续模式自动保存接收的数据队列
        /// </summary>
        private readonly Queue<AutoReceiveData> _autoReceiveBuffer = new Queue<AutoReceiveData>();

        /// <summary>
        /// 是否被强制停止
        /// </summary>
        public bool isForcedStop = false;

        /// <summary>
        /// UDP是否已初始化监听
        /// </summary>
        public bool IsOpen => _udpClient != null && _isListening;
        /// <summary>
        /// True between a successful InitPort and ClosePort. IsOpen needs both this flag and a
        /// non-null client, so after ClosePort IsOpen is false even though _udpClient is still set.
        /// </summary>
        private bool _isListening = false;

        /// <summary>
        /// UDP本地监听端口
        /// </summary>
        public int LocalPort { get; private set; }

        /// <summary>
        /// UDP远程目标端点
        /// </summary>
        public string RemoteEndPoint => _remoteEndPoint?.ToString() ?? "未指定";

        public Encoding Encoding
        {
            get => _encoding;
            set => _encoding = value ?? Encoding.UTF8;
        }

        /// <summary>
        /// 获取当前的时间戳 (毫秒级)
        /// </summary>
        public long getCurTimeStap()
        {
            // Whole milliseconds since the Unix epoch, taken from UtcNow and stamped on each
            // auto-received datagram.
            DateTime DateTimeOffsetUtc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime nowDateTimeUtc = DateTime.UtcNow;
            TimeSpan dt = nowDateTimeUtc - DateTimeOffsetUtc;
            long ms = (long)dt.TotalMilliseconds;
            return ms;
        }

        /// <summary>
        /// 判断JSON字符串是否已完整闭合（无括号缺失，可正常解析）
        /// </summary>
        /// <param name="json">待校验的原始JSON字符串</param>
        /// <returns>true=完整闭合，false=未闭合（数据不完整）</returns>
        public static bool IsCompleteJson(string json)
        {
            // Walks the text once with a bracket stack. Tracing {"a":[1]} pushes { and [, pops
            // both and ends empty, so it returns true. A leftover {, a stray }, a mismatched pair
            // such as [}, an unclosed string, or a character outside strings that is not in the
            // allowed set gives false.
            if (string.IsNullOrWhiteSpace(json))
                return false;

            // 堆栈用于记录未匹配的括号（核心逻辑：每个{/[必须对应唯一}/]）
            var stack = new Stack<char>();
            int i = 0;

            while (i < json.Length)
            {
                char c = json[i];

                // 1. 跳过空白字符（不影响JSON结构）
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }

                // 2. 处理字符串值（避免内部的{}[]干扰判断）
                if (c == '"')
                {
                    i++; // 跳过起始双引号
                         // 查找字符串闭合引号（处理转义字符\"）
                    while (true)
                    {
                        // Reaching the end inside a string means more data is still needed, so
                        // this returns false rather than failing.
                        if (i >= json.Length) return false; // 字符串未闭合，数据不完整
                        if (json[i] == '"')
                        {
                            i++; // 跳过闭合引号
                            break;
                        }
                        if (json[i] == '\\') // 跳过转义字符的下一个字符
                        {
                            i++;
                        }
                        i++;
                    }
                    continue;
                }

                // 3. 处理括号匹配（JSON核心结构）
                if (c == '{' || c == '[')
                {
                    stack.Push(c); // 压入左括号
                    i++;
                    continue;
                }
                if (c == '}' || c == ']')
                {
                    if (stack.Count == 0)
                        return false; // 出现右括号但无左括号，不匹配

                    char left = stack.Pop();
                    // 左右括号类型不匹配（如{对应]）
                    if ((c == '}' && left != '{') || (c == ']' && left != '['))
                        return false;
                    i++;
                    continue;
                }

                // 4. 匹配JSON合法结构字符（排除非法字符）
                if (":,tfntruefalsenull-+E0123456789.".Contains(c.ToString()))
                {
                    i++;
                    continue;
                }

                // 遇到非法JSON字符，直接判定不完整
                return false;
            }

            // 最终校验：堆栈为空 = 所有括号均匹配，JSON完整
            return stack.Count == 0;
        }

        /// <summary>
        /// 初始化UDP监听
        /// </summary>
        /// <param name="localPort">本地监听端口（0表示系统自动分配）</param>
        public void InitPort(int localPort)
        {
            // Port 0 is allowed here and lets the system pick a port; LocalPort then records 0,
            // not the port actually bound.
            if (localPort < 0 || localPort > 65535)
                throw new ArgumentException("端口号必须在0-65535之间", nameof(localPort));
            // This check goes through IsOpen, so a port closed with ClosePort can be initialised
            // again with a new UdpClient.
            if (IsOpen)
                throw new InvalidOperationException($"UDP已初始化，本地端口{localPort}，请勿重复调用");

            LocalPort = localPort;

            try
            {
                // 初始化UDP客户端
                _udpClient = new UdpClient(localPort);
                // Set before the thread starts, because the loop condition in ReceiveDataThread
                // requires it.
                _isListening = true;

                // 清空缓冲区
                lock (_lockObj)
                {
                    _ReceiveBuffer.Clear();
                    _autoReceiveBuffer.Clear();
                }

                // 启动接收线程（持续监听）
                _receiveThread = new Thread(ReceiveDataThread)
                {
                    IsBackground = true,
                    Name = "Udp_ReceiveThread"
                };
                _receiveThread.Start();
            }
            catch (Exception ex)
            {
                // If the UdpClient constructor threw, IsOpen is still false and ClosePort returns
                // at once; the original error is kept as InnerException.
                ClosePort();
                throw new InvalidOperationException($"UDP初始化失败，本地端口{localPort}：{ex.Message}", ex);
            }
        }

        /// <summary>
        /// 设置UDP远程目标（发送端需要调用）
        /// </summary>
        /// <param name="remoteIp">目标IP</param>
        /// <param name="remotePort">目标端口</param>
        public void SetRemoteTarget(string remoteIp, int remotePort)
        {
            // Must be called after InitPort, since it sets EnableBroadcast on _udpClient.
            // IPAddress.Parse throws FormatException for text that is not an IP address. Broadcast
            // is switched on only when the target equals IPAddress.Broadcast, and off for any
            // other target.
            if (string.IsNullOrWhiteSpace(remoteIp))
                throw new ArgumentNullException(nameof(remoteIp));
            if (remotePort <= 0 || remotePort > 65535)
                throw new ArgumentException("目标端口无效", nameof(remotePort));

            lock (_lockObj)
            {
                _remoteEndPoint = new IPEndPoint(IPAddress.Parse(remoteIp), remotePort);
                // 自动开启广播（如果是广播地址）
                _udpClient.EnableBroadcast = IPAddress.Parse(remoteIp).Equals(IPAddress.Broadcast);
            }
        }

        /// <summary>
        /// UDP数据接收线程（无客户端区分，纯数据接收）
        /// </summary>
        private void ReceiveDataThread()
        {
            // Checks Available before calling Receive, so the blocking call is made only when a
            // datagram is already waiting. The loop ends once ClosePort clears _isListening or the
            // object is disposed.
            IPEndPoint remoteEp = new IPEndPoint(IPAddress.Any, 0);

            while (_isListening && _udpClient != null && !_disposed)
            {
                try
                {
                    // 非阻塞接收（有数据才接收）
                    if (_udpClient.Available > 0)
                    {
                        // 接收UDP报文（指定远程端点）
                        byte[] receivedData = _udpClient.Receive(ref remoteEp);

                        if (receivedData != null && receivedData.Length > 0)
                        {
                            lock (_lockObj)
                            {
                                // 【核心】区分模式处理
                                if (rev_work_mode == UdpReceiveMode.SendWaitReceive)
                                {
                                    // 主动发送模式 → 全局接收缓冲区（无客户端区分）
                                    foreach (byte b in receivedData)
                                    {
                                        // A datagram's bytes are appended in order, so a reply
                                        // sent as several datagrams is joined in the queue;
                                        // datagrams from any sender count while the mode is set.
                                        _ReceiveBuffer.Enqueue(b);
                                    }
                                }
                                else
                                {
                                    // 持续模式 → 自动保存区（无客户端区分）
                                    AutoReceiveData recvItem = new AutoReceiveData
                                    {
                                        receiveData = receivedData,
                                        timestap = getCurTimeStap()
                                    };
                                    // Each datagram becomes one item and keeps its boundaries,
                                    // unlike the byte queue.
                                    _autoReceiveBuffer.Enqueue(recvItem);
                                }
                            }

                            // 触发接收事件（通知主动发送的接收等待）
                            _receiveEvent.Set();
                        }
                    }

                    // 降低CPU占用
                    Thread.Sleep(10);
                }
                catch (SocketException)
                {
                    // 单次接收出错（如发往无监听端口后的连接重置）不结束接收线程
                }
                catch (Exception)
                {
                    // 异常退出循环
                    break;
                }
            }
        }

        /// <summary>
        /// 从全局接收缓冲区读取指定长度（复用串口逻辑）
        /// </summary>
        private byte[] ReadFromGlobalBuffer(int length)
        {
            lock (_lockObj)
            {
                // Takes exactly length bytes from the front, or nothing. With length 6 and two
                // 4-byte datagrams, the first signal gives null and the second returns 6 bytes,
                // leaving 2 queued.
                if (_ReceiveBuffer.Count < length)
                    return null;

                byte[] data = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    data[i] = _ReceiveBuffer.Dequeue();
                }
                return data;
            }
        }

        /// <summary>
        /// 主动发送模式实现（复用串口逻辑）
        /// </summary>
        public byte[] SendAndWaitForResponse(byte[] sendData, int expectedLength, int timeoutMilliseconds)
        {
            // Unlike the TCP version there is no client binding: any datagram that arrives while
            // the mode is set counts toward the reply.
            if (!IsOpen)
                throw new InvalidOperationException("UDP未初始化");
            if (_remoteEndPoint == null)
                throw new InvalidOperationException("未设置远程目标IP和端口");
            if (sendData == null || sendData.Length == 0)
                throw new ArgumentNullException(nameof(sendData));

            // 重置超时标志
            isForcedStop = false;

            // 重置事件状态
            _receiveEvent.Reset();

            // 清空上次残留数据
            lock (_lockObj)
            {
                // Clearing both queues after resetting the event discards leftovers, so they are
                // not mistaken for this reply; unread continuous items are lost as well.
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }

            // 切换主动发送模式
            rev_work_mode = UdpReceiveMode.SendWaitReceive;

            // 发送UDP报文到指定远程端点
            _udpClient.Send(sendData, sendData.Length, _remoteEndPoint);

            // Timing starts after Send returns. A UDP send does not wait for delivery, so a lost
            // request or reply ends in the TimeoutException below.
            DateTime start = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < timeoutMilliseconds)
            {
                if (isForcedStop)
                {
                    break; // 强制停止退出循环
                }

                if (_receiveEvent.WaitOne(1))
                {
                    // Null means fewer than expectedLength bytes have arrived so far, and the loop
                    // waits for the next signal.
                    byte[] result = ReadFromGlobalBuffer(expectedLength);
                    if (result != null)
                    {
                        // 恢复监听模式
                        rev_work_mode = UdpReceiveMode.ListenOnly;
                        return result;
                    }
                }
            }

            // 超时退出，恢复模式
            rev_work_mode = UdpReceiveMode.ListenOnly;
            // Reached on a timeout or a forced stop. The mode is restored first, so later
            // datagrams go back to the auto queue.
            throw new TimeoutException($"接收超时：预期{expectedLength}字节");
        }

        /// <summary>
        /// 【核心新增】发送数据并等待完整JSON响应（UDP专属）
        /// </summary>
        /// <param name="sendData">发送的字节数组</param>
        /// <param name="timeoutMilliseconds">超时时间（毫秒）</param>
        /// <returns>完整的JSON字符串（按当前编码解码）</returns>
        public string SendAndWaitForJsonResponse(byte[] sendData, int timeoutMilliseconds)
        {
            // Uses the same checks and setup as SendAndWaitForResponse; the reply ends when the
            // joined datagrams form bracket-balanced JSON rather than at a fixed length.
            if (!IsOpen)
                throw new InvalidOperationException("UDP未初始化");
            if (_remoteEndPoint == null)
                throw new InvalidOperationException("未设置远程目标IP和端口");
            if (sendData == null || sendData.Length == 0)
                throw new ArgumentNullException(nameof(sendData));

            // 重置超时/停止标志
            isForcedStop = false;

            // 重置事件状态
            _receiveEvent.Reset();

            // 清空上次残留数据
            lock (_lockObj)
            {
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }

            // 切换主动发送模式
            rev_work_mode = UdpReceiveMode.SendWaitReceive;

            // UDP发送数据到指定远程端点
            _udpClient.Send(sendData, sendData.Length, _remoteEndPoint);

            // Keeps every byte from this call, so a JSON reply split over several datagrams is
            // judged as a whole.
            List<byte> jsonDataBuffer = new List<byte>();
            DateTime start = DateTime.Now;

            while ((DateTime.Now - start).TotalMilliseconds < timeoutMilliseconds)
            {
                // 强制停止/超时立即退出
                if (isForcedStop)
                {
                    break;
                }

                if (_receiveEvent.WaitOne(1)) // 单次等待≤1ms，保证停止响应速度
                {
                    // 循环读取/合并当前缓冲区所有数据（处理分包）
                    lock (_lockObj)
                    {
                        while (_ReceiveBuffer.Count > 0)
                        {
                            jsonDataBuffer.Add(_ReceiveBuffer.Dequeue());
                        }
                    }

                    // 每收到一次数据，立即转换为字符串并校验JSON完整性
                    string currentJson = _encoding.GetString(jsonDataBuffer.ToArray());
                    // Example: the datagrams {"h":5 and 0} give {"h":5 first, which is false
                    // because { is still open, and then {"h":50}, which is true.
                    if (IsCompleteJson(currentJson))
                    {
                        // JSON完整：恢复监听模式，返回结果
                        rev_work_mode = UdpReceiveMode.ListenOnly;
                        return currentJson;
                    }
                }
            }

            // 超时/强制停止退出：恢复模式，抛出异常
            rev_work_mode = UdpReceiveMode.ListenOnly;
            // The exception message carries whatever partial text arrived, decoded with the
            // current encoding.
            throw new TimeoutException($"JSON接收超时："+ _encoding.GetString(jsonDataBuffer.ToArray()));
        }

        /// <summary>
        /// 异步发送并等待响应（和串口接口完全一致）
        /// </summary>
        public void SendAsync(byte[] sendData, int expectedLength, int timeoutMilliseconds, Action<byte[], Exception> callback)
        {
            // Returns immediately and runs the wait on the thread pool; _sendLock keeps concurrent
            // async requests from clearing each other's queue. The callback receives (result,
            // null) or (null, exception) on the pool thread.
            Task.Run(() =>
            {
                try
                {
                    byte[] result;
                    lock (_sendLock) result = SendAndWaitForResponse(sendData, expectedLength, timeoutMilliseconds);
                    callback?.Invoke(result, null);
                }
                catch (Exception ex)
                {
                    callback?.Invoke(null, ex);
                }
            });
        }

        /// <summary>
        /// 【核心新增】 异步发送并等待JSON完整响应（UDP专属）
        /// </summary>
        public void SendJsonAsync(byte[] sendData, int timeoutMilliseconds, Action<string, Exception> callback)
        {
            // JSON counterpart of SendAsync, sharing the same _sendLock.
            Task.Run(() =>
            {
                try
                {
                    string result;
                    lock (_sendLock) result = SendAndWaitForJsonResponse(sendData, timeoutMilliseconds);
                    callback?.Invoke(result, null);
                }
                catch (Exception ex)
                {
                    callback?.Invoke(null, ex);
                }
            });
        }

        /// <summary>
        /// 清空所有接收数据（全局缓冲区+持续接收缓冲区）（和串口接口完全一致）
        /// </summary>
        public void ClearReceiveBuffer()
        {
            lock (_lockObj)
            {
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }
        }

        /// <summary>
        /// 获取持续接收的数据
        /// </summary>
        /// <returns>接收的数据</returns>
        public AutoReceiveData[] GetReceiveBuffer()
        {
            lock (_lockObj)
            {
                // Drains the auto queue oldest first; a call made when nothing has been received
                // returns an empty array.
                AutoReceiveData[] ret = new AutoReceiveData[_autoReceiveBuffer.Count];
                for (int loop = 0; loop < ret.Length; loop++)
                {
                    ret[loop] = _autoReceiveBuffer.Dequeue();
                }
                return ret;
            }
        }

        /// <summary>
        /// 关闭UDP并释放资源
        /// </summary>
        public bool ClosePort()
        {
            // Returns true without doing anything when the port is not open, so calling it twice
            // is harmless.
            if (!IsOpen) return true;

            try
            {
                lock (_lockObj)
                {
                    // 停止接收线程
                    _isListening = false;
                    // Wakes a send call waiting on the event; that call still ends through its own
                    // timeout checks.
                    _receiveEvent.Set();

                    // 关闭UDP客户端
                    _udpClient?.Close();

                    // 清空缓冲区
                    _ReceiveBuffer.Clear();
                    _autoReceiveBuffer.Clear();
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("UDP关闭异常：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 资源释放实现
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose do nothing; the finalizer passes false and only sets
            // the flag.
            if (_disposed) return;

            if (disposing)
            {
                ClosePort();
                _udpClient?.Dispose();
                _receiveEvent?.Dispose();
            }

            _disposed = true;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CommUdp()
        {
            Dispose(false);
        }
    }
}
