/*
 * Keeps the support tool bar in step with the battle. A button click during the player's turn
 * fires the will-select visual event, a teaching event and a selection request, and the tool
 * becomes current only when the confirm signal returns its id. The current id is held in
 * selectedSupportToolId, where -1 means none, and is highlighted on the view. Selecting or
 * spawning a unit, showing enemy info, selecting or using a tool, and hiding the grid each clear
 * the selection. Committed battle actions and added hard currency both request a panel refresh
 * through UpdateSupportToolsPanelSignal.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.signals.ui;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.signals;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui
{
	public class SupportToolsPanelMediator : PanelMediator<SupportToolsPanelView, SupportToolsPanelPropertiesVO>
	{
		/// <summary>
		/// -1 marks no selected tool. It is set only by the confirm signal and reset to -1 by
		/// UnselectSupportTool.
		/// </summary>
		private int selectedSupportToolId = -1;

		[Inject]
		public SupportToolSelectedSignal SupportToolSelectedSignal
		{
			get;
			set;
		}

		[Inject]
		public SupportToolSelectedConfirmSignal SupportToolSelectedConfirmSignal
		{
			get;
			set;
		}

		[Inject]
		public CommitBattleActionConfirmSignal CommitBattleActionConfirmSignal
		{
			get;
			set;
		}

		[Inject]
		public UpdateSupportToolsPanelSignal UpdateSupportToolsPanelSignal
		{
			get;
			set;
		}

		[Inject]
		public HardCurrencyAddedSignal HardCurrencyAddedSignal
		{
			get;
			set;
		}

        [Inject]
        public TeachingGameEventSignal TeachingGameEventSignal
        {
            get;
            set;
        }
        [Inject]
        public UpdateUnitPanelSignal UpdateUnitPanelSignal
        {
            get;
            set;
        }

        protected override void OnPanelRegister()
		{
			// The visual-event hooks added here are detached in OnPanelRemove, like the
			// three signal listeners.
			View.SetCallbacks(new UnityAction<SupportToolButtonView>(OnSupportToolButtonClick), new UnityAction<bool>(OnToggleGrid));
			SupportToolSelectedConfirmSignal.AddListener(new System.Action<int>(OnSupportToolSelectedConfirm));
			CommitBattleActionConfirmSignal.AddListener(new System.Action<CommitBattleActionConfirmVO>(OnCommitBattleActionConfirm));
			HardCurrencyAddedSignal.AddListener(new System.Action<int>(OnHardCurrencyAdded));
			MonoSingleton<VisualEventManager>.Instance.OnWillSelectUnit += new System.Action<ServerEntityKey>(OnWillSelectUnit);
			MonoSingleton<VisualEventManager>.Instance.OnWillSpawnUnit += new System.Action<ServerEntityKey, bool, long>(OnWillSpawnUnit);
			MonoSingleton<VisualEventManager>.Instance.OnWillShowEnemyInfo += new System.Action<IEnemyWeaponView>(OnWillShowEnemyInfo);
			MonoSingleton<VisualEventManager>.Instance.OnWillSelectSupportTool += new System.Action<int>(OnWillSelectSupportTool);
			MonoSingleton<VisualEventManager>.Instance.OnWillUseSupportTool += new System.Action<int>(OnWillUseSupportTool);
		}

		protected override void OnPanelRemove()
		{
			SupportToolSelectedConfirmSignal.RemoveListener(new System.Action<int>(OnSupportToolSelectedConfirm));
			CommitBattleActionConfirmSignal.RemoveListener(new System.Action<CommitBattleActionConfirmVO>(OnCommitBattleActionConfirm));
			HardCurrencyAddedSignal.RemoveListener(new System.Action<int>(OnHardCurrencyAdded));
			MonoSingleton<VisualEventManager>.Instance.OnWillSelectUnit -= new System.Action<ServerEntityKey>(OnWillSelectUnit);
			MonoSingleton<VisualEventManager>.Instance.OnWillSpawnUnit -= new System.Action<ServerEntityKey, bool, long>(OnWillSpawnUnit);
			MonoSingleton<VisualEventManager>.Instance.OnWillShowEnemyInfo -= new System.Action<IEnemyWeaponView>(OnWillShowEnemyInfo);
			MonoSingleton<VisualEventManager>.Instance.OnWillSelectSupportTool -= new System.Action<int>(OnWillSelectSupportTool);
			MonoSingleton<VisualEventManager>.Instance.OnWillUseSupportTool -= new System.Action<int>(OnWillUseSupportTool);
		}

		protected override void OnPropertiesUpdate(SupportToolsPanelPropertiesVO newScreenProperties)
		{
			View.SetProperties(newScreenProperties);
			// Reapplies the held selection after the view takes new properties, passing -1 when
			// nothing is selected.
			View.HighlightButton(selectedSupportToolId);
		}

		private void OnSupportToolButtonClick(SupportToolButtonView buttonView)
		{
			// Clicks outside PlayerTurn are ignored. Invoking OnWillSelectSupportTool runs this
			// mediator's own handler too, which clears the old highlight before the new request.
			// For example, with tool 3 selected, clicking tool 5 resets the id to -1, and tool 5
			// is held only once its confirm arrives.
			if (MonoSingleton<GameStateManager>.Instance.CurrentGameState == GameStateManager.GameState.PlayerTurn)
			{
				MonoSingleton<VisualEventManager>.Instance.OnWillSelectSupportTool(buttonView.SupportToolId);
                TeachingGameEventSignal.Dispatch(TeachingGameEvent.UsedSupportTool);
                SupportToolSelectedSignal.Dispatch(buttonView.SupportToolId);
			}
		}

		private void OnToggleGrid(bool isGridShown)
		{
			// Showing the grid restores the highlight. Hiding it drops a held selection and asks
			// the unit panel to update, and hiding it with nothing selected does nothing.
			if (isGridShown)
			{
				View.HighlightButton(selectedSupportToolId);
			}
			else if (selectedSupportToolId != -1)
			{
				UnselectSupportTool();
				UpdateUnitPanelSignal.Dispatch();
			}
		}

		private void OnSupportToolSelectedConfirm(int supportToolId)
		{
			// The selection is stored here rather than on click, so only confirmed ids are
			// highlighted.
			selectedSupportToolId = supportToolId;
			View.HighlightButton(supportToolId);
		}

		private void OnCommitBattleActionConfirm(CommitBattleActionConfirmVO vo)
		{
			// The confirmation payload is not read, so every committed action triggers a refresh.
			UpdateSupportToolsPanelSignal.Dispatch();
		}

		private void OnHardCurrencyAdded(int amountAdded)
		{
			// The amount is ignored, so any currency gain triggers the same refresh.
			UpdateSupportToolsPanelSignal.Dispatch();
		}

		private void UnselectSupportTool()
		{
			// Resets the id to -1 before clearing the view's highlights. Calling it with nothing
			// selected only repeats that reset.
			selectedSupportToolId = -1;
			View.UnhighlightButtons();
		}

		/// <summary>
		/// These five visual-event handlers ignore their arguments and all clear the selection.
		/// </summary>
		private void OnWillSelectUnit(ServerEntityKey unitEntityKey)
		{
			UnselectSupportTool();
		}

		private void OnWillSpawnUnit(ServerEntityKey unitId, bool canSpawnForFuel, long spawnCostInFuel)
		{
			UnselectSupportTool();
		}

		private void OnWillShowEnemyInfo(IEnemyWeaponView view)
		{
			UnselectSupportTool();
		}

		private void OnWillSelectSupportTool(int supportToolId)
		{
			UnselectSupportTool();
		}

		private void OnWillUseSupportTool(int supportToolId)
		{
			// Using a tool ends its selection, so its button is unhighlighted once the tool is
			// used.
			UnselectSupportTool();
		}
	}
}
