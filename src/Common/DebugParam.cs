/*
 * Holds one static counter, starting at zero, shared across the whole process.
 */
namespace WeatherSensor_Pro.Common
{
    class DebugParam
    {
        public DebugParam() { }
        public static int readCount = 0;
    }
}
