/*
 * Fills the AddrParent fields with the humidity sensor's register addresses.
 */
namespace WeatherSensor_Pro.Entity.AddrManage
{
    public class AddrHumidity:AddrParent
    {
        public AddrHumidity()
        {
            readStartAddr = 0x2000;
            readEndingAddr = 0x202D;
            // Reads 0x202D − 0x2000 + 1 = 46 registers; the save range below gives 0x200B − 0x2000
            // + 1 = 12.
            readRegisterCount = readEndingAddr - readStartAddr + 1;
            saveStartAddr = 0x2000;
            saveEndingAddr = 0x200B;
            saveRegisterCount = saveEndingAddr - saveStartAddr + 1;

            resetAddr = 0x2015;
            defaultAddr = 0x2016;
        }
    }
}
