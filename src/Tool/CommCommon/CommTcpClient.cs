/*
 * Provides the same request/response and listen-mode receiving over a TCP connection. InitPort
 * connects synchronously and starts a background task that polls the stream every 10 ms. Each read
 * goes, by rev_work_mode, either to the byte queue used by the send-and-wait methods or to the
 * timestamped chunk queue drained by GetReceiveBuffer, and then _receiveEvent is signalled. The
 * send-and-wait methods clear both queues, switch to SendWaitReceive, write to the stream, and
 * poll the signal until enough bytes or complete-looking JSON arrive. Queue access holds _lockObj,
 * and the async wrappers take turns on _sendLock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Sockets;

namespace WeatherSensor_Pro.Tool.CommCommon
{
    public class CommTcpClient : IDisposable
    {
        /// <summary>
        /// Checked once per polling pass of a send-and-wait; setting it true from another thread
        /// ends that wait with a TimeoutException, and each call clears it on entry.
        /// </summary>
        public bool isForcedStop = false;
        private TcpClient _tcpClient;
        /// <summary>
        /// Taken from _tcpClient after connecting. The sender writes to it and the background
        /// receiver reads from it; it is set to null only when connecting fails.
        /// </summary>
        private NetworkStream _networkStream;

        private readonly AutoResetEvent _receiveEvent = new AutoResetEvent(false);
        private readonly object _lockObj = new object();
        private readonly object _sendLock = new object(); // 异步发送依次进行，不共用接收缓冲区和工作模式
        private Encoding _encoding = Encoding.UTF8;
        private bool _disposed = false;

        /// <summary>
        /// The receiver tests only for SendWaitReceive; every other value sends incoming bytes to
        /// _autoReceiveBuffer.
        /// </summary>
        public TcpReceiveMode rev_work_mode = TcpReceiveMode.ListenOnly;
        private readonly Queue<byte> _ReceiveBuffer = new Queue<byte>();//用于主动发数据
        private readonly Queue<AutoReceiveData> _autoReceiveBuffer = new Queue<AutoReceiveData>();//用于自动接收数据

        public bool IsOpen => _tcpClient != null && _tcpClient.Connected;
        /// <summary>
        /// Empty string when there is no client or socket.
        /// </summary>
        public string RemoteEndPoint => _tcpClient?.Client?.RemoteEndPoint?.ToString() ?? string.Empty;

        public Encoding Encoding
        {
            get => _encoding;
            // Null resets to UTF-8; only SendAndWaitForJsonResponse uses it to decode replies.
            set => _encoding = value ?? Encoding.UTF8;
        }
        /// <summary>
        /// Unix epoch milliseconds in UTC, used to stamp each listen-mode chunk.
        /// </summary>
        public long getCurTimeStap()
        {
            // 创建UTC起始时间（1970-01-01 00:00:00 Z）
            DateTime utcStartDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            // 获取当前UTC时间（直接使用UTC时间，更准确）
            DateTime nowUtc = DateTime.UtcNow;

            // 计算时间差（毫秒）
            TimeSpan span = nowUtc - utcStartDate;
            long timeStamp = (long)span.TotalMilliseconds;

            return timeStamp;
        }
        public static bool IsCompleteJson(string json)
        {
            //判断字符串是否为完整Json字符串
            if (string.IsNullOrWhiteSpace(json)) return false;

            // Open brackets awaiting closers; e.g. [{"v":1}] pushes '[' and '{', pops both and
            // ends empty, so it counts as complete.
            Stack<char> stack = new Stack<char>();
            int index = 0;

            while (index < json.Length)
            {
                char current = json[index];

                // 处理空白字符（空格、换行、制表符等）
                if (char.IsWhiteSpace(current))
                {
                    index++;
                    continue;
                }

                // 处理字符串：必须是 "key" 格式，包含转义处理
                if (current == '\"')
                {
                    index++; // 跳过开头的引号
                    while (true)
                    {
                        // Hitting the end inside a string means the rest of the string is still in
                        // transit, so the text is reported incomplete.
                        if (index >= json.Length) return false; // 字符串未闭合，数据不完整
                        char c = json[index];
                        if (c == '\"') // 遇到结束引号，跳出循环
                        {
                            index++;
                            break;
                        }
                        // 处理转义符：跳过被转义的字符（如 \" 或 \\）
                        if (c == '\\') index++;
                        index++;
                    }
                    continue;
                }

                // 处理括号：左括号入栈，右括号检查是否与栈顶匹配
                if (current == '{' || current == '[')
                {
                    stack.Push(current);
                    index++;
                }
                else if (current == '}' || current == ']')
                {
                    // 栈为空时，右括号无匹配左括号，JSON 无效
                    if (stack.Count == 0)
                        return false;

                    char lastBracket = stack.Pop();
                    // 括号不匹配（如 ] 匹配 {），JSON 无效
                    if ((current == '}' && lastBracket != '{') || (current == ']' && lastBracket != '['))
                        return false;

                    index++;
                }
                // 处理合法JSON分隔符和值（包括 true/false/null）
                else if (":,tfntruefalsenull-+E0123456789.".Contains(current.ToString()))
                {
                    // Only single characters are checked, not token order. The set admits the
                    // letters of true, false and null plus E, signs, digits, '.', ':' and ','. So
                    // {"a":1e5} passes, while an unquoted word such as ok fails at 'o'.
                    index++;
                }
                else
                {
                    // 出现非法字符，JSON 无效
                    return false;
                }
            }

            // 栈为空表示括号完全匹配，JSON 完整
            return stack.Count == 0;

        }



        // 核心：连接TCP服务器（启动后台接收线程）
        public void InitPort(string ipAddress, int port)
        {
            if (string.IsNullOrWhiteSpace(ipAddress)) throw new ArgumentNullException(nameof(ipAddress), "服务器IP不能为空");
            // 0 and 65536 throw; 1 through 65535 are accepted.
            if (port <= 0 || port > 65535) throw new ArgumentException("端口号必须在1-65535之间", nameof(port));
            if (IsOpen) throw new InvalidOperationException($"TCP已连接到{ipAddress}:{port}，请勿重复调用");

            ClosePort(); // 释放已断开的旧连接
            _tcpClient = new TcpClient();
            // These 500 ms socket timeouts bound blocking reads and writes on the stream, so a
            // stalled Write in the send methods throws instead of blocking indefinitely.
            _tcpClient.ReceiveTimeout = 500;
            _tcpClient.SendTimeout = 500;

            try
            {
                // 连接TCP服务器
                _tcpClient.Connect(ipAddress, port);
                // The receiver task starts only after the stream exists and the queues are
                // emptied, because its loop returns at once while _networkStream is null.
                _networkStream = _tcpClient.GetStream();

                // 清空缓冲区
                lock (_lockObj)
                {
                    _ReceiveBuffer.Clear();
                    _autoReceiveBuffer.Clear();
                }

                // 启动后台接收线程
                Task.Run(() => NetworkDataReceived());
            }
            catch (Exception ex)
            {
                // Closing and nulling both references leaves IsOpen false, so InitPort can be
                // called again.
                _networkStream?.Close();
                _tcpClient?.Close();
                _networkStream = null;
                _tcpClient = null;
                throw new InvalidOperationException($"TCP连接{ipAddress}:{port}失败：{ex.Message}", ex);
            }
        }

        // 全局数据接收事件 - 只接收数据，不做解析
        private void NetworkDataReceived()
        {
            // Runs on the pool thread started by InitPort and is the only reader of the stream.
            // Every pass, with or without data, ends in a 10 ms sleep. It stops when the client is
            // no longer connected, the object is disposed, the stream is null, or any exception
            // occurs; only another InitPort starts it again.
            while (IsOpen && !_disposed)
            {
                try
                {
                    if (_networkStream == null || !_tcpClient.Connected)
                        return;

                    // 有数据可读时接收
                    if (_networkStream.DataAvailable)
                    {
                        // Available is the count the socket has already buffered, so this Read
                        // normally returns without waiting; bytesRead still bounds the copies
                        // because it may be smaller.
                        byte[] buffer = new byte[_tcpClient.Available];
                        int bytesRead = _networkStream.Read(buffer, 0, buffer.Length);

                        if (bytesRead > 0)
                        {
                            // 写入全局缓冲区（加锁保证线程安全）
                            lock (_lockObj)
                            {

                                // Enqueueing under the lock keeps a concurrent clear or dequeue
                                // from seeing half a chunk.
                                if (rev_work_mode == TcpReceiveMode.SendWaitReceive)
                                {
                                    // 直接放入全局接收缓冲区
                                    for (int i = 0; i < bytesRead; i++)
                                    {
                                        _ReceiveBuffer.Enqueue(buffer[i]);
                                    }
                                }
                                else
                                {
                                    byte[] _data = new byte[bytesRead];
                                    Array.Copy(buffer, _data, bytesRead);

                                    long _timestap = getCurTimeStap();
                                    AutoReceiveData _rev = new AutoReceiveData();
                                    _rev.receiveData = _data;
                                    _rev.timestap = _timestap;
                                    _autoReceiveBuffer.Enqueue(_rev);
                                }
                            }

                            // 发送信号，唤醒阻塞的同步方法
                            _receiveEvent.Set();
                        }
                    }

                    // 防止CPU空转
                    Thread.Sleep(10);
                }
                catch (Exception)
                {
                    // 连接断开/异常，退出线程
                    return;
                }
            }
        }

        // 从全局缓冲区读取指定长度数据
        private byte[] ReadFromGlobalBuffer(int length)
        {
            // Returns exactly length bytes or null; e.g. length 4 with 6 queued removes 4 and
            // leaves 2, while 3 queued removes nothing.
            lock (_lockObj)
            {
                if (_ReceiveBuffer.Count < length)
                    return null;

                byte[] result = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    result[i] = _ReceiveBuffer.Dequeue();
                }
                return result;
            }
        }
        // 同步发送→接收（核心方法，适配你的业务逻辑）
        public byte[] SendAndWaitForResponse(byte[] sendData, int expectedLength, int timeoutMilliseconds)
        {
            if (!IsOpen) throw new InvalidOperationException("TCP未连接");
            isForcedStop=false;
            // 重置信号
            _receiveEvent.Reset();

            // 清空全局缓冲区
            lock (_lockObj)
            {
                // Bytes that arrive between this clear and the mode switch below still go to
                // _autoReceiveBuffer, not to the reply.
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }
            // Switched before the write so the receiver files the reply into _ReceiveBuffer even
            // if it arrives immediately.
            rev_work_mode = TcpReceiveMode.SendWaitReceive;
            // 发送数据
            _networkStream.Write(sendData, 0, sendData.Length);

            // 循环等待数据（兼容强制退出）
            DateTime start = DateTime.Now;
            // The deadline starts after Write returns, so time spent writing does not count
            // against timeoutMilliseconds.
            while ((DateTime.Now - start).TotalMilliseconds < timeoutMilliseconds)
            {
                // 检查是否被强制退出
                if (isForcedStop)
                {
                    break; // 立即退出等待循环
                }

                // 等待数据信号（极小超时）
                if (_receiveEvent.WaitOne(1))
                {
                    // 检查全局缓冲区是否有足够数据
                    byte[] data = ReadFromGlobalBuffer(expectedLength);
                    if (data != null)
                    {
                        // Bytes beyond expectedLength stay in _ReceiveBuffer until the next
                        // request clears them.
                        rev_work_mode = TcpReceiveMode.ListenOnly;
                        return data;
                    
                    }
                }
            }

            // Timeout and forced stop both end here with the same exception type.
            rev_work_mode = TcpReceiveMode.ListenOnly;

            // 接收超时
            throw new TimeoutException($"接收超时：预期{expectedLength}字节");
        }

        /// <summary>
        /// Returns the first accumulated text that IsCompleteJson accepts. Bytes after the closing
        /// bracket in the same chunk are part of the decoded text, so a trailing newline passes,
        /// but the start of a second object keeps the check failing until that object also closes.
        /// </summary>
        public string SendAndWaitForJsonResponse(byte[] sendData, int timeoutMilliseconds)
        {
            if (!IsOpen) throw new InvalidOperationException("TCP未连接");
            // A null or empty payload is rejected before anything is cleared or sent.
            if (sendData == null || sendData.Length == 0) throw new ArgumentNullException(nameof(sendData));

            isForcedStop = false;
            // 重置信号
            _receiveEvent.Reset();

            // 清空全局缓冲区
            lock (_lockObj)
            {
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }
            rev_work_mode = TcpReceiveMode.SendWaitReceive;
            // 发送数据
            _networkStream.Write(sendData, 0, sendData.Length);
            // Kept outside the loop so each signal appends to what came before; the timeout
            // message decodes whatever was collected.
            List<byte> receiveBytes = new List<byte>();
            // 循环等待数据（兼容强制退出）
            DateTime start = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < timeoutMilliseconds)
            {
                // 检查是否被强制退出
                if (isForcedStop)
                {
                    break; // 立即退出等待循环
                }

                // 等待数据信号（极小超时）
                if (_receiveEvent.WaitOne(1))
                {
                    // 检查全局缓冲区是否有足够数据
                    lock (_lockObj)
                    {
                        while (_ReceiveBuffer.Count > 0)
                        {
                            receiveBytes.Add(_ReceiveBuffer.Dequeue());
                        }
                    }
                    string receiveJson = _encoding.GetString(receiveBytes.ToArray());
                    if (IsCompleteJson(receiveJson))
                    {
                        rev_work_mode = TcpReceiveMode.ListenOnly;
                        return receiveJson;
                    }
                }
            }

            rev_work_mode = TcpReceiveMode.ListenOnly;

            // 接收超时
            throw new TimeoutException($"JSON接收超时：{_encoding.GetString(receiveBytes.ToArray())}");
        }
        // 异步发送（回调方式）
        public void SendAsync(byte[] sendData, int expectedLength, int timeoutMilliseconds, Action<byte[], Exception> callback)
        {
            // The callback runs on a pool thread once the exchange finishes, not on the caller's
            // thread.
            Task.Run(() =>
            {
                try
                {
                    byte[] response;
                    // Holding _sendLock for the whole exchange makes concurrent async requests
                    // wait behind each other.
                    lock (_sendLock) response = SendAndWaitForResponse(sendData, expectedLength, timeoutMilliseconds);
                    callback?.Invoke(response, null);
                }
                catch (Exception ex)
                {
                    callback?.Invoke(null, ex);
                }
            });
        }
        /// <summary>
        /// Shares _sendLock with SendAsync, so byte and JSON requests made through the async
        /// methods never overlap.
        /// </summary>
        public void SendJsonAsync(byte[] sendData, int timeoutMilliseconds, Action<string, Exception> callback)
        {
            Task.Run(() =>
            {
                try
                {
                    string res;
                    lock (_sendLock) res = SendAndWaitForJsonResponse(sendData, timeoutMilliseconds);
                    callback?.Invoke(res, null);
                }
                catch (Exception ex)
                {
                    callback?.Invoke(null, ex);
                }
            });
        }

        // 清空接收缓冲区
        public void ClearReceiveBuffer()
        {
            // Affects only the reply queue; listen-mode chunks are untouched.
            lock (_lockObj)
            {
                _ReceiveBuffer.Clear();
            }
        }
        public AutoReceiveData[] GetReceiveBuffer()
        {
            // Removes and returns all listen-mode chunks oldest first; it returns an empty array
            // when none are stored.
            lock (_lockObj) // 加锁保证数据一致性
            {
                AutoReceiveData[] dataArray = new AutoReceiveData[_autoReceiveBuffer.Count];
                // 逐个出队填充数组
                for (int i = 0; i < dataArray.Length; i++)
                {
                    dataArray[i] = _autoReceiveBuffer.Dequeue();
                }
                return dataArray; // 返回带总长度信息的数组
            }
        }


        // 关闭连接
        public bool ClosePort()
        {
            // Connected is false once the peer has dropped, so the stream and socket are still
            // closed here unless the link was never opened.
            if (_tcpClient == null) return true;
            try
            {
                lock (_lockObj)
                {
                    _receiveEvent.Set(); // 唤醒阻塞的等待线程
                    // After the stream and client close, the receiver task stops at its next
                    // connected check or through its catch.
                    _networkStream?.Close();
                    _tcpClient?.Close();
                    _ReceiveBuffer.Clear();
                    _autoReceiveBuffer.Clear();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        // IDisposable实现
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call returns here, so disposing twice is harmless.
            if (_disposed) return;

            // With disposing false (the finalizer) nothing is released; only the flag is set,
            // which also makes a still-running receiver loop exit at its next check.
            if (disposing)
            {
                ClosePort();
                _networkStream?.Dispose();
                _tcpClient?.Dispose();
                _receiveEvent?.Dispose();
            }

            _disposed = true;
        }

        // 析构函数
        ~CommTcpClient()
        {
            Dispose(false);
        }
    }
}
