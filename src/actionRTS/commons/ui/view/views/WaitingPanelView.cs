/*
 * Starts the panel at a fade value of zero and calls FadeIn only after Delay seconds have passed
 * since Awake.
 */
using System.Collections;

using com.elroria.actionRTS.ui.view.views;
using com.elroria.assetbundle.assetprovider;
using com.elroria.actionRTS.configurations;

using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views {		
	public class WaitingPanelView : PanelScreenView {
		#region Inspector

		[SerializeField] protected float Delay;

		#endregion


		protected override void Awake() {
			base.Awake();

			// Set before the coroutine starts, so the fade value is zero while the delay runs.
			CurrentFadeValue = 0f;

			StartCoroutine(ShowWithDelay(Delay));
		}

		private IEnumerator ShowWithDelay(float delay){
			yield return new WaitForSeconds(delay);
			FadeIn();
		}
	}
}
