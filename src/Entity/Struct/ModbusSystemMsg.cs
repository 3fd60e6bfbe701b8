/*
 * Two fixed-size ushort arrays of 6 and 14 elements, zeroed on creation.
 */
namespace WeatherSensor_Pro.Entity.Struct
{
    public class ModbusSystemMsg
    {
        public ushort[] appVersion { get; set; } = new ushort[6];
        public ushort[] deviceModel { get; set; } = new ushort[14];
    }

}
