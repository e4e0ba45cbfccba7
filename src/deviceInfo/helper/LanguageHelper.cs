/*
 * Builds a locale tag by walking Android objects from the current Unity activity down to its
 * configuration locale, joining language and country as "language-country" and falling back to
 * Unity's system language name when that tag is empty.
 */
using UnityEngine;

namespace com.elroria.deviceInfo.helper
{
	public static class LanguageHelper
	{
		public static string GetLanguage()
		{
			string result;
			// Each using block disposes its Java object reference when the block exits.
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using (AndroidJavaObject resources = activity.Call<AndroidJavaObject>("getResources", new object[0]))
					{
						using (AndroidJavaObject configuration = resources.Call<AndroidJavaObject>("getConfiguration", new object[0]))
						{
							using (AndroidJavaObject locale = configuration.Get<AndroidJavaObject>("locale"))
							{
								string country = locale.Call<string>("getCountry", new object[0]);
								// "en" and "US" give "en-US"; an empty country gives just "en".
								string language = locale.Call<string>("getLanguage", new object[0]) + ((!string.IsNullOrEmpty(country)) ? ("-" + country) : string.Empty);
								// Only when even the language is empty does this return the enum
								// name, such as "English".
								result = ((!string.IsNullOrEmpty(language)) ? language : Application.systemLanguage.ToString());
							}
						}
					}
				}
			}
			return result;
		}
	}
}
