namespace WeatherSensor_Pro.Entity.AddrManage
{
    /// <summary>
    /// Register address map for a sensor family; the read and save ranges are inclusive.
    /// </summary>
    public class AddrParent
    {

        public int readStartAddr;//读取起始地址
        public int readEndingAddr;//读取结束地址
        public int readRegisterCount;//读取寄存器数量
        public int saveStartAddr;//保存配置，起始地址
        public int saveEndingAddr;//保存配置，结束地址
        public int saveRegisterCount;//保存寄存器数量
        public int resetAddr;//复位地址
        public int defaultAddr;//恢复默认设置地址
    }
}
