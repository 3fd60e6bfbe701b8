/*
 * Plain data class with name, age, gender and email properties, none initialized.
 */
namespace WeatherSensor_Pro.Entity.test
{
    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
    }
}
