using UnityEngine;

namespace com.elroria.deviceInfo.helper
{
	public static class LanguageHelper
	{
		/// <summary>
		/// Returns "language-country" from the Android locale, e.g. "en" and "US" give "en-US". An
		/// empty country gives just "en". If both are empty, it falls back to the
		/// Application.systemLanguage name.
		/// </summary>
		public static string GetLanguage()
		{
			string result;
			// Each using block releases its Java reference.
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using (AndroidJavaObject androidJavaObject2 = androidJavaObject.Call<AndroidJavaObject>("getResources", new object[0]))
					{
						using (AndroidJavaObject androidJavaObject3 = androidJavaObject2.Call<AndroidJavaObject>("getConfiguration", new object[0]))
						{
							using (AndroidJavaObject androidJavaObject4 = androidJavaObject3.Get<AndroidJavaObject>("locale"))
							{
								string text = androidJavaObject4.Call<string>("getCountry", new object[0]);
								string text2 = androidJavaObject4.Call<string>("getLanguage", new object[0]) + ((!string.IsNullOrEmpty(text)) ? ("-" + text) : string.Empty);
								result = ((!string.IsNullOrEmpty(text2)) ? text2 : Application.systemLanguage.ToString());
							}
						}
					}
				}
			}
			return result;
		}
	}
}
