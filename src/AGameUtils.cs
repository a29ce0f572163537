using UnityEngine;

public class AGameUtils
{
	/// <summary>
	/// Opens the mail app on a feedback mail, the way more_apps opens its store page.
	/// </summary>
	public static void SendFeedbackMail ()
	{
		Application.OpenURL ("mailto:feedback@example.com?subject=Feedback");
	}
}
