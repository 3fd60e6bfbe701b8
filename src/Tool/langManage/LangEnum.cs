namespace WeatherSensor_Pro.Tool.langManage
{
    /// <summary>
    /// UI language choice; simplified Chinese is the first member, value 0.
    /// </summary>
    public enum LangEnum
    {
        /// <summary>
        /// 简体中文
        /// </summary>
        langTypeCN,
        /// <summary>
        /// 英语
        /// </summary>
        langTypeEN
    }
}
