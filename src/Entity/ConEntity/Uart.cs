/*
 * Serializable set of serial-port settings stored as strings. The constructor sets each one to an
 * empty string, so none is null on a new instance.
 */
using System;

namespace WeatherSensor_Pro.Entity.ConEntity
{
    [Serializable]
    class Uart
    {
        public String customParam;
        public String baud;
        public String databit;
        public String stopbit;
        public String parity;
        public String uartft;
        public String uartfl;
        public Uart()
        {
            customParam = "";
            uartft = "";
            uartfl = "";
            baud = "";
            databit = "";
            stopbit = "";
            parity = "";
        }

    }
}
