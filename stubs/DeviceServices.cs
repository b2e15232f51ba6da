// Stand-in for the Android native plug-in's device services (AndroidNativeUtility,
// AN_PackageCheckResult, AndroidNotificationManager, AN_PoupsProxy) and its helpers
// (SA.Common.Pattern.Singleton<T>, SA.Common.Models): no other app is installed on this device;
// notifications and popups are printed.
using System;
using UnityEngine;

namespace SA.Common.Pattern
{
	/// <summary>
	/// One lazily made instance per class: T.Instance and Singleton&lt;T&gt;.Instance are the same
	/// object.
	/// </summary>
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		static T instance;

		static Singleton ()
		{
			// A reset engine stands for a fresh start of the app: a new instance then.
			Engine.Resetting += delegate { instance = null; };
		}

		public static T Instance {
			get {
				if (instance == null) {
					instance = new T ();
				}
				return instance;
			}
		}
	}
}

namespace SA.Common.Models
{
	/// <summary>
	/// The outcome of a plug-in request.
	/// </summary>
	public class Result
	{
		readonly bool succeeded;

		public Result (bool succeeded)
		{
			this.succeeded = succeeded;
		}

		public bool IsSucceeded {
			get { return succeeded; }
		}
	}
}

public class AN_PackageCheckResult : SA.Common.Models.Result
{
	public readonly string packageName;

	public AN_PackageCheckResult (string packageName, bool isInstalled) : base (isInstalled)
	{
		this.packageName = packageName;
	}
}

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
	public static Action<AN_PackageCheckResult> OnPackageCheckResult;

	static AndroidNativeUtility ()
	{
		Engine.Resetting += delegate { OnPackageCheckResult = null; };
	}

	/// <summary>
	/// No other app is installed: the result, raised at once, is never a success.
	/// </summary>
	public void CheckIsPackageInstalled (string packageName)
	{
		Debug.Log ("[Device] App " + packageName + " is not installed");
		if (OnPackageCheckResult != null) {
			OnPackageCheckResult (new AN_PackageCheckResult (packageName, false));
		}
	}
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
	int lastId;

	/// <summary>
	/// Prints the notification; returns its id.
	/// </summary>
	public int ScheduleLocalNotification (string title, string message, int seconds)
	{
		lastId++;
		Debug.Log ("[Device] Notification " + lastId + " scheduled in " + seconds + " s: " + title + " - " + message);
		return lastId;
	}
}

public static class AN_PoupsProxy
{
	public static void showMessage (string title, string message)
	{
		Debug.Log ("[Device] Popup: " + title + " - " + message);
	}
}
