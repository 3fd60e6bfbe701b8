/*
 * Pairs a text string with a WPF SolidColorBrush; both fields start as null.
 */
namespace WeatherSensor_Pro.Entity.Debug
{
    class DebugRecord
    {
        public string str;

        public System.Windows.Media.SolidColorBrush solidColorBrush;
    }
}
