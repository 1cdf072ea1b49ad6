/*
 * Stand-in for the Android side that shows the ads: AndroidJavaClass and AndroidJavaObject reach a
 * stand-in activity whose Call(name) writes "activity NAME" (ShowAd, ShowAdExit) and does nothing more.
 */
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName) { Console.WriteLine("activity " + methodName); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}
}
