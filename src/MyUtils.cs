/// <summary>
/// Text glyphs for the menus: the browse arrows and the notches of the volume and spec bars.
/// </summary>
public static class MyUtils {

	// Left- and right-pointing triangles.
	private const int arrowLeft = 9668;
	private const int arrowRight = 9658;

	/// <summary>
	/// The character with the given code as a string, e.g. 9658 gives a right-pointing triangle.
	/// </summary>
	public static string intToAscii(int code) {
		return ((char)code).ToString();
	}

	public static string asciiLeft() {
		return intToAscii(arrowLeft);
	}

	public static string asciiRight() {
		return intToAscii(arrowRight);
	}

	/// <summary>
	/// A bar of count right triangles; zero or less gives an empty string.
	/// </summary>
	public static string asciiRight(int count) {
		string bar = string.Empty;
		for (int i = 0; i < count; i++) {
			bar += asciiRight();
		}
		return bar;
	}
}
