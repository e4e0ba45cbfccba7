/*
 * Reads the device's default java.util.Locale through Unity's JNI wrappers. The Locale object is
 * fetched on first use and cached in a field. Each public getter passes a Java method name to one
 * shared helper, which calls that method on the cached object and returns its string.
 */
using System;
using UnityEngine;

namespace com.elroria.assetbundle.utils.android
	{
		internal static class LocaleMethod
		{
			/// <summary>
			/// Names of java.util.Locale instance methods, passed as-is to Call.
			/// </summary>
			internal static string LocaleGetLanguage = "getLanguage";
			internal static string LocaleGetISO3Language = "getISO3Language";
			internal static string LocaleGetCountry = "getCountry";
		}


		public class AndroidNativeSdkBridge
		{
			private AndroidJavaClass localeClass;
			private AndroidJavaObject localeInstance;

			public AndroidNativeSdkBridge()
			{
			}

			private string AccessLocale(string methodName)
			{
				// Lazily fetches the locale so the Java lookup happens once per bridge instance.
				if (localeInstance == null)
					localeInstance = InstantiateLocaleClass();

				return localeInstance.Call<string>(methodName);
			}

			private AndroidJavaObject InstantiateLocaleClass()
			{
				try
				{
					localeClass = new AndroidJavaClass("java.util.Locale");
					// getDefault is static, so it is called on the class; the returned object
					// serves all later calls.
					localeInstance = localeClass.CallStatic<AndroidJavaObject>("getDefault");
					return localeInstance;
				}
				catch (Exception e)
				{
					Debug.LogError("System.Exception: " + e.ToString());
					// Rethrowing sends the failure on to the getter's caller, and localeInstance
					// stays null, so the next call tries again.
					throw;
				}
			}

			//Accessories
			public string GetLanguage()
			{
				return AccessLocale(LocaleMethod.LocaleGetLanguage);
			}

			public string GetISO3Language()
			{
				// Returns the three-letter language code, unlike GetLanguage's two-letter one.
				return AccessLocale(LocaleMethod.LocaleGetISO3Language);
			}

			public string GetCountry()
			{
				return AccessLocale(LocaleMethod.LocaleGetCountry);
			}
		}
	}
