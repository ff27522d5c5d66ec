/*
 * A WPF binding converter that negates boolean values in both directions, so source-to-target and
 * target-to-source behave the same.
 */
using System;
using System.Windows;
using Schirmfoto.Properties;



namespace Schirmfoto.Utils
{
    #region CONVERTER BoolInverterConverter

    public class BoolInverterConverter : System.Windows.Data.IValueConverter
    {
        

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                return !(bool) value;
            }
            // Values that are not bool, null included, are handed back unchanged instead of being
            // converted or rejected.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                return !(bool)value;
            }
            return value;
        }
    }
    #endregion
}
