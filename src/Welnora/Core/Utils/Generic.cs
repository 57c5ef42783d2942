/*
 * Null-tolerant helpers for loosely typed data held as object and Dictionary<string, object>, plus
 * small IEnumerable conveniences. Each lookup or conversion returns null or a caller-supplied
 * fallback instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnora.Core.Utils
{
	public static class Generic
	{
		public static Dictionary<string, object> ToDictionaryOrNull(this object obj)
		{
			var dict = new Dictionary<string, object>();
			if (obj == null)
				return null;
			try
			{
				// A failed cast throws InvalidCastException, which the catch turns into null.
				dict = (Dictionary<string, object>) (obj);
				return dict;
			}
			catch
			{
				return null;
			}
		}
		
		public static object GetValue(this Dictionary<string, object> dictionary, string key)
		{
			if (dictionary == null)
				return null;
			// Null is returned both for a missing key and for a key whose stored value is null, so
			// callers cannot tell the two apart.
			if (dictionary.ContainsKey(key))
				return dictionary[key];
			return null;
		}
		
		public static Type GetValue<Type>(this Dictionary<string, object> dictionary, string key)
			where Type : class
		{
			if (dictionary == null)
				return null;
			if (dictionary.ContainsKey(key))
				return (dictionary[key] as Type);
			return null;
		}
		
		public static void ForEach<T>(this IEnumerable<T> collection, Action<T> action)
		{
			foreach (var item in collection)
				action(item);
		}
		
		public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection)
		{
			return collection == null || !collection.Any();
		}
		
		public static int ToIntegerOr(this object obj, int value)
		{
			var result = value;
			var objStr = string.Empty;
			if (obj == null)
				return result;
			try
			{
				objStr = obj.ToString();
				// Parses the value's text form. Example: 42 or "42" gives 42, while "12.5" or
				// "abc" makes int.Parse throw, so the fallback value is returned.
				result = int.Parse(objStr);
				return result;
			}
			catch
			{
				return result;
			}
		}
	}
}
