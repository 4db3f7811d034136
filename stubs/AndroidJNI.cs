// Stand-in for the Android device's JNI bridge (UnityEngine.AndroidJNI and jvalue): no Java VM runs
// here. A handle indexes a table of what the stand-in hands out: classes, fields, methods, strings
// and intents. new Intent(action), setType and putExtra change an intent, Intent.createChooser wraps
// it with its title, and startActivity on the current activity prints what it was given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		/// <summary>A class, field or method, by its full name.</summary>
		sealed class Member
		{
			public readonly string name;
			public Member(string name) { this.name = name; }
		}

		sealed class Intent
		{
			public string action, type, title;
			public Intent target;
			public readonly Dictionary<string, string> extras = new Dictionary<string, string>();
			public override string ToString()
			{
				return "action " + action + ", type " + type + string.Concat(extras.Select(e => ", " + e.Key + " \"" + e.Value + "\""));
			}
		}

		/// <summary>The static fields that the device serves.</summary>
		static readonly Dictionary<string, object> statics = new Dictionary<string, object>
		{
			{ "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
			{ "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
			{ "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
			{ "com.unity3d.player.UnityPlayer.currentActivity", new Member("android.app.Activity") },
		};

		static readonly List<object> handles = new List<object> { null };

		static IntPtr Handle(object o)
		{
			handles.Add(o);
			return (IntPtr)(handles.Count - 1);
		}

		static object Get(IntPtr handle) { return handles[(int)handle]; }
		static string Text(jvalue v) { return (string)Get(v.l); }
		static IntPtr MemberOf(IntPtr classPtr, string name) { return Handle(new Member(((Member)Get(classPtr)).name + "." + name)); }
		static string Name(IntPtr member) { return ((Member)Get(member)).name; }

		public static IntPtr FindClass(string name) { return Handle(new Member(name)); }
		public static IntPtr GetStaticFieldID(IntPtr classPtr, string name, string sig) { return MemberOf(classPtr, name); }
		public static IntPtr GetMethodID(IntPtr classPtr, string name, string sig) { return MemberOf(classPtr, name); }
		public static IntPtr GetStaticMethodID(IntPtr classPtr, string name, string sig) { return MemberOf(classPtr, name); }
		public static IntPtr GetStaticObjectField(IntPtr classPtr, IntPtr fieldID) { return Handle(statics[Name(fieldID)]); }
		public static IntPtr NewStringUTF(string bytes) { return Handle(bytes); }
		public static IntPtr NewGlobalRef(IntPtr obj) { return Handle(Get(obj)); }
		public static void DeleteGlobalRef(IntPtr obj) { handles[(int)obj] = null; }

		/// <summary>new Intent(action), the one constructor that is served.</summary>
		public static IntPtr NewObject(IntPtr classPtr, IntPtr methodID, jvalue[] args)
		{
			return Handle(new Intent { action = Text(args[0]) });
		}

		/// <summary>Intent.setType and Intent.putExtra; both answer the intent.</summary>
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			Intent intent = (Intent)Get(obj);
			if (Name(methodID).EndsWith(".setType")) intent.type = Text(args[0]);
			else intent.extras[Text(args[0])] = Text(args[1]);
			return obj;
		}

		/// <summary>Intent.createChooser(target, title).</summary>
		public static IntPtr CallStaticObjectMethod(IntPtr classPtr, IntPtr methodID, jvalue[] args)
		{
			return Handle(new Intent { action = "android.intent.action.CHOOSER", target = (Intent)Get(args[0].l), title = Text(args[1]) });
		}

		/// <summary>Activity.startActivity(intent): prints what the user's share menu would offer.</summary>
		public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			Intent intent = (Intent)Get(args[0].l);
			Console.WriteLine("startActivity: chooser \"" + intent.title + "\" for " + intent.target);
		}
	}
}
