/*
 * Fills AddrParent with the same register ranges and the same reset and default addresses as
 * AddrHumidity.
 */
namespace WeatherSensor_Pro.Entity.AddrManage
{
    public class AddrWeather:AddrParent
    {
        public AddrWeather()
        {
            readStartAddr = 0x2000;
            readEndingAddr = 0x202D;
            // Reads 46 registers (0x2000 to 0x202D inclusive) and saves 12 (0x2000 to 0x200B).
            readRegisterCount = readEndingAddr - readStartAddr + 1;
            saveStartAddr = 0x2000;
            saveEndingAddr = 0x200B;
            saveRegisterCount = saveEndingAddr - saveStartAddr + 1;
            resetAddr = 0x2015;
            defaultAddr =0x2016;
        }
    }
}
