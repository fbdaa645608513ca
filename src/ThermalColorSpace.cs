/*
 * Turns a 0-to-1 heat value into a colour by picking an entry from a fixed colour table, where 1
 * selects the first entry and 0 the last. By default the heat first passes through a steep curve
 * that keeps most inputs near the cool end. Two more helpers give an inverted lookup over a
 * quarter of the range and plain greyscale.
 */
using UnityEngine;

public static class ThermalColorSpace {
	
	/// <summary>
	/// The entries run from hottest at index 0 to coolest at the end, because GetTemperature01
	/// reads them in reverse.
	/// </summary>
	private static Color[] colors = new Color[] { new Color(0.60784316f, 0.7372549f, 1f, 1f), new Color(0.60784316f, 0.7372549f, 1f, 1f), new Color(0.60784316f, 0.7372549f, 1f, 1f), new Color(0.60784316f, 0.7372549f, 1f, 1f), new Color(0.6117647f, 0.7372549f, 1f, 1f), new Color(0.6117647f, 0.7372549f, 1f, 1f), new Color(0.6117647f, 0.7411765f, 1f, 1f), new Color(0.6117647f, 0.7411765f, 1f, 1f), new Color(0.6117647f, 0.7411765f, 1f, 1f), new Color(0.6156863f, 0.7411765f, 1f, 1f), new Color(0.6156863f, 0.7411765f, 1f, 1f), new Color(0.6156863f, 0.7411765f, 1f, 1f), new Color(0.6156863f, 0.7411765f, 1f, 1f), new Color(0.6156863f, 0.7411765f, 1f, 1f), new Color(0.61960787f, 0.74509805f, 1f, 1f), new Color(0.61960787f, 0.74509805f, 1f, 1f), new Color(0.61960787f, 0.74509805f, 1f, 1f), new Color(0.61960787f, 0.74509805f, 1f, 1f), new Color(0.62352943f, 0.74509805f, 1f, 1f), new Color(0.62352943f, 0.74509805f, 1f, 1f), new Color(0.62352943f, 0.7490196f, 1f, 1f), new Color(0.62352943f, 0.7490196f, 1f, 1f), new Color(0.627451f, 0.7490196f, 1f, 1f), new Color(0.627451f, 0.7490196f, 1f, 1f), new Color(0.627451f, 0.7490196f, 1f, 1f), new Color(0.6313726f, 0.7529412f, 1f, 1f), new Color(0.6313726f, 0.7529412f, 1f, 1f), new Color(0.6313726f, 0.7529412f, 1f, 1f), new Color(0.63529414f, 0.7529412f, 1f, 1f), new Color(0.63529414f, 0.75686276f, 1f, 1f), new Color(0.6392157f, 0.75686276f, 1f, 1f), new Color(0.6392157f, 0.75686276f, 1f, 1f), new Color(0.6392157f, 0.7607843f, 1f, 1f), new Color(0.6431373f, 0.7607843f, 1f, 1f), new Color(0.6431373f, 0.7607843f, 1f, 1f), new Color(0.64705884f, 0.7647059f, 1f, 1f), new Color(0.6509804f, 0.7647059f, 1f, 1f), new Color(0.6509804f, 0.7647059f, 1f, 1f), new Color(0.654902f, 0.76862746f, 1f, 1f), new Color(0.65882355f, 0.76862746f, 1f, 1f), new Color(0.65882355f, 0.77254903f, 1f, 1f), new Color(0.6627451f, 0.77254903f, 1f, 1f), new Color(0.6666667f, 0.7764706f, 1f, 1f), new Color(0.67058825f, 0.7764706f, 1f, 1f), new Color(0.6745098f, 0.78039217f, 1f, 1f), new Color(0.6784314f, 0.78431374f, 1f, 1f), new Color(0.68235296f, 0.78431374f, 1f, 1f), new Color(0.6862745f, 0.7882353f, 1f, 1f), new Color(0.6901961f, 0.7921569f, 1f, 1f), new Color(0.69411767f, 0.79607844f, 1f, 1f), new Color(0.7019608f, 0.8f, 1f, 1f), new Color(0.7058824f, 0.8039216f, 1f, 1f), new Color(0.7137255f, 0.80784315f, 1f, 1f), new Color(0.72156864f, 0.8117647f, 1f, 1f), new Color(0.7294118f, 0.8156863f, 1f, 1f), new Color(0.7372549f, 0.8235294f, 1f, 1f), new Color(0.7490196f, 0.827451f, 1f, 1f), new Color(0.75686276f, 0.8352941f, 1f, 1f), new Color(0.76862746f, 0.84313726f, 1f, 1f), new Color(0.78431374f, 0.8509804f, 1f, 1f), new Color(0.8f, 0.85882354f, 1f, 1f), new Color(0.8156863f, 0.87058824f, 1f, 1f), new Color(0.8392157f, 0.88235295f, 1f, 1f), new Color(0.8627451f, 0.8980392f, 1f, 1f), new Color(0.8901961f, 0.9137255f, 1f, 1f), new Color(0.92156863f, 0.93333334f, 1f, 1f), new Color(0.9607843f, 0.9529412f, 1f, 1f), new Color(1f, 0.9764706f, 0.99215686f, 1f), new Color(1f, 0.9529412f, 0.9372549f, 1f), new Color(1f, 0.9254902f, 0.8784314f, 1f), new Color(1f, 0.89411765f, 0.80784315f, 1f), new Color(1f, 0.85882354f, 0.7294118f, 1f), new Color(1f, 0.81960785f, 0.6392157f, 1f), new Color(1f, 0.76862746f, 0.5372549f, 1f), new Color(1f, 0.7058824f, 0.41960785f, 1f), new Color(1f, 0.6313726f, 0.28235295f, 1f), new Color(1f, 0.5372549f, 0.07058824f, 1f), new Color(1f, 0.42745098f, 0f, 1f), new Color(1f, 0.2f, 0f, 1f) };
	
	public static Color GetTemperature01(float heatPercent, bool doNastyThings = true) {
		
		// Clamping first keeps out-of-range input from indexing outside the table.
		heatPercent = Mathf.Clamp01(heatPercent);
		
		if (doNastyThings) {
			
			heatPercent = increase01(heatPercent);
			// The second clamp keeps the curve's float result inside 0..1 before it becomes an
			// index.
			heatPercent = Mathf.Clamp01(heatPercent);
		}
		
		int length = colors.Length - 1;
		// The index counts back from the end: with the curve off, heat 0 gives the last entry,
		// heat 1 gives index 0, and heat 0.5 gives the middle entry, rounded.
		int ind = length - Mathf.RoundToInt(heatPercent * length);
		return colors[ind];
	}
	
	/// <summary>
	/// Computes ((f + 1)^20 - 1) / (2^20 - 1), which keeps 0 at 0 and 1 at 1 but flattens the low
	/// end: 0.5 becomes about 0.003 and 0.9 about 0.36.
	/// </summary>
	static float increase01(float f) {
		
		float nasty = 20;
		
		f++;
		f = Mathf.Pow(f, nasty);
		f--;
		f = f / (Mathf.Pow(2, nasty) - 1);
		
		return f;
	}
	
	public static Color GetInverseTemperature01(float p) {
		
		// Skips the curve and maps p of 0 to heat 0.25 and p of 1 to heat 0, so p in 0..1 uses
		// only the coolest quarter of the table. Negative p reaches hotter entries, up to a
		// clamped heat of 1.
		return GetTemperature01(Mathf.Clamp01(0.25f - (p / 4f)), false);
	}
	
	public static Color GetBW01(float p) {
		
		// Uses p for all three channels with full alpha, and p is not clamped here.
		return new Color(p, p, p);
	}
}
