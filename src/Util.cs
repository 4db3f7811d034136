/*
 * Static helpers for input filtering and GUI scaling. returnOnlyDigit and IsDigitsOnly work on
 * strings. The ResizeGUI family scales coordinates laid out for an 800 by 600 design to the
 * current screen. The GUISizeToScreenSize pair instead sets a scaling GUI.matrix and maps rects
 * through it.
 */
using UnityEngine;

public static class Util {
	public static string returnOnlyDigit(string str)
	{
		if ((!string.IsNullOrEmpty(str)) && (!IsDigitsOnly(str)))
		{
			// Only the last character is dropped, so "12a" becomes "12" but "a12" becomes "a1";
			// null and empty strings are returned unchanged.
			return str.Substring(0, str.Length - 1);
		} 
		else
		{
			return str;
		}
	}

	public static bool IsDigitsOnly(string str)
	{
		// Only ASCII 0 to 9 pass, and an empty string counts as digits only.
		foreach (char c in str)
		{
			if (c < '0' || c > '9')
				return false;
		}
		
		return true;
	}


	//statische Methode zur Bestimmung der relativen Bildschirmgröße
	public static Rect ResizeGUI(Rect _rect){
		return ResizeGUI(_rect.x, _rect.y, _rect.width, _rect.height);
	}
	
	public static Rect ResizeGUI(float x, float y, float w, float h){
		// For example, on a 1600-pixel-wide screen, w = 200 gives 200/800*1600 = 400.
		float rw = (w / 800)* Screen.width;
		float rh = (h / 600)* Screen.height;
		float rx = (x / 800)* Screen.width;
		float ry = (y / 600)* Screen.height;
		return new Rect(rx, ry, rw, rh);
	}
	
	public static float ResizeGUIWidth(float w){
		return w / 800 * Screen.width;
	}
	
	public static float ResizeGUIHeight(float h){
		return h / 600 * Screen.height;
	}

	public static void GUISizeToScreenSizeAuto(int optimizedWidth, int optimizedHeight)
	{
		// Each scale factor is screen size over the designed size, for example 1920/960 = 2
		// horizontally.
		Vector2 r=new Vector2((float)Screen.width/optimizedWidth,(float)Screen.height/optimizedHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,new Vector3(r.x,r.y,1f));
	}

	public static Rect GUISizeToScreenSize(Rect rect){
		// MultiplyVector ignores translation, so only the matrix's scale and rotation move the
		// position.
		Vector2 newpos=GUI.matrix.MultiplyVector(new Vector2(rect.x,rect.y));
		Vector2 newsize=GUI.matrix.MultiplyVector(new Vector2(rect.width,rect.height));
		return new Rect(newpos.x,newpos.y,newsize.x,newsize.y);
	}
}
