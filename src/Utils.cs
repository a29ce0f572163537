/*
 * Converts coordinates given on an 800 by 480 reference layout into screen pixels; percX and percY
 * compute the same values as getX and getY.
 */
using UnityEngine;

public class Utils {
    public static float getX(float valX)
    {
        // For example, 400 on a screen 1920 pixels wide is 50 percent, which gives 960.
        float per = (valX / 800) * 100;
        return ((per / 100) * Screen.width);
    }
    public static float getY(float valY)
    {
        float per = (valY / 480) * 100;
        return ((per / 100) * Screen.height);
    }

    public bool isBackKeyPressed()
	{
		return (Input.GetKeyDown(KeyCode.Escape));
    }

    public static float percX(float valX)
    {
        float per = (valX / 800) * 100;
        return ((per / 100) * Screen.width);
    }
    public static float percY(float valY)
    {
        float per = (valY / 480) * 100;
        return ((per / 100) * Screen.height);
    }
}
