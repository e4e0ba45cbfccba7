/*
 * View for the matchmaking start dialog. Awake connects the close and find-enemy buttons to
 * events, and SetPlayerInfo fills in the player panel from ranking data.
 */
using System;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.common.view.mediators.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.views
{
	public class MatchmakingDialogView : DialogScreenView
	{
		public event Action FindEnemyClicked;
		public event Action UpdatePlayerInfo;

		[SerializeField]
		protected Button CloseButton;

		[SerializeField]
		protected Button FindEnemyButton;

		[SerializeField]
		protected PlayerInfoView PlayerInfo;

		public void SetPlayerInfo(PlayerInfoVO playerInfo)
		{
			// A null info is ignored, so the panel keeps what it showed before.
			if (playerInfo != null)
			{
				PlayerInfo.Init(playerInfo);
			}
		}

		protected override void Awake()
		{
			// The base Awake runs first, then the button listeners are added once for the object's
			// lifetime.
			base.Awake();

			FindEnemyButton.onClick.AddListener(OnFindEnemyClicked);
			CloseButton.onClick.AddListener(OnClose);
		}

		private void OnClose()
		{
			// Close goes through the base view's CloseButtonClicked and is raised only if
			// something has subscribed.
			if (CloseButtonClicked != null)
			{
				CloseButtonClicked();
			}
		}

		private void OnFindEnemyClicked()
		{
			if (FindEnemyClicked != null)
			{
				FindEnemyClicked();
			}
		}

		private void OnUpdatePlayerInfo()
		{
			if (UpdatePlayerInfo != null)
			{
				UpdatePlayerInfo();
			}
		}
	}
}
