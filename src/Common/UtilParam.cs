/*
 * Gathers the application's shared state as public static fields on one class, so other code reads
 * and writes the same serial settings, buffers, flags and paths without passing objects around.
 * Reference fields without an initializer start as null. The ring buffers, option lists and save
 * object are created once, when the class is first touched. Fields marked volatile can be written
 * on one thread and read on another, and each read sees the latest written value rather than a
 * cached copy; the remaining fields give no such guarantee.
 */
using System;
using WeatherSensor_Pro.Service;
using System.IO;
using WeatherSensor_Pro.Entity.ConEntity;
using WeatherSensor_Pro.Entity;
using WeatherSensor_Pro.Entity.Queue;
using WeatherSensor_Pro.Entity.Struct;

namespace WeatherSensor_Pro.Common
{
    class UtilParam
    {
        /// <summary>
        /// Starts as null, like the other uninitialized references down to modbusVirtualParameter,
        /// so each must be assigned before anything dereferences it.
        /// </summary>
        public static SerialOperateService serialOperateService;
        public static FileStream fs;
        public static StreamWriter sr;
        public static DevEntity devEntity;
        public static MainWindow mainWindow;
        public static byte[] deviceConfigTest;
        public static byte[] deviceConfigData;
        public static ComConfig comConfig;
        public static ModbusSystemMsg modbusSystemMsg;
        public static ModbusVirtualParameter modbusVirtualParameter;

        public static bool isTestMode = false;
        /// <summary>
        /// Holds the option lists for the host-side port. comParamDev below is a separate
        /// ComParamDev instance with the same values.
        /// </summary>
        public static ComParam comParam = new ComParam();
        public static ComParamDev comParamDev = new ComParamDev();
        public static int send_resend = 2;
        public static bool is_stop_work = false;
        public static bool DeviceIsLock = false;
        public static long max_timeout = 30000;//设备打开传感器串口后，数据回传超时时间

        /// <summary>
        /// Evaluates to 4096 (4 × 1024).
        /// </summary>
        public static int MAX_REV_LEG = 1024 * 4;
        public static bool IsAutoBaud = false;//自动速率检测是否有效

        public static int AutoBaudIndex = 2;//自动速率检测，默认速率为4800=2文件初始化应该有配置文件的默认波特率，


        public static volatile bool is_uart_rev_show = true;//是否显示 uart 所有数据的标志
        public static volatile int revTimeOutT = 20;//应该和协议类型绑定，mqtt 20ms会掉数据，串口数据的时候要考虑波特率，
        public static volatile int revTimeOut = 4000;//mqtt 20ms会掉数据，串口数据的时候要考虑波特率，
        public static double packageIntervalPeriod = 5;//避免用户连发，默认打包间隔=5ms，根据波特率可调比如4800对应25ms，同时防止线程切换
        /// <summary>
        /// Gives the shared receive queue 5120 slots. A full RingBufferRev drops its oldest byte
        /// for each new one, so at most 5119 bytes are held at once.
        /// </summary>
        public static RingBufferRev ringBufferRev = new RingBufferRev(1024 * 5);

        public static bool AutoBaudStatus = false;//自动速率检测标志

        public static volatile int conStatus = 0;//连接状态 1 连接 0未连接
        public static volatile int workStatus = -1;//工作状态 1启用 0禁用
        public static String Local_Connection_Information_Folder = @"C:\dalvavik";//存档文件夹
        public static String Local_Connection_Information_Folder_URL = @"sensors.ini";//默认存档文件
        public static String Local_Connection_Information_OB_Folder_URL = @"sensors.ob";//设备配置用于传递die配置数据，html5用到

        public static SaveSet saveSet = new SaveSet();


        public static String ver = "V1.0.4";

        public static String verTime = "2026/05/14 09:11";

        public static bool ProductTestEnable = false;

        public static bool IsProductionMode = false;//生产模式为true，调试模式为false

        public static bool test_active = false;//ALT+5同时按下设置true

        public static int DebugMaxLines = 500;//最多显示多少条收发


        /// <summary>
        /// Uses the same 5120-slot ring layout as ringBufferRev, so at most 5119 of the newest
        /// debug records are kept.
        /// </summary>
        public static RingBufferDebugRecord ringBufferDebugRecord = new RingBufferDebugRecord(1024 * 5);

        public static bool isScrollPaused = false; // 暂停日志滚动标志
        public static bool isScroll = true;//右侧日志滚动框 print string

        public static String save_debug_rec_folder = "";
        public static String save_debug_rec_folder_url = "";
        public static bool isSaveDebugRec = false;//保存接收数据
        public static int cntDebugRec = 0;
        public static int MaxcntDebugRec = 1000000;//最大缓存多少行数据
        public static bool is_triger_debug_rec_scroll = false;//触发debugRec的自动滚动屏幕功能


        public static bool is_show_progressBar_text = false;

        public static int is_runing_upg = 0;//升级标志 0未启动 1启动中 2完成
        public static byte upg_status = 0;
        public static String upg_file_url = "";
        public static int is_upging = 0;//启动升级 设置进升级模式
        public static int package_size = 128;//数据包长度
        public static int baud_upg = 115200;//升级时的最大波特率
        public static int hank_dtime = 200;//升级的时候握手的等待时间


        public static String CUR_UART = "";//切换设备则与之比较，不同则更新
        public static int CUR_BAUD = 0;
        public static String CUR_PARITY = "";

        public static String CUR_DATABITS = "";
        public static String CUR_STOPBITS = "";

        /// <summary>
        /// Evaluates to 1536 (1024 + 512).
        /// </summary>
        public static int USB_RECV_FRAME_MAX_LEN = (1024 + 512);

        public static int ReadSetInfoStatus = 0;//读取设置状态

        public static int InputQty = 16;//输入
        public static int OutQty = 16;//输出


        public static int ReadCycleRefreshTime = 10;// 定时刷新时间如果是0不定时刷新

        public static volatile int com_is_close_stop_status = 0;//0 未开始切换串口 1首先停止获取状态反馈的读数据线程
        public static volatile int com_is_close_stop_status_total_cnt = 2;//重复点击停止 状态最大变化个数
        /// <summary>
        /// This flag and the two counters above are volatile, so a thread polling them in a loop
        /// sees changes that another thread makes.
        /// </summary>
        public static volatile bool is_stop_read_thread = false;

        public static volatile int SelCurTabControlItemIndex = 0;//当前选择的标签，0-统一为IO设置标签 1-超声波设备标签 2-LED设备标签
        public static int dev_addr_con = 0x01;
        public static int sensor_type = 0;//传感器类型
        public static int zts_type = 0;//0 为TBQ982-(WS-GZ-NW01) 1 为TBQ982 (WS-GZ-WF01)
        public static bool is_zts_dev = false;



        public static ExportSet exportSet = new ExportSet();//导入导出文件对象，({设备类型，uart配置参数（24bytes），network参数(3bytes),cloud参数(198bytes)})
        public static bool isShowGet = false;

        public static int SamplingPeriod = 100;// 0.1s采样

        public static bool isGetStatusPause = false;//是否启动定时查询

        public static String other_opera_readme = "";//其它操作的备注，用于测试。
    }
}
