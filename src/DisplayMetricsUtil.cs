/// <summary>
/// Scales a font size authored for Android's base density of 160 dpi to the screen's dpi.
/// </summary>
public class DisplayMetricsUtil {

	public static int setFontSizeForResolution(int dpi, int size){
		return size * dpi / 160;
	}
}
