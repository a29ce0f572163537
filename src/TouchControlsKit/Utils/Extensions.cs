/*
 * Holds shared tint colors for on-screen controls, plus a locator for the GUI camera that looks up
 * its camera and transform on first use and caches them in static fields.
 */
namespace TouchControlsKit.Utils
{
	using UnityEngine;

	public static class ElementTransparency
	{
		public static Color32 colorHalfGuiTexture = new Color32(255, 255, 255, 78);
		public static Color32 colorHalfSprite     = new Color32(255, 255, 255, 150);
		public static Color32 colorZeroAll        = new Color32(255, 255, 255, 000);
	}

    [RequireComponent(typeof(Camera))]
	public sealed class GuiCamera : MonoBehaviour
	{
		private static Camera myCamera = null;
		public static Camera guiCamera
		{
            get
            {
                // Unity's overloaded null check treats a destroyed camera as missing, so after a
                // scene change the lookup runs again.
                if (!myCamera)
                {
                    myCamera = FindObjectOfType<GuiCamera>().GetComponent<Camera>();
                }
                return myCamera;
            }
		}
		private static Transform myTransform;
		public static Transform guiCameraTransform
		{
            get
            {
                if (!myTransform)
                {
                    myTransform = FindObjectOfType<GuiCamera>().transform;
                }
                return myTransform;
            }
		}

		public static Vector2 ScreenToWorldPoint(Vector2 pos)
		{
			return guiCamera.ScreenToWorldPoint(pos);
		}
	}
}
