/*
 * Supplies the Chinese interface text for the weather-sensor configuration tool as overrides of
 * LangParent, one read-only string property per window title, menu item, label, button, tab, tip
 * or status message. Every member returns a fixed literal with no logic or state, so the getters
 * can be read in any order. Members are grouped by screen: menu, connection panel, device
 * information and settings, data collection, the about and upgrade dialogs, then the tips and
 * messages for connecting, restarting, factory reset, reading, collecting and saving.
 */
namespace WeatherSensor_Pro.Tool
{
    /// <summary>
    /// Because every member is marked override, LangParent must declare a matching virtual or
    /// abstract property for each name; renaming one side without the other will not compile.
    /// </summary>
    class LangChinese : LangParent
    {

        /// <summary>
        /// Window title, reading "weather station sensor configuration system".
        /// </summary>
        public override string windowTitle_lang { get => "气象站传感器配置系统"; }

        // 菜单
        public override string menu_Device_lang { get => "设备"; }
        /// <summary>
        /// Menu text for the device menu and its firmware upgrade item.
        /// </summary>
        public override string btn_upg_lang { get => "固件升级"; }


        public override string menu_Language { get => "语言"; }
        public override string menu_Lang_Chinese_lang { get => "中文"; }
        /// <summary>
        /// The English option's label is the word English itself rather than a Chinese rendering.
        /// </summary>
        public override string menu_Lang_English_lang { get => "English"; }
        public override string aboutFrm_lang { get => "关于"; }

        /// <summary>
        /// The menu named menu_debug_lang reads "tools", and its item reads "debug settings".
        /// </summary>
        public override string menu_debug_lang { get => "工具"; }
        public override string menu_Debug_Setting_lang { get => "调试设置"; }



        // 连接参数设置框
        public override string lbl_ComPort_lang { get => "串口号:"; }
        /// <summary>
        /// Connection panel labels for baud rate, data bits, parity (under the name
        /// lbl_ComPriay_lang), stop bits and device address, each ending in a half-width colon like
        /// the COM port label above.
        /// </summary>
        public override string lbl_ComBaudRate_lang { get => "波特率:"; }
        public override string lbl_ComDatabit_lang { get => "数据位:"; }
        public override string lbl_ComPriay_lang { get => "校验位:"; }
        public override string lbl_ComStopBit_lang { get => "停止位:"; }
        public override string lbl_DevAddr_Con_lang { get => "设备地址:"; }

        /// <summary>
        /// Button text reading "open serial port"; CloseCon further down holds the "close serial
        /// port" text.
        /// </summary>
        public override string btn_con_text_lang { get => "打开串口"; }



        //设备管理信息、从站地址设置
        public override string devManage_head_lang { get => "设备信息"; }

        public override string lbl_Device_Model_lang { get => ":设备型号"; }

        public override string lbl_Firmware_Version_lang { get => ":固件版本"; }


        /// <summary>
        /// Heading reading "serial parameter settings" for a second set of baud, data bit, parity
        /// (lbl_Uart_Prity_lang) and stop bit labels, separate from the connection panel's.
        /// </summary>
        public override string uart_set_param_lang { get => "串口参数设置"; }

        public override string lbl_Uart_BaudRate_lang { get => "波特率:"; }

        public override string lbl_Uart_DataBit_lang { get => "数据位:"; }

        public override string lbl_Uart_Prity_lang { get => "校验位:"; }

        public override string lbl_Uart_StopBit_lang { get => "停止位:"; }

        public override string lbl_DevAddr_Set_lang { get => "设备地址:"; }

        /// <summary>
        /// Buttons to read, save, import, export, restore factory settings, restart and open the
        /// debug tool.
        /// </summary>
        public override string btn_ReadSetInfo_lang { get => "读取配置"; }
        public override string btn_ModifySetInfo_lang { get => "保存配置"; }
        public override string btn_Import_lang { get => "导入配置"; }
        public override string btn_Export_lang { get => "导出配置"; }
        public override string btn_Default_lang { get => "恢复出厂"; }
        public override string btn_Reset_lang { get => "重启"; }
        public override string btn_DebugTool_lang { get => "调试工具"; }
        /// <summary>
        /// Sensor selection group with two choices: temperature-humidity and louvered shelter.
        /// </summary>
        public override string grp_Sensor_Select_lang { get => "传感器选择"; }
        public override string btn_sensor_t1_lang { get => "温湿度"; }
        public override string btn_sensor_t2_lang { get => "百叶箱"; }
        public override string Special_Param_lang { get => "特殊参数设置"; }
        /// <summary>
        /// Both virtual-address checkbox members return the same text, "virtual address".
        /// </summary>
        public override string cb_ModbusVirtualDisable_lang { get => "虚拟地址"; }
        public override string cb_w2_ModbusVirtualDisable_lang { get => "虚拟地址"; }

        /// <summary>
        /// Label for the starting address of the virtual address range.
        /// </summary>
        public override string lbl_Virtual_Addr_Base_lang { get => "虚拟地址起始地址:"; }

        public override string lbl_LED_Brightness_lang { get => "LED亮度:"; }

        //数据采集
        public override string channel_param_set_head_lang { get => "数据采集"; }

        /// <summary>
        /// Data collection tab titles; TabMenu_1_lang and TabMenu_2_lang return the same text.
        /// </summary>
        public override string TabMenu_0_lang { get => "温湿度"; }
        public override string TabMenu_1_lang { get => "百叶箱"; }
        public override string TabMenu_2_lang { get => "百叶箱"; }

        public override string lbl_Temperature_lang_lang { get => "温度:"; }
        public override string lbl_Humidity_lang_lang { get => "湿度:"; }

        /// <summary>
        /// Measurement labels for the lbl_Weather_ set: temperature, humidity, CO2, noise, PM2.5,
        /// ozone, light, PM10 and atmospheric pressure; lbl_PM2_5 and lbl_PM10 lack the _lang
        /// suffix but are overridden like the rest.
        /// </summary>
        public override string lbl_Weather_Temp_lang { get => "温度:"; }
        public override string lbl_Weather_Humid_lang { get => "湿度:"; }
        public override string lbl_CO2_lang { get => "二氧化碳:"; }
        public override string lbl_Noise_lang { get => "噪音值:"; }
        public override string lbl_PM2_5 { get => "PM2.5:"; }
        public override string lbl_Ozone_lang { get => "臭氧:"; }
        public override string lbl_Lux_lang { get => "光照:"; }
        public override string lbl_PM10 { get => "PM10:"; }
        public override string lbl_Pressure_lang { get => "大气压:"; }

        /// <summary>
        /// lbl_Weather2_ and lbl_weather2_ names differ in case yet are separate members; together
        /// they cover temperature, noise, humidity, pressure and light.
        /// </summary>
        public override string lbl_Weather2_Temp_lang { get => "温度:"; }
        public override string lbl_weather2_Noise_lang { get => "噪音值:"; }
        public override string lbl_Weather2_Humid_lang { get => "湿度:"; }
        public override string lbl_weather2_Pressure_lang { get => "大气压:"; }
        public override string lbl_weather2_Lux_lang { get => "光照:"; }

        public override string zts_type_lang { get => "类型选择:"; }


        /// <summary>
        /// Labels for the collection period and the status field.
        /// </summary>
        public override string lbl_Collect_Cycle_lang { get => "采集周期:"; }
        public override string lbl_Status_Title_lang { get => "状态:"; }

        // 提示消息
        public override string msg_SaveSuccess { get => "保存成功！"; }
        /// <summary>
        /// The delete failure text asks the user to retry, and the confirmation text is phrased as
        /// a yes-or-no question.
        /// </summary>
        public override string msg_DeleteError { get => "删除失败，请重试！"; }
        public override string msg_ConfirmDelete { get => "确定要删除吗？"; }
        //关于界面
        public override string lb_title_about_frm_lang { get => "关于"; }
        public override string lb_ver_about_frm_lang { get => "版本:"; }
        public override string lb_support_lb_ver_about_frm_lang { get => "技术支持电话：0000-00000000"; }
        public override string lb_readme_about_frm_lang { get => "版权所有(©)2019~2025 示例公司"; }


        //升级界面
        public override string upg_frm_title_lang { get => "固件升级"; }
        /// <summary>
        /// Upgrade dialog labels for file selection, browse, upgrade and stop.
        /// </summary>
        public override string lb_sel_file_upg_frm_lang { get => "选择文件："; }
        public override string btn_brower_upg_frm_lang { get => "浏览"; }
        public override string btn_upg_upg_frm_lang { get => "升级"; }
        public override string btn_stop_upg_frm_lang { get => "停止"; }
        public override string lb_upg_statu_upg_frm_lang { get => ""; }


        /// <summary>
        /// From here members use expression-bodied syntax instead of a get block; both forms
        /// declare the same get-only property. UpgFrmTitle returns the same text as
        /// upg_frm_title_lang.
        /// </summary>
        public override string UpgFrmTitle => "固件升级";
        public override string ConfigLoadError => "加载配置异常";
        /// <summary>
        /// Ends with an ellipsis, marking an action still in progress.
        /// </summary>
        public override string ConnectingDevice => "正在连接设备...";

        public override string PleaseSelectFile => "请选择文件";
        public override string DeviceNotFound => "未识别到设备";

        public override string Upgrading => "升级中";


        /// <summary>
        /// Near twin of FileExceptionStopUpgrade: this one attributes the stop to the file "or
        /// other causes", the other to the file alone.
        /// </summary>
        public override string FileErrorStopUpgrade => "文件异常或其他，已停止升级。";

        public override string ReadUpgradeFileError => "读取升级文件异常";

        public override string UpgradeStoppedTip => "已停止升级";


        public override string FileExceptionStopUpgrade => "文件异常，已停止升级。";

        public override string ExceptionTip => "异常";

        public override string UpgradeFailedRetry => "升级失败，请重试!";

        public override string StoppedTip => "已停止";

        /// <summary>
        /// UpgradeProgress and UpgradeSuccess end in a full-width colon, so a value can follow them
        /// directly.
        /// </summary>
        public override string UpgradeProgress => "升级进度：";

        public override string UpgradeSuccess => "升级成功：";


        public override string CloseTry => "关闭尝试";

        public override string CloseCon => "关闭串口";

        /// <summary>
        /// The Tip_ members cover startup, connection and settings work; Tip_TryBaud ends with a
        /// space before whatever follows it.
        /// </summary>
        public override string Tip_InitError => "初始加载异常,请检查或重新打开程序.";

        public override string Tip_TryBaud => "尝试串口波特率 ";

        public override string Tip_BaudSuccess => "串口波特率匹配成功.";

        public override string Tip_BaudFailed => "尝试波特率失败,串口通信异常,请检查.";

        public override string Tip_ComEmpty => "串口号不能为空,请检查.";

        /// <summary>
        /// States that baud rates under 600 are not accepted.
        /// </summary>
        public override string Tip_BaudLow => "波特率不能低于600,请检查.";

        public override string Tip_BaudError => "波特率错误,请检查.";

        public override string Tip_CloseTry => "已关闭尝试.";

        public override string Tip_ComOpen => "串口已打开.";

        public override string Tip_ComOpenFailed => "串口打开失败，请检查.";

        /// <summary>
        /// Reports a successful baud probe and ends with a colon ahead of the current baud rate.
        /// </summary>
        public override string Tip_ComOpenTest => "波特率探测成功，当前波特率:";

        public override string Tip_ComClose => "串口已关闭.";

        public override string Tip_ComCloseFailed => "串口关闭失败，请检查.";

        public override string Tip_Stopping => "停止工作中...";

        public override string Tip_Stopped => "操作已停止.";

        public override string Tip_SnCopied => "SN 信息已复制.";

        public override string Tip_Working => "工作中.";

        public override string Tip_DeviceNotOpen => "设备未打开.";

        public override string Tip_ClosingSetting => "关闭当前设置中..";

        public override string Tip_DeviceNotConnect => "设备未连接.";

        /// <summary>
        /// States the allowed address range as 1 to 254.
        /// </summary>
        public override string Tip_AddrRange => "地址范围1~254";

        public override string Tip_NoDeviceInfo => "未获取设备信息,请重试.";

        public override string Tip_ImportSuccess => "导入设备信息完成.";

        public override string Tip_ImportError => "导入异常.";

        /// <summary>
        /// Notes that the export holds the most recent settings and ends with "file exported to",
        /// leaving the location to follow.
        /// </summary>
        public override string Tip_ExportSuccess => "导出完成（导出内容为最近一次的设置内容）,文件已导出到";

        public override string Tip_ExportError => "导出异常.";

        public override string Tip_ExportFailed => "导出失败.";

        public override string Tip_RefreshComSuccess => "刷新串口完成.";

        public override string Tip_RefreshComFailed => "刷新串口列表失败，请重试.";

        public override string Tip_Busy => "正在处理中,请稍后操作.";

        public override string Tip_DeviceNotSupport => "该设备不支持此功能.";

        public override string dFileTitle => "请选择文件";

        /// <summary>
        /// Uses the label|pattern pair layout that .NET file dialog filters take: one pair for
        /// *.ini files and one for all files.
        /// </summary>
        public override string dFileFilter => "ini|*.ini|所有文件(*.*)|*.*";

        //重启
        public override string Restarting => "重启中..";

        /// <summary>
        /// Restart texts run from in progress and closing the current read, through interrupted,
        /// failed with a prompt to check, and plain failed, to completed; the factory reset texts
        /// below follow the same order.
        /// </summary>
        public override string CloseReadingThread => "关闭当前读取中..";

        public override string RestartInterrupted => "重启中断，请检查.";

        public override string RestartFailedCheck => "重启失败，请检查.";

        public override string RestartFailed => "重启失败.";

        public override string RestartCompleted => "重启完成.";

        /// <summary>
        /// SendTxCode and ReciveRxCode label sent and received data and end in a full-width colon,
        /// as does Resend below.
        /// </summary>
        public override string SendTxCode => "发送指令Tx：";

        public override string ReciveRxCode => "接收返回数据Rx：";

        public override string FactoryResetting => "恢复出厂中..";

        public override string FactoryResetInterrupted => "恢复出厂中断，请检查.";

        public override string FactoryResetFailedCheck => "恢复出厂失败，请检查.";

        public override string FactoryResetFailed => "恢复出厂失败.";

        public override string FactoryResetCompleted => "恢复出厂完成.";


        public override string Reading => "读取中..";

        public override string Resend => "重发：";

        public override string ReadInputCheckError => "读取输入校验错误.";

        public override string ReadInfoFailed => "读取信息失败.";

        public override string ReadInfoCompleted => "读取信息完成.";

        /// <summary>
        /// One assign error per setting field: address, baud rate, data bits, parity, stop bits,
        /// virtual address enable and virtual address start.
        /// </summary>
        public override string AssignDevAddrError => "赋值从站地址错误.";

        public override string AssignBaudRateError => "赋值波特率错误.";

        public override string AssignDataBitError => "赋值数据位错误.";

        public override string AssignParityError => "赋值校验位错误.";

        public override string AssignStopBitError => "赋值停止位错误.";

        public override string AssignVirtualEnableError => "赋值虚拟地址启用错误.";

        public override string AssignVirtualAddrError => "赋值虚拟地址起始地址错误.";



        /// <summary>
        /// Collection progress and failure texts, followed by one assign error per measured
        /// quantity.
        /// </summary>
        public override string Collecting => "采集中..";

        public override string ReadInputFailed => "采集失败.";

        public override string ReadInputException => "采集异常.";

        public override string AssignTempError => "温度赋值异常.";

        public override string AssignHumidError => "湿度赋值异常.";

        public override string AssignNoiseError => "噪音赋值异常.";

        public override string AssignCO2Error => "二氧化碳赋值异常.";

        public override string AssignPM25Error => "PM2.5赋值异常.";

        public override string AssignPM10Error => "PM10赋值异常.";

        public override string AssignPressureError => "大气压赋值异常.";

        public override string AssignLuxError => "光照赋值异常.";

        public override string AssignOzoneError => "臭氧赋值异常.";

        /// <summary>
        /// Communication quality errors for the two TTL links, named ttl1 and ttl2.
        /// </summary>
        public override string TTL1CommError => "ttl1通讯质量异常.";

        public override string TTL2CommError => "ttl2通讯质量异常.";

        public override string StatusAssignError => "状态赋值异常.";



        public override string AssignException => "赋值异常.";

        /// <summary>
        /// Sensor status words for online and offline.
        /// </summary>
        public override string SensorOnline => "在线";

        public override string SensorOffline => "离线";

        public override string Saving => "保存中..";

        /// <summary>
        /// SaveCheckError says the value returned when checking a save was wrong, SaveCheckFailed
        /// that the check itself failed.
        /// </summary>
        public override string SaveCheckError => "保存校验返回值错误.";

        public override string SaveCheckFailed => "保存校验返回值失败.";

        public override string SaveInfoCompleted => "保存信息完成.";

        public override string SaveInfoFailed => "保存信息失败.";

    }
}
