using System;
using System.Globalization;
using System.Windows.Data;

namespace CYSAVEX.Client.UserControl
{
    /// <summary>
    /// 单选按钮与枚举值：值等于参数时选中，选中时取参数
    /// </summary>
    public class EnumBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? parameter : Binding.DoNothing;
        }
    }
}
