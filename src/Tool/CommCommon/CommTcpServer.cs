/*
 * Runs a TCP server. InitPort listens on all local interfaces and starts a thread that accepts
 * clients, keeping each TcpClient and its stream under one "IP:port" key and giving each client
 * its own polling receive thread. While a send-and-wait call has bound a client in SendWaitReceive
 * mode, that client's bytes go to the byte queue the call reads. All other chunks become
 * timestamped items for GetReceiveBuffer. The send-and-wait methods set the mode, write, and poll
 * until enough bytes or bracket-balanced JSON arrive, then restore ListenOnly.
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
    /// TCP服务端通信类，支持高并发客户端连接，复用串口类的接收逻辑
    /// </summary>
    public class CommTcpServer : IDisposable
    {
        // 核心成员（新增客户端管理字典）
        private TcpListener _tcpListener;
        /// <summary>
        /// Both dictionaries use the key RemoteEndPoint.ToString() and are changed together under
        /// _lockObj.
        /// </summary>
        private readonly Dictionary<string, TcpClient> _clientDict = new Dictionary<string, TcpClient>(); // 客户端连接字典
        private readonly Dictionary<string, NetworkStream> _streamDict = new Dictionary<string, NetworkStream>(); // 客户端流字典
        /// <summary>
        /// A receive thread sets this after each chunk it stores, and the send-and-wait loops wait
        /// on it in 1 ms slices. Because it is auto-reset, one Set wakes one wait.
        /// </summary>
        private readonly AutoResetEvent _receiveEvent = new AutoResetEvent(false);
        /// <summary>
        /// Guards both dictionaries and both receive queues; every method that reads or changes
        /// them takes this lock.
        /// </summary>
        private readonly object _lockObj = new object();
        private readonly object _sendLock = new object(); // 异步发送依次进行，不共用接收缓冲区和工作模式
        private Thread _listenThread; // 监听客户端连接线程
        private Encoding _encoding = Encoding.UTF8;
        private bool _disposed = false;

        /// <summary>
        /// Read by each receive thread to route incoming bytes. The waiting methods set it to
        /// SendWaitReceive for one call and put it back to ListenOnly when they finish with a
        /// result or a timeout.
        /// </summary>
        public TcpReceiveMode rev_work_mode = TcpReceiveMode.ListenOnly;
        /// <summary>
        /// Works together with the mode: bytes go to _ReceiveBuffer only when the mode is
        /// SendWaitReceive and this ID matches the sending client.
        /// </summary>
        private string _currentClientId = null; // 主动发送时绑定的客户端ID

        // 复用串口的全局接收缓冲区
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
        /// TCP服务端监听状态
        /// </summary>
        public bool IsOpen => _isListening;
        /// <summary>
        /// Set to true once the listener has started and to false by StopListen; the accept and
        /// receive loops check it on every pass to know when to quit.
        /// </summary>
        private bool _isListening = false;

        /// <summary>
        /// 当前监听的端口号
        /// </summary>
        public int ListenPort { get; private set; }

        /// <summary>
        /// 当前在线客户端数量
        /// </summary>
        public int ClientCount
        {
            get
            {
                lock (_lockObj)
                {
                    return _clientDict.Count;
                }
            }
        }

        public Encoding Encoding
        {
            get => _encoding;
            set => _encoding = value ?? Encoding.UTF8;
        }

        /// <summary>
        /// 获取所有在线客户端ID（IP:Port格式）
        /// </summary>
        public string[] OnlineClients
        {
            get
            {
                lock (_lockObj)
                {
                    return new List<string>(_clientDict.Keys).ToArray();
                }
            }
        }

        /// <summary>
        /// 获取当前的时间戳 (毫秒级)
        /// </summary>
        public long getCurTimeStap()
        {
            // Returns whole milliseconds since the Unix epoch, computed from UtcNow so the local
            // time zone has no effect. For example, 1.5 s past the epoch gives 1500. The value
            // stamps each auto-received item.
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
            // Checks only that brackets balance and nest correctly and that strings close; values
            // themselves are not parsed. Trace: {"a":[1,2]} pushes {, skips the string, pushes [,
            // then pops [ and {, ending with an empty stack, so it returns true. {"a":1 leaves {
            // on the stack and returns false. Null, empty or whitespace input returns false.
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
                        // Inside a string, a backslash moves one extra step, so the escaped quote
                        // in "a\"b" does not end the string.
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
                    // A string that never closes returns false above, until more data arrives.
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
                    // Outside strings, only separators, digits, sign, dot, E and the letters of
                    // true, false and null pass; any other character makes the text count as
                    // incomplete.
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
        /// 初始化并启动TCP监听
        /// </summary>
        /// <param name="port">监听端口（1-65535）</param>
        public void InitPort(int port)
        {
            // Port 0 is rejected here, so the server always listens on the port it was given.
            if (port <= 0 || port > 65535)
                throw new ArgumentException("端口号必须在1-65535之间", nameof(port));
            if (_isListening)
                throw new InvalidOperationException($"TCP服务端已监听端口{port}，请勿重复调用");

            ListenPort = port;

            try
            {
                // 初始化TCP监听
                _tcpListener = new TcpListener(IPAddress.Any, port);
                // IPAddress.Any accepts connections on every local interface. Start throws if the
                // port is already bound, which lands in the catch below.
                _tcpListener.Start();
                // The flag must be true before the thread starts, otherwise ListenClientConnect
                // would see false and exit at once.
                _isListening = true;

                // 清空缓冲区
                lock (_lockObj)
                {
                    _ReceiveBuffer.Clear();
                    _autoReceiveBuffer.Clear();
                }

                // 启动监听线程（持续接收客户端连接）
                _listenThread = new Thread(ListenClientConnect)
                {
                    IsBackground = true,
                    Name = "TcpServer_ListenThread"
                };
                _listenThread.Start();
            }
            catch (Exception ex)
            {
                // StopListen clears the flag and stops the listener, so a failed start leaves
                // nothing running; the cause is kept as InnerException.
                StopListen();
                throw new InvalidOperationException($"TCP服务端监听端口{port}失败：{ex.Message}", ex);
            }
        }

        /// <summary>
        /// 监听客户端连接
        /// </summary>
        private void ListenClientConnect()
        {
            // Blocks in AcceptTcpClient on the background thread. When StopListen stops the
            // listener, the pending accept throws, and the catch then sees the flag off and breaks
            // out of the loop.
            while (_isListening)
            {
                try
                {
                    // 接受客户端连接（阻塞方法，仅监听线程执行）
                    TcpClient client = _tcpListener.AcceptTcpClient();
                    // The remote IP:port string becomes the key that every other method uses to
                    // address this client.
                    string clientId = client.Client.RemoteEndPoint.ToString();

                    lock (_lockObj)
                    {
                        // 若客户端已存在（重连），先关闭旧连接
                        if (_clientDict.ContainsKey(clientId))
                        {
                            // A new connection from the same endpoint replaces the old entry, and
                            // the old TcpClient is closed first.
                            _clientDict[clientId].Close();
                            _clientDict.Remove(clientId);
                            _streamDict.Remove(clientId);
                        }

                        // 将新客户端加入字典
                        _clientDict.Add(clientId, client);
                        _streamDict.Add(clientId, client.GetStream());
                    }

                    // 为每个客户端启动独立的接收线程
                    Thread receiveThread = new Thread(ReceiveClientData)
                    {
                        IsBackground = true,
                        Name = $"TcpClient_Receive_{clientId}"
                    };
                    // The receive thread is given the key rather than the client and looks the
                    // client up again on every pass, so removing the key ends that thread.
                    receiveThread.Start(clientId);
                }
                catch
                {
                    // 停止监听时退出循环；单次接受失败（如握手中被重置）继续监听
                    if (!_isListening) break;
                }
            }
        }

        /// <summary>
        /// 接收指定客户端的数据
        /// </summary>
        /// <param name="obj">客户端ID</param>
        private void ReceiveClientData(object obj)
        {
            // Polls one client every 10 ms until the server stops, the key disappears, the peer
            // closes, or a read fails. The cleanup after the loop closes and removes the client if
            // its key is still present.
            string clientId = obj as string;

            while (_isListening)
            {
                TcpClient client;
                NetworkStream stream;
                // The lookups happen under the lock but the stream is read outside it, so a read
                // does not block other threads that need the dictionaries.
                lock (_lockObj)
                {
                    if (!_clientDict.ContainsKey(clientId))
                    {
                        break; // 客户端已断开，退出接收线程
                    }
                    client = _clientDict[clientId];
                    stream = _streamDict[clientId];
                }

                if (client == null || !client.Connected || stream == null)
                {
                    // 客户端断开，移除字典并退出
                    lock (_lockObj)
                    {
                        client?.Close();
                        _clientDict.Remove(clientId);
                        _streamDict.Remove(clientId);
                    }
                    break;
                }

                try
                {
                    if (stream.DataAvailable)
                    {
                        // The buffer is sized to what has arrived so far. Read can still return
                        // fewer bytes, so only len bytes are used below.
                        byte[] readBuffer = new byte[client.Available];
                        int len = stream.Read(readBuffer, 0, readBuffer.Length);

                        if (len > 0)
                        {
                            lock (_lockObj)
                            {
                                // 【核心修改】两种模式区分处理
                                if (rev_work_mode == TcpReceiveMode.SendWaitReceive && _currentClientId == clientId)
                                {
                                    // 判断1：主动发送模式 + 当前客户端 → 原缓冲区（和串口Answer完全一致）
                                    for (int i = 0; i < len; i++)
                                    {
                                        // The bound client's bytes from any number of reads join
                                        // one queue, so a reply split across reads is reassembled
                                        // before the waiting call takes it.
                                        _ReceiveBuffer.Enqueue(readBuffer[i]);
                                    }
                                }
                                else
                                {
                                    // 判断2：持续模式（无论哪个客户端） → 自动保存区（和串口持续模式一致）
                                    byte[] receiveData = new byte[len];
                                    Array.Copy(readBuffer, receiveData, len);
                                    AutoReceiveData recvItem = new AutoReceiveData
                                    {
                                        receiveData = receiveData,
                                        timestap = getCurTimeStap()
                                    };
                                    _autoReceiveBuffer.Enqueue(recvItem);
                                }
                            }
                            // Set after the lock is released, waking a waiting send call to check
                            // the queue; chunks stored in ListenOnly mode also set it.
                            _receiveEvent.Set();
                        }
                    }
                    else if (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0)
                    {
                        // Readable with nothing to read: the client closed its end.
                        break;
                    }
                    // The sleep keeps the loop from spinning, at the cost of up to about 10 ms
                    // before new data is seen.
                    Thread.Sleep(10);
                }
                catch
                {
                    // Any read error ends this client's thread; the cleanup after the loop closes
                    // and drops its entries.
                    break;
                }
            }

            // 客户端断开，清理资源
            lock (_lockObj)
            {
                if (_clientDict.ContainsKey(clientId))
                {
                    _clientDict[clientId].Close();
                    _clientDict.Remove(clientId);
                    _streamDict.Remove(clientId);
                }
            }
        }

        /// <summary>
        /// 从全局接收缓冲区读取指定长度（和串口方法完全一致）
        /// </summary>
        private byte[] ReadFromGlobalBuffer(int length)
        {
            lock (_lockObj)
            {
                // Returns null until at least length bytes are queued, then takes exactly that
                // many from the front. With length 21, 15 queued bytes give null; after 10 more
                // arrive, 21 are returned and 4 stay queued.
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
        /// 向指定客户端发送数据并等待响应（和串口接口完全一致）
        /// </summary>
        /// <param name="clientId">客户端ID（IP:Port格式）</param>
        /// <param name="sendData">发送的字节数组</param>
        /// <param name="expectedLength">预期返回的字节长度</param>
        /// <param name="timeoutMilliseconds">超时时间（毫秒）</param>
        /// <returns>接收到的字节数组</returns>
        public byte[] SendAndWaitForResponse(string clientId, byte[] sendData, int expectedLength, int timeoutMilliseconds)
        {
            // The checks here and in GetClientStream throw before any shared state is changed.
            if (!_isListening)
                throw new InvalidOperationException("TCP服务端未启动监听");
            if (string.IsNullOrEmpty(clientId))
                throw new ArgumentNullException(nameof(clientId));

            // 获取目标客户端流
            NetworkStream stream = GetClientStream(clientId);

            // The flag, the event and both queues are reset, and the mode is switched, before the
            // write. This keeps leftovers from being taken as the reply and routes a fast reply to
            // _ReceiveBuffer; any unread continuous items are discarded.
            isForcedStop = false;
            _receiveEvent.Reset();
            _currentClientId = clientId; // 绑定当前客户端（主动发送关键）

            // 清空上次数据
            lock (_lockObj)
            {
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }

            // 切换主动发送模式
            rev_work_mode = TcpReceiveMode.SendWaitReceive;

            // 发送数据到指定客户端
            stream.Write(sendData, 0, sendData.Length);

            // Timing starts after the write. Each pass waits at most 1 ms, so an isForcedStop set
            // from another thread is noticed quickly, and a forced stop still ends in the
            // TimeoutException below.
            DateTime start = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < timeoutMilliseconds)
            {
                if (isForcedStop)
                {
                    break; // 强制停止退出循环
                }

                if (_receiveEvent.WaitOne(1))
                {
                    // A signal that brings too few bytes gives null and the loop keeps waiting.
                    // With expectedLength 21 and chunks of 8 and 13 bytes, the second signal
                    // returns all 21.
                    byte[] result = ReadFromGlobalBuffer(expectedLength);
                    if (result != null)
                    {
                        // 恢复监听模式
                        rev_work_mode = TcpReceiveMode.ListenOnly;
                        _currentClientId = null;
                        return result;
                    }
                }
            }

            // 超时/强制停止，恢复模式
            rev_work_mode = TcpReceiveMode.ListenOnly;
            // Both the timeout and a forced stop end up here; they restore ListenOnly and unbind
            // the client before throwing.
            _currentClientId = null;
            throw new TimeoutException($"接收超时：客户端{clientId} | 预期{expectedLength}字节");
        }

        /// <summary>
        /// 【核心新增】发送数据并等待完整JSON响应（TCP专属）
        /// </summary>
        /// <param name="clientId">客户端ID（IP:Port格式）</param>
        /// <param name="sendData">发送的字节数组</param>
        /// <param name="timeoutMilliseconds">超时时间（毫秒）</param>
        /// <returns>完整的JSON字符串（按当前编码解码）</returns>
        public string SendAndWaitForJsonResponse(string clientId, byte[] sendData, int timeoutMilliseconds)
        {
            // Sets up the same way as SendAndWaitForResponse, but the reply length need not be
            // known: the call ends when the accumulated text is bracket-balanced JSON.
            if (!_isListening)
                throw new InvalidOperationException("TCP服务端未启动监听");
            if (string.IsNullOrEmpty(clientId))
                throw new ArgumentNullException(nameof(clientId));
            if (sendData == null || sendData.Length == 0)
                throw new ArgumentNullException(nameof(sendData));

            // 获取目标客户端流
            NetworkStream stream = GetClientStream(clientId);

            isForcedStop = false;
            _receiveEvent.Reset();
            _currentClientId = clientId; // 绑定当前客户端

            // 清空上次数据
            lock (_lockObj)
            {
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }

            // 切换主动发送模式
            rev_work_mode = TcpReceiveMode.SendWaitReceive;

            // 发送数据到指定客户端
            stream.Write(sendData, 0, sendData.Length);

            // Holds every byte received during this call; each signal drains the whole queue into
            // it.
            List<byte> jsonDataBuffer = new List<byte>();
            DateTime start = DateTime.Now;

            while ((DateTime.Now - start).TotalMilliseconds < timeoutMilliseconds)
            {
                if (isForcedStop)
                {
                    break; // 强制停止退出循环
                }

                if (_receiveEvent.WaitOne(1))
                {
                    // 读取当前缓冲区所有数据
                    lock (_lockObj)
                    {
                        while (_ReceiveBuffer.Count > 0)
                        {
                            jsonDataBuffer.Add(_ReceiveBuffer.Dequeue());
                        }
                    }

                    // 转换为字符串并校验JSON完整性
                    string currentJson = _encoding.GetString(jsonDataBuffer.ToArray());
                    // The whole buffer is decoded again each time, so a multi-byte character split
                    // across two reads decodes correctly once both halves are in. For example,
                    // {"t":1 gives false, then adding } gives true.
                    if (IsCompleteJson(currentJson))
                    {
                        // 恢复监听模式
                        rev_work_mode = TcpReceiveMode.ListenOnly;
                        _currentClientId = null;
                        return currentJson;
                    }
                }
            }

            // 超时/强制停止，恢复模式
            rev_work_mode = TcpReceiveMode.ListenOnly;
            _currentClientId = null;
            throw new TimeoutException($"JSON接收超时：客户端{clientId} | {jsonDataBuffer.Count}字节");
        }

        /// <summary>
        /// 获取指定客户端的网络流（校验客户端是否在线）
        /// </summary>
        private NetworkStream GetClientStream(string clientId)
        {
            // Checks presence and Connected under the lock and returns the stored stream; writes
            // to it happen outside the lock.
            lock (_lockObj)
            {
                if (!_clientDict.ContainsKey(clientId))
                    throw new KeyNotFoundException($"客户端{clientId}不在线");
                if (!_clientDict[clientId].Connected)
                {
                    // Closes and removes the dead entry here; its receive thread will then find the
                    // key gone and exit.
                    _clientDict[clientId].Close();
                    _clientDict.Remove(clientId);
                    _streamDict.Remove(clientId);
                    throw new InvalidOperationException($"客户端{clientId}已断开连接");
                }
                return _streamDict[clientId];
            }
        }

        /// <summary>
        /// 异步发送并等待响应（和串口接口完全一致）
        /// </summary>
        public void SendAsync(string clientId, byte[] sendData, int expectedLength, int timeoutMilliseconds, Action<byte[], Exception> callback)
        {
            // Returns at once and runs the work on a thread-pool thread. Holding _sendLock keeps
            // two async requests from clearing each other's queue or switching the mode mid-wait.
            // The callback gets (result, null) or (null, exception) on that thread.
            Task.Run(() =>
            {
                try
                {
                    byte[] result;
                    lock (_sendLock) result = SendAndWaitForResponse(clientId, sendData, expectedLength, timeoutMilliseconds);
                    callback?.Invoke(result, null);
                }
                catch (Exception ex)
                {
                    callback?.Invoke(null, ex);
                }
            });
        }

        /// <summary>
        /// 【核心新增】 异步发送并等待JSON完整响应（TCP专属）
        /// </summary>
        public void SendJsonAsync(string clientId, byte[] sendData, int timeoutMilliseconds, Action<string, Exception> callback)
        {
            // JSON counterpart of SendAsync; both use _sendLock, so a byte request and a JSON
            // request also wait for each other.
            Task.Run(() =>
            {
                try
                {
                    string result;
                    lock (_sendLock) result = SendAndWaitForJsonResponse(clientId, sendData, timeoutMilliseconds);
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
            // Drains the queue: each item is returned once, oldest first, and an empty array comes
            // back when nothing has arrived since the last call.
            lock (_lockObj)
            {
                AutoReceiveData[] ret = new AutoReceiveData[_autoReceiveBuffer.Count];
                for (int loop = 0; loop < ret.Length; loop++)
                {
                    ret[loop] = _autoReceiveBuffer.Dequeue();
                }
                return ret;
            }
        }

        /// <summary>
        /// 停止监听并关闭所有客户端
        /// </summary>
        private void StopListen()
        {
            // Clearing the flag first makes the accept and receive loops exit on their next check.
            // Errors from closing any one stream or client are ignored so the rest still close.
            _isListening = false;

            lock (_lockObj)
            {
                // 关闭所有客户端流
                foreach (NetworkStream stream in _streamDict.Values)
                {
                    try
                    {
                        stream?.Close();
                    }
                    catch
                    {
                    }
                }

                // 关闭所有客户端连接
                foreach (TcpClient client in _clientDict.Values)
                {
                    try
                    {
                        client?.Close();
                        client?.Dispose();
                    }
                    catch
                    {
                    }
                }

                _clientDict.Clear();
                _streamDict.Clear();
            }

            // 关闭监听
            try
            {
                _tcpListener?.Stop();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 关闭TCP服务端并释放资源
        /// </summary>
        public bool ClosePort()
        {
            if (!_isListening) return true;

            try
            {
                lock (_lockObj)
                {
                    // Setting the event wakes a waiting send call, which still ends through its
                    // own checks. StopListen takes _lockObj again, which Monitor allows because
                    // its locks are reentrant on the same thread.
                    _receiveEvent.Set();
                    StopListen();

                    _ReceiveBuffer.Clear();
                    _autoReceiveBuffer.Clear();
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("TCP服务端关闭异常：" + ex.Message);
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
            // The flag makes repeated Dispose calls do nothing; the finalizer passes false and
            // only marks the object disposed.
            if (_disposed) return;

            if (disposing)
            {
                ClosePort();
                _tcpListener?.Server?.Close();
                _receiveEvent?.Dispose();
            }

            _disposed = true;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CommTcpServer()
        {
            Dispose(false);
        }
    }
}
