/*
 * Extension helpers for WPF colours and brushes. They pick black or white text for a background by
 * its weighted brightness, turn brushes or colour text into colours, and make frozen copies of a
 * brush with a new opacity.
 */
using System.Windows;
using System.Windows.Media;

namespace JalvaDor;

public static class ColorUtils
{
	public static Brush GetColorByLuminancy(this SolidColorBrush referenceColor)
	{
		if (referenceColor == null)
		{
			return null;
		}
		return referenceColor.ToColor().GetColorByLuminancy();
	}

	public static Brush GetColorByLuminancy(this Color referenceColor)
	{
		// The weights are the Rec. 709 luma coefficients over 0–255 channels; pure red gives
		// 0.2126 × 255 ≈ 54, which is at most 119, so white is returned.
		double luminance = 0.2126 * referenceColor.R + 0.7152 * referenceColor.G + 0.0722 * referenceColor.B;
		if (luminance <= 119.0)
		{
			return System.Windows.Media.Brushes.White;
		}
		return System.Windows.Media.Brushes.Black;
	}

	public static Color ToColor(this SolidColorBrush brush)
	{
		return brush.Color;
	}

	/// <summary>
	/// The colour of a name or "#AARRGGBB" text.
	/// </summary>
	public static Color ToColor(this string colorText)
	{
		return (Color)ColorConverter.ConvertFromString(colorText);
	}

	public static SolidColorBrush GetBrushOpacity(this SolidColorBrush solidBrush, double opacity)
	{
		// Only the clone gets the new opacity, so the source brush is left unchanged.
		SolidColorBrush brush = solidBrush.CloneCurrentValue();
		brush.Opacity = opacity;
		InternalUtils.TryFreeze(brush);
		return brush;
	}
}
