/*
 * Acts as a WPF multi-binding converter that returns the first bound value minus the second as a
 * double, with negative results raised to zero; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace WeatherSensor_Pro.Converter
{
    public class SubtractConverter : IMultiValueConverter // 必须实现 IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2)
                return 0d;

            double minusValue;
            double plusValue;
            // 安全转换（避免非数值类型报错）
            if (double.TryParse(values[0].ToString(), out plusValue) &&
                double.TryParse(values[1].ToString(), out minusValue))
            {
                return Math.Max(0, plusValue - minusValue); // 负数时返回 0
            }
            return 0d;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("反向转换未实现");
        }
    }
}
