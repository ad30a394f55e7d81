/*
 * Shared colors. Purple and pink are built from byte channels by PUtil.MakeColor, and the rest
 * reuse Unity's built-ins.
 */
using UnityEngine;

public class ConstColor {
	public static Color white = Color.white;
	public static Color gray = Color.gray;
	public static Color yellow = Color.yellow;
	public static Color purple = PUtil.MakeColor(0xFF, 0x06, 0xFA);
	public static Color pink = PUtil.MakeColor( 0xFF, 0x64, 0xFE );
	public static Color blue = Color.blue;
	public static Color green = Color.green;
	
}
