/*
 * Values 0 and 1 are the same numbers UtilParam.conStatus uses for its states.
 */
using System;

namespace WeatherSensor_Pro.Enum
{
    enum UtilEnum
    {
        /**
        * 断开连接
        */
        Disconnected=0,
        /**
        * 连接成功
        */
        Connected=1

    }
}
