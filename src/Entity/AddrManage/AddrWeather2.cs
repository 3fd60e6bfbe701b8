/*
 * Fills AddrParent with the register range 2000 to 2001, giving read and save counts of 2, plus
 * zero reset and default addresses.
 */
namespace WeatherSensor_Pro.Entity.AddrManage
{
    class AddrWeather2 : AddrParent
    {
        public AddrWeather2()
        {
            // These addresses are decimal, so 2000 is 0x07D0, not the 0x2000 used by AddrWeather.
            readStartAddr=2000;
            readEndingAddr=2001;
            readRegisterCount = readEndingAddr - readStartAddr + 1;
            saveStartAddr=2000;
            saveEndingAddr=2001;
            saveRegisterCount = saveEndingAddr - saveStartAddr + 1;
            resetAddr=0;
            defaultAddr=0;
        }
    }
}
