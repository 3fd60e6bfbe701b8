/*
 * Defines the serial option lists for baud rates, parity, stop bits and data bits; ComParamDev
 * inherits all of them.
 */
namespace WeatherSensor_Pro.Entity
{
    internal class ComParam
    {
        public int[] baudRates = new int[] { 1200, 2400, 4800, 9600, 14400, 19200, 38400, 56000, 57600, 115200, 128000, 230400, 256000, 460800, 921600, 1024000 };
        public int[] baudRates_set = new int[] { 1200, 2400, 4800, 9600, 14400, 19200, 38400, 56000, 57600, 115200, 128000, 230400, 256000, 460800, 921600, 1024000 };
        public string[] parityStrs = new string[] { "NONE", "ODD", "EVEN" };
        public string[] stopBitStrs = new string[] { "1", "1.5", "2" };
        public string[] dataBitStrs = new string[] { "8" };
    }
    internal class ComParamDev : ComParam
    {
        /// <summary>
        /// These two fields hide the base fields of the same name and hold equal contents. A
        /// ComParamDev reached through a ComParam reference reads the base arrays instead.
        /// </summary>
        public string[] stopBitStrs = new string[] { "1", "1.5", "2" };
        public string[] dataBitStrs = new string[] { "8" };
    }
}
