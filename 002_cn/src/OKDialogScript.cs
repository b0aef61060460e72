/*
 * Confirmation dialog that shows a message and, on OK, quits the application, first shutting the
 * SDK down when Main.isEixtPlat is set.
 */
using UnityEngine;

public class OKDialogScript : MonoBehaviour
{
	public UILabel DesLabel;

	#region Mono
	#endregion

	#region IEvent
	#endregion

	#region IEventHandle
	#endregion

	#region Function

	public OKDialogScript ()
	{
	}

	public void SetDesLabel (string str)
	{
		DesLabel.text = str;
	}

	
	/// <summary>
	/// The SDK exit runs before Application.Quit, so the platform is shut down before the app
	/// closes.
	/// </summary>
	private void ClickOK ()
	{
		if(Main.isEixtPlat)
		{
			OutMgr.ExitSDK();
		}

		Application.Quit();
	}

	#endregion
}
