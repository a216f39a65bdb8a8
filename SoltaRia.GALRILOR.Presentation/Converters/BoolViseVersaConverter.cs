/*
 * Swaps a bool for its opposite in both directions, since ConvertBack reuses Convert.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;


namespace SoltaRia.GALRILOR.Presentation.Converters
{
/// <summary>
/// Converts a Boolean value to its opposite Boolean value.
/// </summary>
	public class BoolViseVersaConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
			{
				// Only an exact bool target is served; any other target type, nullable bool
				// included, gets UnsetValue. A value that is not a bool throws on the cast.
				if(targetType != typeof(bool))
				return DependencyProperty.UnsetValue;
				else
				return !(bool)value;
			}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
			{
				return this.Convert(value, targetType, parameter, cultureInfo);
			}
	}
}
