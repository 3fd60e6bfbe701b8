/*
 * Declares the full set of text members that every language class must provide, as abstract
 * getter-only string properties. The class holds no state and no logic; each member is only a name
 * that a concrete subclass fills with fixed text. Code that shows text reads it through a
 * reference of this type, so whichever subclass sits behind the reference decides the language.
 * Adding, removing or renaming a member here forces the same change in every concrete subclass
 * before the project builds again.
 */
namespace WeatherSensor_Pro.Tool
{
    /// <summary>
    /// Abstract and without a constructor, so it cannot be created directly; only a derived class
    /// that overrides every member can be instantiated. Member order here need not match the
    /// subclasses, because overrides bind by name, not by position.
    /// </summary>
    internal abstract class LangParent
    {
        /// <summary>
        /// The properties declare only a getter, and an override cannot add a setter. Text
        /// therefore cannot be changed at run time through this type.
        /// </summary>
        public abstract string windowTitle_lang { get; }
        public abstract string menu_Device_lang { get; }
        public abstract string btn_upg_lang { get; }
        public abstract string menu_Language { get; }
        public abstract string menu_Lang_Chinese_lang { get; }
        public abstract string menu_Lang_English_lang { get; }
        public abstract string aboutFrm_lang { get; }
        public abstract string menu_debug_lang { get; }
        public abstract string menu_Debug_Setting_lang { get; }
        public abstract string lbl_ComPort_lang { get; }
        public abstract string lbl_ComBaudRate_lang { get; }
        public abstract string lbl_ComDatabit_lang { get; }
        public abstract string lbl_ComPriay_lang { get; }
        public abstract string lbl_ComStopBit_lang { get; }
        public abstract string lbl_DevAddr_Con_lang { get; }
        public abstract string btn_con_text_lang { get; }
        public abstract string devManage_head_lang { get; }
        public abstract string lbl_Device_Model_lang { get; }
        public abstract string lbl_Firmware_Version_lang { get; }
        public abstract string uart_set_param_lang { get; }
        public abstract string lbl_Uart_BaudRate_lang { get; }
        public abstract string lbl_Uart_DataBit_lang { get; }
        public abstract string lbl_Uart_Prity_lang { get; }
        public abstract string lbl_Uart_StopBit_lang { get; }
        public abstract string lbl_DevAddr_Set_lang { get; }
        public abstract string btn_ReadSetInfo_lang { get; }
        public abstract string btn_ModifySetInfo_lang { get; }
        public abstract string btn_Import_lang { get; }
        public abstract string btn_Export_lang { get; }
        public abstract string btn_Default_lang { get; }
        public abstract string btn_Reset_lang { get; }
        public abstract string btn_DebugTool_lang { get; }
        public abstract string grp_Sensor_Select_lang { get; }
        public abstract string btn_sensor_t1_lang { get; }
        public abstract string btn_sensor_t2_lang { get; }
        public abstract string Special_Param_lang { get; }
        public abstract string cb_ModbusVirtualDisable_lang { get; }
        public abstract string lbl_Virtual_Addr_Base_lang { get; }
        public abstract string lbl_LED_Brightness_lang { get; }
        public abstract string cb_w2_ModbusVirtualDisable_lang { get; }
        public abstract string channel_param_set_head_lang { get; }
        public abstract string TabMenu_0_lang { get; }
        public abstract string TabMenu_1_lang { get; }
        public abstract string TabMenu_2_lang { get; }
        public abstract string lbl_Temperature_lang_lang { get; }
        public abstract string lbl_Humidity_lang_lang { get; }
        public abstract string lbl_Weather_Temp_lang { get; }
        public abstract string lbl_Weather_Humid_lang { get; }
        public abstract string lbl_CO2_lang { get; }
        public abstract string lbl_Noise_lang { get; }
        public abstract string lbl_PM2_5 { get; }
        public abstract string lbl_Ozone_lang { get; }
        public abstract string lbl_Lux_lang { get; }
        public abstract string lbl_PM10 { get; }
        public abstract string lbl_Pressure_lang { get; }
        public abstract string lbl_Weather2_Temp_lang { get; }
        public abstract string lbl_weather2_Noise_lang { get; }
        public abstract string lbl_Weather2_Humid_lang { get; }
        public abstract string lbl_weather2_Pressure_lang { get; }
        public abstract string lbl_weather2_Lux_lang { get; }
        public abstract string zts_type_lang { get; }
        public abstract string lbl_Collect_Cycle_lang { get; }
        public abstract string lbl_Status_Title_lang { get; }
        /// <summary>
        /// CloseTry and Tip_CloseTry are separate members, so each subclass must supply both, even
        /// where their texts nearly match.
        /// </summary>
        public abstract string CloseTry { get; }
        public abstract string CloseCon { get; }
        /// <summary>
        /// The dialog title and file filter feed the file selection dialog. A subclass's filter
        /// must keep the dialog's description|pattern pairing.
        /// </summary>
        public abstract string dFileTitle { get; }
        public abstract string dFileFilter { get; }
        public abstract string lb_title_about_frm_lang { get; }
        public abstract string lb_ver_about_frm_lang { get; }
        public abstract string lb_support_lb_ver_about_frm_lang { get; }
        public abstract string lb_readme_about_frm_lang { get; }
        public abstract string upg_frm_title_lang { get; }
        public abstract string lb_sel_file_upg_frm_lang { get; }
        public abstract string btn_brower_upg_frm_lang { get; }
        public abstract string btn_upg_upg_frm_lang { get; }
        public abstract string btn_stop_upg_frm_lang { get; }
        public abstract string lb_upg_statu_upg_frm_lang { get; }

        /// <summary>
        /// The upgrade messages form one group that covers start, file errors, stopping, failure,
        /// progress and success. A subclass that follows the progress and success pattern shown in
        /// the English set ends those two with separator text, so a value can be appended.
        /// </summary>
        public abstract string UpgFrmTitle { get; }
        public abstract string ConfigLoadError { get; }
        public abstract string ConnectingDevice { get; }
        public abstract string PleaseSelectFile { get; }
        public abstract string DeviceNotFound { get; }
        public abstract string Upgrading { get; }
        public abstract string FileErrorStopUpgrade { get; }
        public abstract string ReadUpgradeFileError { get; }
        public abstract string UpgradeStoppedTip { get; }
        public abstract string FileExceptionStopUpgrade { get; }
        public abstract string ExceptionTip { get; }
        public abstract string UpgradeFailedRetry { get; }
        public abstract string StoppedTip { get; }
        public abstract string UpgradeProgress { get; }
        public abstract string UpgradeSuccess { get; }
        /// <summary>
        /// These three msg_ members sit beside the upgrade group here but are a separate set of
        /// save and delete prompts.
        /// </summary>
        public abstract string msg_SaveSuccess { get; }
        public abstract string msg_DeleteError { get; }
        public abstract string msg_ConfirmDelete { get; }

        /// <summary>
        /// The general tips cover port opening and closing, baud rate detection, address range,
        /// import, export and busy states. Each is a plain string, so a subclass decides its own
        /// punctuation and any trailing separator.
        /// </summary>
        public abstract string Tip_InitError { get; }
        public abstract string Tip_TryBaud { get; }
        public abstract string Tip_BaudSuccess { get; }
        public abstract string Tip_BaudFailed { get; }
        public abstract string Tip_ComEmpty { get; }
        public abstract string Tip_BaudLow { get; }
        public abstract string Tip_BaudError { get; }
        public abstract string Tip_CloseTry { get; }
        public abstract string Tip_ComOpen { get; }
        public abstract string Tip_ComOpenFailed { get; }
        public abstract string Tip_ComOpenTest { get; }
        public abstract string Tip_ComClose { get; }
        public abstract string Tip_ComCloseFailed { get; }
        public abstract string Tip_Stopping { get; }
        public abstract string Tip_Stopped { get; }
        public abstract string Tip_SnCopied { get; }
        public abstract string Tip_Working { get; }
        public abstract string Tip_DeviceNotOpen { get; }
        public abstract string Tip_ClosingSetting { get; }
        public abstract string Tip_DeviceNotConnect { get; }
        public abstract string Tip_AddrRange { get; }
        public abstract string Tip_NoDeviceInfo { get; }
        public abstract string Tip_ImportSuccess { get; }
        public abstract string Tip_ImportError { get; }
        public abstract string Tip_ExportSuccess { get; }
        public abstract string Tip_ExportError { get; }
        public abstract string Tip_ExportFailed { get; }
        public abstract string Tip_RefreshComSuccess { get; }
        public abstract string Tip_RefreshComFailed { get; }
        public abstract string Tip_Busy { get; }
        public abstract string Tip_DeviceNotSupport { get; }

        /*软复位*/
        public abstract string Restarting { get; }
        /// <summary>
        /// The restart group has six members. The factory-reset group below has the same shape
        /// minus the thread-closing message, which keeps the two flows parallel for a subclass to
        /// fill.
        /// </summary>
        public abstract string CloseReadingThread { get; }
        public abstract string RestartInterrupted { get; }
        public abstract string RestartFailedCheck { get; }
        public abstract string RestartFailed { get; }
        public abstract string RestartCompleted { get; }
        /*硬复位*/
        public abstract string FactoryResetting { get; }
        /// <summary>
        /// Factory reset needs its own members rather than reusing the restart ones, so each flow
        /// can report distinct text.
        /// </summary>
        public abstract string FactoryResetInterrupted { get; }
        public abstract string FactoryResetFailedCheck { get; }
        public abstract string FactoryResetFailed { get; }
        public abstract string FactoryResetCompleted { get; }
        /*读取设置*/
        public abstract string Reading { get; }
        /// <summary>
        /// The read-settings group pairs status texts with one Assign…Error member per
        /// configuration field: address, baud rate, data bit, parity, stop bit, virtual enable and
        /// virtual address.
        /// </summary>
        public abstract string Resend { get; }
        public abstract string ReadInputCheckError { get; }
        public abstract string ReadInfoFailed { get; }
        public abstract string ReadInfoCompleted { get; }
        public abstract string AssignDevAddrError { get; }
        public abstract string AssignBaudRateError { get; }
        public abstract string AssignDataBitError { get; }
        public abstract string AssignParityError { get; }
        public abstract string AssignStopBitError { get; }
        public abstract string AssignVirtualEnableError { get; }
        public abstract string AssignVirtualAddrError { get; }
        /// <summary>
        /// SendTxCode and ReciveRxCode are declared in the read-settings block, but the English set
        /// places them in its restart group. Placement does not matter, as overrides bind by name.
        /// </summary>
        public abstract string SendTxCode { get; }
        public abstract string ReciveRxCode { get; }
        /*Tab采集刷新*/
        public abstract string Collecting { get; }
        /// <summary>
        /// The collection group has one Assign…Error member per measured quantity, plus per-channel
        /// communication errors and a general assignment exception.
        /// </summary>
        public abstract string ReadInputFailed { get; }
        public abstract string ReadInputException { get; }
        public abstract string AssignTempError { get; }
        public abstract string AssignHumidError { get; }
        public abstract string AssignNoiseError { get; }
        public abstract string AssignCO2Error { get; }
        public abstract string AssignPM25Error { get; }
        public abstract string AssignPM10Error { get; }
        public abstract string AssignPressureError { get; }
        public abstract string AssignLuxError { get; }
        public abstract string AssignOzoneError { get; }
        public abstract string TTL1CommError { get; }
        public abstract string TTL2CommError { get; }
        public abstract string StatusAssignError { get; }
        public abstract string AssignException { get; }
        /// <summary>
        /// These two give the short text for a sensor's connection state.
        /// </summary>
        public abstract string SensorOnline { get; }
        public abstract string SensorOffline { get; }
        /*保存配置*/
        public abstract string Saving { get; }
        /// <summary>
        /// The save group has in-progress, check-error, check-failed, completed and failed members,
        /// so a subclass must provide all five.
        /// </summary>
        public abstract string SaveCheckError { get; }
        public abstract string SaveCheckFailed { get; }
        public abstract string SaveInfoCompleted { get; }
        public abstract string SaveInfoFailed { get; }
    }
}
