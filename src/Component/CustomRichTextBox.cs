/*
 * Subclasses the WPF RichTextBox and adds nothing, so it behaves exactly like the base control.
 */
using System.Windows.Controls;


namespace WeatherSensor_Pro.Component
{
    // 自定义RichTextBox类
    public class CustomRichTextBox : RichTextBox
    {
        

        public CustomRichTextBox() : base()
        {
        }

        


    }
}
