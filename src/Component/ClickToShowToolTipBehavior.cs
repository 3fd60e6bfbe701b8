/*
 * Declares an empty internal class with no members and no behavior.
 */
namespace WeatherSensor_Pro.Component
{
    internal class ClickToShowToolTipBehavior
    {
    }
}
