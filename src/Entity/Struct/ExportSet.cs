/*
 * Serializable pair of an integer sensor type and a byte array.
 */
using System;

namespace WeatherSensor_Pro.Entity.Struct
{
    [Serializable]
    class ExportSet
    {
        public int sensor_type { get; set; }
        public byte[] deviceConfigData { get; set; }

    }
}
