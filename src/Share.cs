/*
 * Offers two ways to share content. An OnGUI button runs the Android path, which goes through JNI:
 * it builds an ACTION_SEND intent of type text/plain with subject and text extras, wraps it in a
 * chooser and starts it from Unity's current activity. The static share method instead opens a
 * Facebook feed dialog URL built from URL-escaped parameters. The JNI path needs an Android
 * runtime.
 */
using UnityEngine;
using System;


public class Share : MonoBehaviour {
	private const string AppId = "YOUR_FACEBOOK_APP_ID";
	private const string ShareUrl = "http://www.facebook.com/dialog/feed";
	
	void OnGUI(){
		// Draws a 500 by 500 button on every GUI pass, and a click shares fixed test strings
		// through the Android chooser.
		if(GUILayout.Button("Share", GUILayout.Width(500), GUILayout.Height(500) )){
			shareText("test","test","test");
		}
	}
	
	/// <summary>
	/// Appends each argument URL-escaped, so spaces or ampersands in a caption cannot split the
	/// query into extra parameters.
	/// </summary>
	public static void share(string link, string pictureLink, string name, string caption, string description, string redirectUri)
	{
		Application.OpenURL(
			ShareUrl +
				"?app_id=" + AppId +
				"&link=" + WWW.EscapeURL(link) +
				"&picture=" + WWW.EscapeURL(pictureLink) +
				"&name=" + WWW.EscapeURL(name) +
				"&caption=" + WWW.EscapeURL(caption) +
				"&description=" + WWW.EscapeURL(description) +
				"&redirect_uri=" + WWW.EscapeURL(redirectUri)
			);
	}
	
	
	void shareText(string headline, string subject, string message)
	{
		// Finds Unity's player class so its currentActivity static field can be read later to
		// launch the chooser.
		IntPtr unityClass = AndroidJNI.FindClass ("com.unity3d.player.UnityPlayer");
		IntPtr activityField = AndroidJNI.GetStaticFieldID (unityClass, "currentActivity", "Landroid/app/Activity;");
		IntPtr intentClass = AndroidJNI.FindClass ("android.content.Intent");
		IntPtr intentInit = AndroidJNI.GetMethodID (intentClass, "<init>", "(Ljava/lang/String;)V");
		IntPtr activityClass = AndroidJNI.FindClass ("android.app.Activity");
		IntPtr activityStartActivity = AndroidJNI.GetMethodID (activityClass, "startActivity", "(Landroid/content/Intent;)V");
		
		// Reads the Intent string constants at runtime from the class instead of hard-coding their
		// values.
		jvalue actionSendField =       GetFieldString (intentClass, "ACTION_SEND"); 
		jvalue extraSubjectField =       GetFieldString (intentClass, "EXTRA_SUBJECT"); 
		jvalue extraTextField =        GetFieldString (intentClass, "EXTRA_TEXT");
		
		jvalue[] initParams = new jvalue[ 1 ];
		initParams [0] = actionSendField;
		// Calls the constructor new Intent(action) with ACTION_SEND as its only argument.
		IntPtr intentObject = AndroidJNI.NewObject (intentClass, intentInit, initParams);
		
		
		IntPtr setTypeMethod = AndroidJNI.GetMethodID (intentClass, "setType", "(Ljava/lang/String;)Landroid/content/Intent;");
		IntPtr putExtraMethod = AndroidJNI.GetMethodID (intentClass, "putExtra", "(Ljava/lang/String;Ljava/lang/String;)Landroid/content/Intent;");
		IntPtr createChooserMethod = AndroidJNI.GetStaticMethodID (intentClass, "createChooser", "(Landroid/content/Intent;Ljava/lang/CharSequence;)Landroid/content/Intent;");
		
		
		jvalue[] setTypeParams = new jvalue[ 1 ];
		setTypeParams[ 0 ].l = AndroidJNI.NewStringUTF ("text/plain");
		// text/plain makes the chooser list apps that accept plain text; the Intent that setType
		// returns is ignored.
		AndroidJNI.CallObjectMethod (intentObject, setTypeMethod, setTypeParams);
		
		jvalue[] putExtraSubjectParams = new jvalue[ 2 ];
		putExtraSubjectParams[ 0 ] = extraSubjectField;
		putExtraSubjectParams[ 1 ].l = AndroidJNI.NewStringUTF (subject);
		AndroidJNI.CallObjectMethod (intentObject, putExtraMethod, putExtraSubjectParams);
		
		jvalue[] putExtraTextParams = new jvalue[ 2 ];
		putExtraTextParams[ 0 ] = extraTextField;
		putExtraTextParams[ 1 ].l = AndroidJNI.NewStringUTF (message);
		AndroidJNI.CallObjectMethod (intentObject, putExtraMethod, putExtraTextParams);
		
		// The global reference keeps the intent alive across the chooser call and is released at
		// the end of the method.
		IntPtr globalIntentObject = AndroidJNI.NewGlobalRef (intentObject);
		jvalue[] createChooserParams = new jvalue[ 2 ];
		createChooserParams[ 0 ].l = globalIntentObject;
		createChooserParams[ 1 ].l = AndroidJNI.NewStringUTF (headline);
		// createChooser wraps the intent and uses headline as the chooser title.
		IntPtr chooserIntent = AndroidJNI.CallStaticObjectMethod (intentClass, createChooserMethod, createChooserParams);
		
		IntPtr activityObject = AndroidJNI.GetStaticObjectField (unityClass, activityField);
		jvalue[] activityStartActivityParams = new jvalue[ 1 ];
		activityStartActivityParams[ 0 ].l = chooserIntent;
		// Launches the chooser from the current activity, which hands the choice of app to
		// Android's picker.
		AndroidJNI.CallVoidMethod (activityObject, activityStartActivity, activityStartActivityParams);
		
		AndroidJNI.DeleteGlobalRef (globalIntentObject);
	}
	
	/// <summary>
	/// Reads a static String field by name and puts it in the object slot of a jvalue, ready to
	/// pass as a JNI argument.
	/// </summary>
	jvalue GetFieldString (IntPtr classPtr, string fieldName)
	{
		IntPtr field = AndroidJNI.GetStaticFieldID (classPtr, fieldName, "Ljava/lang/String;");
		return new jvalue {l = AndroidJNI.GetStaticObjectField (classPtr, field)};
	}
}
