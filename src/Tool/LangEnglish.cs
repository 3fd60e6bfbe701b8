/*
 * Supplies the English text for the program's captions, menu entries, dialog labels and status
 * messages by overriding the shared language contract. Each override is a read-only property whose
 * getter returns a fixed string literal, so reading it has no side effects and returns the same
 * text, even the same interned reference, on every call. The class is concrete and derives from
 * the abstract contract, so the compiler refuses to build it unless every abstract member there
 * has an override here. That keeps the two files in step whenever a member is added or renamed.
 */
namespace WeatherSensor_Pro.Tool
{
    /// <summary>
    /// Any LangParent reference that points at an instance of this class returns the literals below
    /// through virtual dispatch. Code that reads text through the base type therefore needs no
    /// change to show English.
    /// </summary>
    internal class LangEnglish : LangParent
    {
        public override string windowTitle_lang { get { return "Weather Sensor Config System"; } }
        public override string menu_Device_lang { get { return "Device"; } }
        public override string btn_upg_lang { get { return "Firmware Update"; } }
        public override string menu_Language { get { return "Language"; } }
        /// <summary>
        /// Unlike the rest of the class, this value is in Chinese script, not English: the label
        /// for the Chinese menu entry names that language in its own writing.
        /// </summary>
        public override string menu_Lang_Chinese_lang { get { return "中文"; } }
        public override string menu_Lang_English_lang { get { return "English"; } }
        public override string aboutFrm_lang { get { return "About"; } }
        public override string menu_debug_lang { get { return "Tools"; } }
        public override string menu_Debug_Setting_lang { get { return "Debug Settings"; } }
        public override string lbl_ComPort_lang { get { return "COM Port:"; } }
        public override string lbl_ComBaudRate_lang { get { return "BaudRate:"; } }
        public override string lbl_ComDatabit_lang { get { return "DataBit:"; } }
        public override string lbl_ComPriay_lang { get { return "Parity:"; } }
        public override string lbl_ComStopBit_lang { get { return "Stop Bit:"; } }
        public override string lbl_DevAddr_Con_lang { get { return "Device Addr:"; } }
        public override string btn_con_text_lang { get { return "Open COM"; } }
        public override string devManage_head_lang { get { return "Device Info"; } }
        /// <summary>
        /// These two labels put the colon before the word rather than after it, the reverse of the
        /// other labels in this class. Moving the colon changes what the label shows.
        /// </summary>
        public override string lbl_Device_Model_lang { get { return ":Model"; } }
        public override string lbl_Firmware_Version_lang { get { return ":Firmware Ver"; } }
        public override string uart_set_param_lang { get { return "UART Settings"; } }
        public override string lbl_Uart_BaudRate_lang { get { return "Baud:"; } }
        public override string lbl_Uart_DataBit_lang { get { return "Data:"; } }
        public override string lbl_Uart_Prity_lang { get { return "Parity:"; } }
        public override string lbl_Uart_StopBit_lang { get { return "Stop:"; } }
        public override string lbl_DevAddr_Set_lang { get { return "Device Addr:"; } }
        public override string btn_ReadSetInfo_lang { get { return "Read Config"; } }
        public override string btn_ModifySetInfo_lang { get { return "Save Config"; } }
        public override string btn_Import_lang { get { return "Import Config"; } }
        public override string btn_Export_lang { get { return "Export Config"; } }
        public override string btn_Default_lang { get { return "Reset Default"; } }
        public override string btn_Reset_lang { get { return "Reboot"; } }
        public override string btn_DebugTool_lang { get { return "Debug Tool"; } }
        public override string grp_Sensor_Select_lang { get { return "Sensor Select"; } }
        public override string btn_sensor_t1_lang { get { return "Temp&Humid"; } }
        public override string btn_sensor_t2_lang { get { return "Weather Box"; } }
        public override string Special_Param_lang { get { return "Special Config"; } }
        /// <summary>
        /// This caption and the w2 variant below return the same text but are separate members.
        /// Editing one leaves the other as it is.
        /// </summary>
        public override string cb_ModbusVirtualDisable_lang { get { return "Virtual Addr"; } }
        public override string cb_w2_ModbusVirtualDisable_lang { get { return "Virtual Addr"; } }
        public override string lbl_Virtual_Addr_Base_lang { get { return "Virtual Base Addr:"; } }
        public override string lbl_LED_Brightness_lang { get { return "LED Brightness:"; } }
        public override string channel_param_set_head_lang { get { return "Data Collection"; } }
        /// <summary>
        /// TabMenu_1_lang and TabMenu_2_lang return identical text. Each is its own property, so a
        /// tab bound to one keeps its caption unless that getter is edited.
        /// </summary>
        public override string TabMenu_0_lang { get { return "Temp&Humid"; } }
        public override string TabMenu_1_lang { get { return "Weather Box"; } }
        public override string TabMenu_2_lang { get { return "Weather Box"; } }
        /// <summary>
        /// Several labels in this group share a text, for example "Temp:" for the temperature,
        /// weather and weather2 labels. Each still needs its own override, because the contract
        /// declares them as distinct members.
        /// </summary>
        public override string lbl_Temperature_lang_lang { get { return "Temp:"; } }
        public override string lbl_Humidity_lang_lang { get { return "Humid:"; } }
        public override string lbl_Weather_Temp_lang { get { return "Temp:"; } }
        public override string lbl_Weather_Humid_lang { get { return "Humid:"; } }
        public override string lbl_CO2_lang { get { return "CO2:"; } }
        public override string lbl_Noise_lang { get { return "Noise:"; } }
        public override string lbl_PM2_5 { get { return "PM2.5:"; } }
        public override string lbl_Ozone_lang { get { return "Ozone:"; } }
        public override string lbl_Lux_lang { get { return "Lux:"; } }
        public override string lbl_PM10 { get { return "PM10:"; } }
        public override string lbl_Pressure_lang { get { return "Pressure:"; } }
        public override string lbl_Weather2_Temp_lang { get { return "Temp:"; } }
        public override string lbl_weather2_Noise_lang { get { return "Noise:"; } }
        public override string lbl_Weather2_Humid_lang { get { return "Humid:"; } }
        public override string lbl_weather2_Pressure_lang { get { return "Pressure:"; } }
        public override string lbl_weather2_Lux_lang { get { return "Lux:"; } }
        public override string zts_type_lang { get { return "Type:"; } }
        public override string lbl_Collect_Cycle_lang { get { return "Collect Cycle:"; } }
        public override string lbl_Status_Title_lang { get { return "Status:"; } }
        /// <summary>
        /// The msg_ strings are whole sentences ending in punctuation, so they can be shown without
        /// anything joined to them.
        /// </summary>
        public override string msg_SaveSuccess { get { return "Saved successfully!";} }
        public override string msg_DeleteError { get { return "Delete failed, retry!";} }
        public override string msg_ConfirmDelete { get { return "Are you sure to delete?";} }
        public override string CloseTry { get {return "Try closed"; } }
        public override string CloseCon { get {return "Close"; } }
        public override string lb_title_about_frm_lang { get { return "About"; } }
        public override string lb_ver_about_frm_lang { get { return "Version:"; } }
        public override string lb_support_lb_ver_about_frm_lang { get { return "Support Phone：0000-00000000"; } }
        public override string lb_readme_about_frm_lang { get { return "Copyright © 2019-2026"; } }
        public override string UpgFrmTitle { get { return "Firmware Upgrade"; } }
        public override string ConfigLoadError { get { return "Load Config Error"; } }
        public override string ConnectingDevice { get { return "Connecting Device..."; } }
        public override string PleaseSelectFile { get { return "Please Select File"; } }
        public override string DeviceNotFound { get { return "Device Not Found"; } }
        public override string Upgrading { get { return "Upgrading"; } }
        public override string FileErrorStopUpgrade { get { return "File Error, Upgrade Stopped."; } }
        public override string ReadUpgradeFileError { get { return "Read Upgrade File Error"; } }
        public override string UpgradeStoppedTip { get { return "Upgrade Stopped"; } }
        public override string FileExceptionStopUpgrade { get { return "File Exception, Upgrade Stopped."; } }
        public override string ExceptionTip { get { return "Exception"; } }
        public override string UpgradeFailedRetry { get { return "Upgrade Failed, Retry!"; } }
        public override string StoppedTip { get { return "Stopped"; } }
        /// <summary>
        /// UpgradeProgress and UpgradeSuccess end in a colon and a space. If a caller appends
        /// "42%", the result reads "Upgrade Progress: 42%" with no further spacing needed.
        /// </summary>
        public override string UpgradeProgress { get { return "Upgrade Progress: "; } }
        public override string UpgradeSuccess { get { return "Upgrade Success: "; } }

        /*公共Tips*/
        public override string Tip_InitError { get { return "Initialization failed, please restart the program."; } }
        /// <summary>
        /// Tip_TryBaud ends in a space, so appending 9600 gives "Trying baud rate 9600".
        /// Tip_ComOpenTest further down ends at its colon with no space, so text appended there
        /// starts directly after the colon.
        /// </summary>
        public override string Tip_TryBaud { get { return "Trying baud rate "; } }
        public override string Tip_BaudSuccess { get { return "Baud rate match success."; } }
        public override string Tip_BaudFailed { get { return "Baud rate test failed, check COM port."; } }
        public override string Tip_ComEmpty { get { return "COM port cannot be empty."; } }
        public override string Tip_BaudLow { get { return "Baud rate must ≥ 600."; } }
        public override string Tip_BaudError { get { return "Baud rate error."; } }
        public override string Tip_CloseTry { get { return "Try closed."; } }
        public override string Tip_ComOpen { get { return "COM opened."; } }
        public override string Tip_ComOpenFailed { get { return "COM open failed."; } }
        public override string Tip_ComOpenTest { get { return "Baudrate detection successful, current baudrate:"; } }
        public override string Tip_ComClose { get { return "COM closed."; } }
        public override string Tip_ComCloseFailed { get { return "COM close failed."; } }
        public override string Tip_Stopping { get { return "Stopping..."; } }
        public override string Tip_Stopped { get { return "Operation stopped."; } }
        public override string Tip_SnCopied { get { return "SN copied."; } }
        public override string Tip_Working { get { return "Working..."; } }
        public override string Tip_DeviceNotOpen { get { return "Device not open."; } }
        public override string Tip_ClosingSetting { get { return "Closing current settings..."; } }
        public override string Tip_DeviceNotConnect { get { return "Device not connected."; } }
        /// <summary>
        /// The range 1~254 here is message text only. Nothing in this class checks an address
        /// against it.
        /// </summary>
        public override string Tip_AddrRange { get { return "Addr range: 1~254"; } }
        public override string Tip_NoDeviceInfo { get { return "No device info, please retry."; } }
        public override string Tip_ImportSuccess { get { return "Import success."; } }
        public override string Tip_ImportError { get { return "Import error."; } }
        /// <summary>
        /// This text ends with "to" and no trailing space or colon. A path concatenated directly
        /// after it would follow with nothing in between.
        /// </summary>
        public override string Tip_ExportSuccess { get { return "Export success, file saved to"; } }
        public override string Tip_ExportError { get { return "Export error."; } }
        public override string Tip_ExportFailed { get { return "Export failed."; } }
        public override string Tip_RefreshComSuccess { get { return "Refresh COM success."; } }
        public override string Tip_RefreshComFailed { get { return "Refresh COM failed."; } }
        public override string Tip_Busy { get { return "Processing, please wait..."; } }
        public override string Tip_DeviceNotSupport { get { return "This device does not support this feature."; } }


        /*.ini sel Fromat*/

        public override string dFileTitle { get { return "Please select a file"; } }
        /// <summary>
        /// The value uses the pipe-separated description|pattern form that a file dialog filter
        /// takes. Its four segments make two pairs, ini files first and then all files. Editing it
        /// must keep an even number of segments, or the dialog rejects the filter.
        /// </summary>
        public override string dFileFilter { get { return ".ini|*.ini|All Files(*.*)|*.*"; } }

        /* * 固件升级界面语言 * */
        public override string upg_frm_title_lang { get { return "Firmware update"; } }
        /// <summary>
        /// The upgrade form's captions are separate from the UpgFrmTitle group above, even where
        /// the texts are close, such as "Firmware update" here and "Firmware Upgrade" there.
        /// </summary>
        public override string lb_sel_file_upg_frm_lang { get { return "Select file:"; } }
        public override string btn_brower_upg_frm_lang { get { return "Brower"; } }
        public override string btn_upg_upg_frm_lang { get { return "Upgrade"; } }
        public override string btn_stop_upg_frm_lang { get { return "Stop"; } }
        public override string lb_upg_statu_upg_frm_lang { get { return ""; } }

        /*软复位*/
        public override string Restarting { get { return "Restarting..."; } }
        public override string CloseReadingThread { get { return "Closing read thread..."; } }
        public override string RestartInterrupted { get { return "Restart interrupted, check."; } }
        public override string RestartFailedCheck { get { return "Restart failed, check."; } }
        public override string RestartFailed { get { return "Restart failed."; } }
        public override string RestartCompleted { get { return "Restart completed."; } }
        /// <summary>
        /// SendTxCode and ReciveRxCode end in a full-width colon with no space, so appended data
        /// follows the colon directly.
        /// </summary>
        public override string SendTxCode { get { return "SendCode Tx："; } }
        public override string ReciveRxCode { get { return "Receive Rx："; } }
        /*硬复位*/
        public override string FactoryResetting { get { return "Factory resetting..."; } }
        /// <summary>
        /// The factory-reset messages mirror the restart group above one for one: in progress,
        /// interrupted, failed with a check prompt, failed, and completed.
        /// </summary>
        public override string FactoryResetInterrupted { get { return "Factory reset interrupted, check."; } }
        public override string FactoryResetFailedCheck { get { return "Factory reset failed, check."; } }
        public override string FactoryResetFailed { get { return "Factory reset failed."; } }
        public override string FactoryResetCompleted { get { return "Factory reset completed."; } }
        /*读取设置*/
        public override string Reading { get { return "Reading..."; } }
        /// <summary>
        /// Resend ends in a colon and a space, so an appended count of 2 reads "Resend: 2".
        /// </summary>
        public override string Resend { get { return "Resend: "; } }
        public override string ReadInputCheckError { get { return "Read input check error."; } }
        public override string ReadInfoFailed { get { return "Read info failed."; } }
        public override string ReadInfoCompleted { get { return "Read info completed."; } }
        public override string AssignDevAddrError { get { return "Assign dev addr error."; } }
        public override string AssignBaudRateError { get { return "Assign baud rate error."; } }
        public override string AssignDataBitError { get { return "Assign data bit error."; } }
        public override string AssignParityError { get { return "Assign parity error."; } }
        public override string AssignStopBitError { get { return "Assign stop bit error."; } }
        public override string AssignVirtualEnableError { get { return "Assign virtual enable error."; } }
        public override string AssignVirtualAddrError { get { return "Assign virtual addr error."; } }
        /*Tab采集刷新*/
        public override string Collecting { get { return "Collecting..."; } }
        /// <summary>
        /// ReadInputFailed and ReadInputException say "Collecting" in their text, matching the
        /// Collecting entry above rather than the member names.
        /// </summary>
        public override string ReadInputFailed { get { return "Collecting failed."; } }
        public override string ReadInputException { get { return "Collecting exception."; } }
        public override string AssignTempError { get { return "Assign temp error."; } }
        public override string AssignHumidError { get { return "Assign humid error."; } }
        public override string AssignNoiseError { get { return "Assign noise error."; } }
        public override string AssignCO2Error { get { return "Assign CO2 error."; } }
        public override string AssignPM25Error { get { return "Assign PM2.5 error."; } }
        public override string AssignPM10Error { get { return "Assign PM10 error."; } }
        public override string AssignPressureError { get { return "Assign pressure error."; } }
        public override string AssignLuxError { get { return "Assign lux error."; } }
        public override string AssignOzoneError { get { return "Assign ozone error."; } }
        /// <summary>
        /// TTL1 and TTL2 each have their own message, so a caller can name the channel that failed.
        /// </summary>
        public override string TTL1CommError { get { return "TTL1 comm quality error."; } }
        public override string TTL2CommError { get { return "TTL2 comm quality error."; } }
        public override string StatusAssignError { get { return "Status assign error."; } }
        public override string AssignException { get { return "Assign exception."; } }
        /// <summary>
        /// SensorOnline and SensorOffline are single words without punctuation, unlike the
        /// sentence-style messages around them, so they fit in a short status cell.
        /// </summary>
        public override string SensorOnline { get { return "Online"; } }
        public override string SensorOffline { get { return "Offline"; } }
        /*保存配置*/
        public override string Saving { get { return "Saving..."; } }
        /// <summary>
        /// SaveCheckError and SaveCheckFailed are distinct texts. A caller can tell an error
        /// returned by the check apart from a check that did not succeed.
        /// </summary>
        public override string SaveCheckError { get { return "Save check return error."; } }
        public override string SaveCheckFailed { get { return "Save check failed."; } }
        public override string SaveInfoCompleted { get { return "Save info completed."; } }
        public override string SaveInfoFailed { get { return "Save info failed."; } }
    }
}
