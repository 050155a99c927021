/*
 * Shows native Android dialogs by calling static Java methods on a plugin class through Unity's
 * Java bridge. The int results are ignored.
 */
using UnityEngine;

public class NativeAndroidBridge : MonoBehaviour
{
	public static void showDialogRate( string title, string msg, string url)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.lanmeza.nativedialog.NativeDialog"); 
		if(jc != null)
		{
			jc.CallStatic<int>("showDialogRating", title, msg, url);
		}
	}
	
	//  =========================================== CHECK BOX/DIALOG ANDROID
	public static void showAndroidDialog(string title, string msg)
	{
		// An instance is built here, but only a static method is called on it.
		AndroidJavaObject nativeDialog = new AndroidJavaObject("com.lanmeza.nativedialog.NativeDialog");
		if(nativeDialog!=null)
		{
			nativeDialog.CallStatic<int>("showResetScoreDialog", title, msg);
		}
	}
}
