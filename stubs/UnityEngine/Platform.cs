// Stand-in for UnityEngine's Social API (UnityEngine.SocialPlatforms) and its Android bridge
// (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy). A Java class is reached as the C# stand-in
// whose full name is the Java class name.
// Only the members that the scripts, the other stand-ins or the host call.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowAchievementsUI();
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}

	/// <summary>The platform before any other is activated: nobody is ever signed in; progress it is given is reported to the host.</summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		public void ShowAchievementsUI() { }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Host.Report("Social ReportProgress " + achievementID + " " + progress);
			callback?.Invoke(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform { }
}

namespace UnityEngine
{
	public static class Social
	{
		private static ISocialPlatform _active;
		public static ISocialPlatform Active { get { return _active ?? (_active = new Local()); } set { _active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
	}

	public class AndroidJavaObject
	{
		private readonly Type type;
		public AndroidJavaObject(string className, params object[] args)
		{
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		private object Invoke(string methodName, object[] args)
		{
			MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			return m.Invoke(null, args);
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterfaceName;
		public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }

		/// <summary>The Java side calls the proxy's method of that name, or the delegate in its field of that name.</summary>
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			MethodInfo m = GetType().GetMethods(flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m != null) { m.Invoke(this, args); return null; }
			FieldInfo f = GetType().GetField(methodName, flags);
			(f?.GetValue(this) as Delegate)?.DynamicInvoke(args);
			return null;
		}
	}
}
