/*
 * Wraps a serial port for two kinds of receiving: request/response exchanges, and background
 * listening. Both share one receive handler. The DataReceived handler drains the available bytes
 * and routes them by rev_work_mode: in SendWaitReceive they go to a flat byte queue that the
 * send-and-wait methods read, and in other modes each chunk goes, stamped with UTC milliseconds,
 * to a second queue that GetReceiveBuffer drains. The send-and-wait methods clear both queues,
 * switch to SendWaitReceive, write, and then poll a signal every millisecond until enough bytes or
 * complete-looking JSON arrive; they switch back to ListenOnly on success or timeout. InitPort
 * must succeed before sending, all queue access holds _lockObj, and the async wrappers take turns
 * on _sendLock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WeatherSensor_Pro.Tool.CommCommon
{
    public class CommSerial : IDisposable
    {
        /// <summary>
        /// Another thread can set this to end a pending send-and-wait early. Each send-and-wait
        /// resets it to false on entry, so a stop requested before the call is discarded. A stopped
        /// wait ends with the same TimeoutException as an expired one.
        /// </summary>
        public bool isForcedStop = false;
        public SerialPort _serialPort;
        /// <summary>
        /// The handler sets this after every chunk, in either mode. Each successful WaitOne
        /// consumes one signal, so the waiting loops re-check the buffer only when new bytes have
        /// arrived.
        /// </summary>
        private readonly AutoResetEvent _receiveEvent = new AutoResetEvent(false);
        /// <summary>
        /// Guards both queues; the handler holds it for the whole read-and-enqueue, so a reader
        /// never sees half a chunk.
        /// </summary>
        private readonly object _lockObj = new object();
        private readonly object _sendLock = new object(); // 异步发送依次进行，不共用接收缓冲区和工作模式
        private Encoding _encoding = Encoding.UTF8;
        private bool _disposed = false;
        /// <summary>
        /// Decides where the handler puts bytes: SendWaitReceive feeds _ReceiveBuffer, NoReceive
        /// leaves them unread, and any other value stores timestamped chunks in _autoReceiveBuffer.
        /// </summary>
        public SerialReceiveMode rev_work_mode = SerialReceiveMode.ListenOnly;
        private readonly Queue<byte> _ReceiveBuffer = new Queue<byte>();//用于主动发数据
        private readonly Queue<AutoReceiveData> _autoReceiveBuffer = new Queue<AutoReceiveData>();//用于自动接收数据

        public bool IsOpen => _serialPort != null && _serialPort.IsOpen;
        public string PortName => _serialPort?.PortName ?? string.Empty;

        public Encoding Encoding
        {
            get => _encoding;
            // Assigning null falls back to UTF-8; the encoding is used only to decode replies in
            // SendAndWaitForJsonResponse.
            set => _encoding = value ?? Encoding.UTF8;

        }
        /// <summary>
        /// Returns milliseconds since the Unix epoch in UTC for stamping listen-mode chunks; the
        /// long cast drops any sub-millisecond fraction.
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

        /// <summary>
        /// Returns the port names the system reports, which can be passed as portName to InitPort.
        /// </summary>
        public static string[] GetAvailablePorts() => SerialPort.GetPortNames();
        /// <summary>
        /// Performs only a shallow completeness check: strings are skipped with escape handling,
        /// and brackets must pair up. Any letter not in the allowed set returns false, while digits
        /// and separators are never validated. Text still inside an unclosed string is incomplete.
        /// </summary>
        public static bool IsCompleteJson(string json)
        {
            //判断字符串是否为完整Json字符串
            if (string.IsNullOrWhiteSpace(json)) return false;

            // Holds open brackets still waiting for their closers; a leftover entry at the end
            // means the text is cut off, e.g. {"a":1 leaves '{' and returns false.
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
                        // Reaching the end inside a string means more bytes are still due, e.g.
                        // {"k":"ab before its closing quote arrives.
                        if (index >= json.Length) return false; // 字符串未闭合，数据不完整
                        char c = json[index];
                        if (c == '\"') // 遇到结束引号，跳出循环
                        {
                            index++;
                            break;
                        }
                        // 处理转义符：跳过被转义的字符（如 \" 或 \\）
                        if (c == '\\') index++;
                        // With the escape skip above, a backslash consumes two characters, so \"
                        // inside a string does not end it; a lone trailing backslash pushes index
                        // past the end and the next pass returns false.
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

                    // Example: [1} pops '[' for '}', and the pairing check below rejects it.
                    char lastBracket = stack.Pop();
                    // 括号不匹配（如 ] 匹配 {），JSON 无效
                    if ((current == '}' && lastBracket != '{') || (current == ']' && lastBracket != '['))
                        return false;

                    index++;
                }
                // 处理合法JSON分隔符和值（包括 true/false/null）
                else if (":,tfntruefalsenull-+E0123456789.".Contains(current.ToString()))
                {
                    // A top-level scalar such as 42 or true also ends with an empty stack and
                    // counts as complete.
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

        #region 串口事件

        // 全局数据接收事件 - 只接收数据，不做解析
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // An event that arrives after closing or disposal returns here without touching the
            // port.
            if (!IsOpen || _disposed) return;
            // In NoReceive the bytes are not read, so they stay in the port's input buffer and are
            // picked up by a later event once another mode is set.
            if (rev_work_mode == SerialReceiveMode.NoReceive) return;
            lock (_lockObj)
            {
                try
                {
                    // 读取当前所有可用数据（一次性读完）
                    byte[] data = new byte[_serialPort.BytesToRead];
                    // Read may return fewer bytes than BytesToRead reported, so bytesRead, not
                    // data.Length, bounds the copies below.
                    int bytesRead = _serialPort.Read(data, 0, data.Length);

                    if (rev_work_mode == SerialReceiveMode.SendWaitReceive)
                    {
                        // 直接放入全局接收缓冲区
                        for (int i = 0; i < bytesRead; i++)
                        {
                            _ReceiveBuffer.Enqueue(data[i]);
                        }
                    }
                    else
                    {

                        // Copying into an exact-size array keeps each stored chunk free of unused
                        // trailing slots.
                        byte[]  _data = new byte[bytesRead];
                        long    _timestap;
                        // 转移接收的数据
                        for (int i = 0; i < bytesRead; i++)
                        {
                            _data[i] = data[i];                        
                        }

                        // The stamp is taken when the handler processes the chunk, so a chunk that
                        // held several messages gets one time.
                        _timestap = getCurTimeStap();
                        AutoReceiveData _rev = new AutoReceiveData();
                        _rev.receiveData = _data;
                        _rev.timestap = _timestap;
                        _autoReceiveBuffer.Enqueue(_rev);
                    }

                    // 发送信号，唤醒阻塞的同步方法
                    _receiveEvent.Set();
                }
                catch (Exception ex)
                {
                    // 串口已关闭时，捕获异常并退出线程
                    if (!IsOpen) return;
                    // While the port is still open, errors are only logged; the chunk is lost and
                    // no signal is raised for it.
                    Console.WriteLine("接收异常：" + ex.Message);
                }
            }
        }

        #endregion



        #region 核心方法
        /// <summary>
        /// Builds the port with the given settings and 500 ms read/write timeouts, and subscribes
        /// the handler before Open so the first incoming bytes are handled. It throws for a blank
        /// name, a non-positive baud rate or a port that is already open. If Open fails, it
        /// unsubscribes, disposes and nulls the port, then rethrows the error wrapped in
        /// InvalidOperationException.
        /// </summary>
        public void InitPort(
            string portName,
            int baudRate,
            int dataBits,
            Parity parity,
            StopBits stopBits,
            Handshake handshake = Handshake.None, // 通过默认参数实现可选
            bool rtsEnable = false,
            bool dtrEnable = false)
        {
            if (string.IsNullOrWhiteSpace(portName))
                throw new ArgumentNullException(nameof(portName), "串口名称不能为空");
            if (baudRate <= 0)
                throw new ArgumentException("波特率必须大于0", nameof(baudRate));
            if (IsOpen)
                throw new InvalidOperationException($"串口{portName}已初始化");

            _serialPort = new SerialPort
            {
                PortName = portName,
                BaudRate = baudRate,
                DataBits = dataBits,
                Parity = parity,
                StopBits = stopBits,
                Handshake = handshake,
                RtsEnable = rtsEnable,
                DtrEnable = dtrEnable,
                ReadTimeout = 500,
                WriteTimeout = 500,
                ReadBufferSize = 1024 * 10 // 增大接收缓冲区（10KB）
            };

            // 注册数据接收事件
            _serialPort.DataReceived += SerialPort_DataReceived;

            try
            {
                _serialPort.Open();
                // Only the reply queue is emptied here; chunks already in _autoReceiveBuffer are
                // kept.
                lock (_lockObj) // 加锁避免冲突
                {
                    _ReceiveBuffer.Clear();
                }
            }
            catch (Exception ex)
            {
                // Unbinding and nulling the failed port keeps IsOpen false, so InitPort can be
                // retried.
                _serialPort.DataReceived -= SerialPort_DataReceived;
                _serialPort.Dispose();
                _serialPort = null;
                throw new InvalidOperationException($"串口{portName}打开失败：{ex.Message}", ex);
            }
        }

        //读取_ReceiveBuffer中数据
        private byte[] ReadFromGlobalBuffer(int length)
        {
            // All-or-nothing: with length 8 and 5 queued bytes it returns null and leaves the 5 in
            // place; with 10 queued it returns the first 8 and the other 2 stay queued.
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

        /// <summary>
        /// Blocks the caller and returns exactly expectedLength bytes of the reply. Example:
        /// expectedLength 7 with a reply arriving as 4 and then 3 bytes fails the first check and
        /// succeeds on the second chunk's signal.
        /// </summary>
        public byte[] SendAndWaitForResponse(byte[] sendData, int expectedLength, int timeoutMilliseconds)
        {
            if (!IsOpen) throw new InvalidOperationException("串口未打开");
            isForcedStop = false;
            // 重置信号
            _receiveEvent.Reset();

            // 清空全局缓冲区（发送新数据前清空历史数据）
            lock (_lockObj)
            {
                // Unread listen-mode chunks are discarded here too, so fetch them with
                // GetReceiveBuffer before sending if they matter.
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }

            // The mode switches before Write, so a reply that arrives while writing is kept.
            rev_work_mode = SerialReceiveMode.SendWaitReceive;
            // 发送数据
            _serialPort.Write(sendData, 0, sendData.Length);
            // 等待数据
            DateTime start = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < timeoutMilliseconds)
            {
                // 检查是否被强制退出
                if (isForcedStop)
                {
                    break; // 立即退出等待循环
                }

                // （用极小超时代替无限等待，实现循环中断）
                if (_receiveEvent.WaitOne(1)) // 极小超时，避免 CPU 占用
                {
                    // 检查全局缓冲区是否有足够数据
                    byte[] data = ReadFromGlobalBuffer(expectedLength);
                    if (data != null)
                    {
                        // Returning to ListenOnly first means later unsolicited bytes go to
                        // _autoReceiveBuffer again.
                        rev_work_mode = SerialReceiveMode.ListenOnly;
                        return data;
                    }
                }
            }
            // Reached on timeout or forced stop; both end in the same TimeoutException.
            rev_work_mode = SerialReceiveMode.ListenOnly;
            // 接收超时，抛出异常
            throw new TimeoutException($"接收超时：预期{expectedLength}字节");
        }

        /// <summary>
        /// Sends, then collects reply bytes until the accumulated text passes IsCompleteJson and
        /// returns that decoded string. Unlike the byte variant, it rejects null or empty sendData,
        /// and its timeout message includes whatever partial text arrived.
        /// </summary>
        public string SendAndWaitForJsonResponse(byte[] sendData, int timeoutMilliseconds)
        {
            if (!IsOpen) throw new InvalidOperationException("串口未打开");
            if (sendData == null || sendData.Length == 0) throw new ArgumentNullException(nameof(sendData));

            isForcedStop = false;
            // 重置信号
            _receiveEvent.Reset();

            // 清空全局缓冲区（发送新数据前清空历史数据）
            lock (_lockObj)
            {
                _ReceiveBuffer.Clear();
                _autoReceiveBuffer.Clear();
            }

            rev_work_mode = SerialReceiveMode.SendWaitReceive;
            // 发送数据
            _serialPort.Write(sendData, 0, sendData.Length);
            // The list accumulates across signals and is decoded whole each time, so a multi-byte
            // character split between two chunks decodes correctly once its remaining bytes
            // arrive.
            List<byte> receiveBytes = new List<byte>();
            // 等待数据
            DateTime start = DateTime.Now;
            while ((DateTime.Now - start).TotalMilliseconds < timeoutMilliseconds)
            {
                // 检查是否被强制退出
                if (isForcedStop)
                {
                    break; // 立即退出等待循环
                }

                // （用极小超时代替无限等待，实现循环中断）
                if (_receiveEvent.WaitOne(1)) // 极小超时，避免 CPU 占用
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
                    // Example: chunks {"t":2 and 3.5} first give {"t":2, which leaves '{' on the
                    // stack so waiting continues, then {"t":23.5}, which is returned.
                    if (IsCompleteJson(receiveJson))
                    {
                        rev_work_mode = SerialReceiveMode.ListenOnly;
                        return receiveJson;
                    }
                }
            }
            rev_work_mode = SerialReceiveMode.ListenOnly;
            // 接收超时，抛出异常
            throw new TimeoutException($"JSON接收超时：{_encoding.GetString(receiveBytes.ToArray())}");
        }

        /// <summary>
        /// Runs the exchange on a thread-pool task and reports through callback with either the
        /// bytes and null, or null and the exception. _sendLock makes concurrent SendAsync and
        /// SendJsonAsync calls take turns, so one request cannot clear another's buffer or mode.
        /// </summary>
        public void SendAsync(byte[] sendData, int expectedLength, int timeoutMilliseconds, Action<byte[], Exception> callback)
        {
            Task.Run(() =>
            {
                try
                {
                    byte[] res;
                    lock (_sendLock) res = SendAndWaitForResponse(sendData, expectedLength, timeoutMilliseconds);
                    callback?.Invoke(res, null);
                }
                catch (Exception ex)
                {
                    callback?.Invoke(null, ex);
                }
            });
        }
        /// <summary>
        /// JSON counterpart of SendAsync; it shares _sendLock, so async byte and JSON requests are
        /// serialized against each other too.
        /// </summary>
        public void SendJsonAsync(byte[] sendData,  int timeoutMilliseconds, Action<string, Exception> callback)
        {
            Task.Run(() =>
            {
                try
                {
                    string res;
                    lock (_sendLock) res = SendAndWaitForJsonResponse(sendData,  timeoutMilliseconds);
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
            // Empties only the reply queue; timestamped listen-mode chunks stay until
            // GetReceiveBuffer drains them.
            lock (_lockObj)
            {
                _ReceiveBuffer.Clear();
            }
        }

        //获取自动接收缓冲区内容
        public AutoReceiveData[] GetReceiveBuffer()
        {
            // Drains every stored chunk in arrival order; it returns an empty array, not null,
            // when nothing arrived, and a second call right after returns empty.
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

        // 关闭串口（加事件解绑）
        public bool ClosePort()
        {
            // Returns true without doing anything if the port is not open; otherwise it returns
            // false only when closing throws.
            if (!IsOpen) return true;
            try
            {
                lock (_lockObj)
                {
                    // Unbinding before Close and the clears below keeps further events from
                    // refilling the queues once they are emptied.
                    _serialPort.DataReceived -= SerialPort_DataReceived; // 解绑事件
                    _receiveEvent.Set(); // 唤醒阻塞的等待线程
                    
                    _serialPort.Close();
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
            // Repeat calls return here, so Dispose can be called more than once.
            if (_disposed) return;

            // From the finalizer (disposing false) nothing is closed or disposed; only the flag is
            // set.
            if (disposing)
            {
                // 释放托管资源
                ClosePort();
                _serialPort?.Dispose();
                _receiveEvent.Dispose();
            }

            _disposed = true;
        }

        // 析构函数（可选）
        ~CommSerial()
        {
            Dispose(false);
        }

        #endregion



    }
}
