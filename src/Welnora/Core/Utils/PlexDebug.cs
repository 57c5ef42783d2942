/*
 * Thin wrappers over Unity's Debug logging. Plain Log calls exist only in builds that define
 * VERBOSE, while warnings, errors and exceptions are always logged.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Welnora.Core.Utils
{
	public static class PlexDebug 
	{
		/// <summary>
		/// Conditional removes each call, including the evaluation of its arguments, unless the
		/// VERBOSE symbol is defined.
		/// </summary>
		[Conditional("VERBOSE")]
		public static void Log(string message, UnityEngine.Object obj = null)
		{
			Debug.Log(message, obj);
		}
		
		public static void LogWarning(string message, UnityEngine.Object obj = null)
		{
			Debug.LogWarning(message, obj);
		}
		
		public static void LogError(string message, UnityEngine.Object obj = null)
		{
			Debug.LogError(message, obj);
		}
		
		public static void LogException(System.Exception e)
		{
			// Logs only the message, without the exception type or stack trace.
			Debug.LogError(e.Message);
		}
	}
}
