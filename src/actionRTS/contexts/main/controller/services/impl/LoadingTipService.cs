/*
 * Returns a random loading tip text id of the form loadingtip_N; Init sets the tip count, and a
 * count of 0 gives an empty string.
 */
namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
	using System;
	using UnityEngine;

	public class LoadingTipService : ILoadingTipService
	{
		private uint _numberOfTips;

		public void Init(uint numberOfTips)
		{
			_numberOfTips = numberOfTips;
		}

		public string TextIdPrefix { get { return "loadingtip_"; } }

		public string GetTip()
		{
			if (_numberOfTips == 0)
			{
				return String.Empty;
			}

			// The float range is truncated by the cast: with 5 tips, a draw of 3.7 gives
			// loadingtip_3.
			var tipIndex = (uint)UnityEngine.Random.Range(1, _numberOfTips);
			var textId = TextIdPrefix + tipIndex;
			return textId;
		}
	}
}
