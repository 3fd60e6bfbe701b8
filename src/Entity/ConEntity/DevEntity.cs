/*
 * Serializable device settings object holding a Uart and several string or integer settings. Its
 * constructor sets WKMOD to "MASTER", NATEN and UATEN to "OFF", RSTIM to 0 and rstim to "0", and
 * leaves both AT enable strings empty.
 */
using System;

namespace WeatherSensor_Pro.Entity.ConEntity
{
    [Serializable]
    class DevEntity
    {

        public Uart uart;
        public String WKMOD;
        public int RSTIM;
        public String NATEN;
        public String UATEN;
        public String netATEnable;
        public String uartATEnable;
        public String rstim;

        public DevEntity()
        {
            uart = new Uart();
            RSTIM = 0;
            WKMOD = "MASTER";
            NATEN = "OFF";
            UATEN = "OFF";
            rstim = "0";
            netATEnable = "";
            uartATEnable = "";
        }


    }
}
