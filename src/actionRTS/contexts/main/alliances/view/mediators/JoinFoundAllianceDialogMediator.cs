/*
 * Mediates the combined join-or-found alliance dialog. On register it wires four server-confirm
 * signals and four view events, then requests the recommended alliances list right away; remove
 * unwires the same eight. An empty search, or clearing the search, falls back to the recommended
 * list, while a name goes to a by-name search whose single hit replaces the list. Joining opens a
 * confirmation dialog whose callback sends the join request, and founding forwards the view's
 * data. Each confirm handler turns the status into closing the dialog with alerts, inline field
 * errors, the missing-hard-currency dialog, or a logged error.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.mediators
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using com.elroria.actionRTS.commons.ui.signals;
	using com.elroria.actionRTS.commons.ui.signals.vo;
	using com.elroria.actionRTS.commons.ui.utils.enums;
	using com.elroria.actionRTS.commons.ui.vos;
	using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
	using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
	using com.elroria.actionRTS.contexts.main.alliances.vos;
	using com.elroria.actionRTS.contexts.main.alliances.view.mediators.vos;
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network;
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui;
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos;
	using com.elroria.actionRTS.contexts.main.alliances.view.views;
	using com.elroria.actionRTS.contexts.main.controller.services;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
	using com.elroria.actionRTS.localization.vos;
	using com.elroria.actionRTS.ui.enums;
	using com.elroria.actionRTS.ui.view.mediators;
	using com.elroria.ggLog;

	using UnityEngine.Events;

	public class JoinFoundAllianceDialogMediator : DialogMediator<JoinFoundAllianceDialogView, JoinFoundAllianceDialogPropertiesVO>
	{
		#region -->> Signals
		[Inject]
		public FoundAllianceConfirmSignal FoundAllianceConfirmSignal { get; set; }

		[Inject]
		public FoundAllianceSignal FoundAllianceSignal { get; set; }

		[Inject]
		public GetSearchAllianceByNameSignal GetSearchAllianceByNameSignal { get; set; }

		[Inject]
		public GetRecommendedAlliancesConfirmSignal GetRecommendedAlliancesConfirmSignal { get; set; }

		[Inject]
		public GetSearchAllianceByNameConfirmSignal GetSearchAllianceByNameConfirmSignal { get; set; }

		[Inject]
		public GetRecommendedAlliancesSignal GetRecommendedAlliancesSignal { get; set; }

		[Inject]
		public JoinAllianceConfirmSignal JoinAllianceConfirmSignal { get; set; }

		[Inject]
		public JoinAllianceSignal JoinAllianceSignal { get; set; }

		[Inject]
		public OpenAllianceDialogSignal OpenAllianceDialogSignal { get; set; }

		[Inject]
		public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

		[Inject]
		public IResourcesService ResourcesService { get; set; }

		[Inject]
		public ShowTextAlertSignal ShowTextAlertSignal { get; set; }
		#endregion

		#region -->> Methods
		/// <summary>
		/// Listeners are added before the recommended-alliances request is dispatched, so the reply
		/// on the confirm signal has a handler to reach.
		/// </summary>
		protected override void OnDialogRegister()
		{
			this.GetRecommendedAlliancesConfirmSignal.AddListener(this.OnGetRecommendedAlliancesConfirm);
			this.GetSearchAllianceByNameConfirmSignal.AddListener(this.OnGetSearchAllianceByNameConfirm);
			this.FoundAllianceConfirmSignal.AddListener(this.OnFoundAllianceConfirm);
			this.JoinAllianceConfirmSignal.AddListener(this.OnJoinAllianceConfirm);
			View.Found += this.OnFound;
			View.JoinView.JoinAlliance += this.OnJoinAlliance;
			View.SearchAlliance += this.OnSearchAlliance;
			View.JoinView.ClearSearch += this.OnClearSearch;
			GetRecommendedAlliancesSignal.Dispatch(new GetRecommendedAlliancesVo());
		}

		/// <summary>
		/// Must undo every subscription made in OnDialogRegister; a missed one would keep this
		/// mediator receiving replies and view events after the dialog is gone.
		/// </summary>
		protected override void OnDialogRemove()
		{
			this.GetRecommendedAlliancesConfirmSignal.RemoveListener(this.OnGetRecommendedAlliancesConfirm);
			this.GetSearchAllianceByNameConfirmSignal.RemoveListener(this.OnGetSearchAllianceByNameConfirm);
			this.FoundAllianceConfirmSignal.RemoveListener(this.OnFoundAllianceConfirm);
			this.JoinAllianceConfirmSignal.RemoveListener(this.OnJoinAllianceConfirm);
			View.Found -= this.OnFound;
			View.JoinView.JoinAlliance -= this.OnJoinAlliance;
			View.SearchAlliance -= this.OnSearchAlliance;
			View.JoinView.ClearSearch -= this.OnClearSearch;
		}

		protected override void OnPropertiesUpdate(JoinFoundAllianceDialogPropertiesVO newScreenProperties)
		{
			// The affordability flag compares cost and balance inclusively: a cost of 500 with 500
			// hard currency passes, but with 499 it does not.
			long hardCurrency = ResourcesService.GetPlayerHardCurrencyAmount();
			View.FoundView.SetCost(newScreenProperties.FoundCost, newScreenProperties.FoundCost <= hardCurrency);
		}

		/// <summary>
		/// Maps a name or description validation status to a localization text id. None and any
		/// other status give an empty string.
		/// </summary>
		private string GetErrorTextId(CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.None:				return string.Empty;
				case CommandStatusEnum.NameContainsInvalidCharacter:	return "allianceName_error_invalidCharacters";
				case CommandStatusEnum.NameIsNumber:			return "allianceName_error_onlyNumbers";
				case CommandStatusEnum.NameUsedBadWord:			return "allianceName_error_badWord";
				case CommandStatusEnum.NameAlreadyExists:		return "allianceName_error_alreadyUsed";
				case CommandStatusEnum.NameTooLong:				return "allianceName_error_tooLong";
				case CommandStatusEnum.NameTooShort:			return "allianceName_error_tooShort";
				case CommandStatusEnum.DescriptionTooLong:		return "allianceDescription_error_tooLong";
				case CommandStatusEnum.DescriptionUsedBadWord:	return "allianceDescription_error_badWord";
				default:							return string.Empty;
			}
		}

		/// <summary>
		/// Called only from the confirmation dialog's callback built in OnJoinAlliance, so the join
		/// request goes out only after the player confirms.
		/// </summary>
		private void JoinAlliance(int allianceId)
		{
			JoinAllianceSignal.Dispatch(new JoinAllianceVO
			{
				AllianceId = allianceId
			});
		}

		private void OnFound(FoundAllianceVo vo)
		{
			this.FoundAllianceSignal.Dispatch(vo);
		}

		private void OnSearchAlliance(string allianceName)
		{
			// Null and empty both count as no query and reload the recommended list instead of
			// searching.
			if (string.IsNullOrEmpty(allianceName))
			{
				this.GetRecommendedAlliancesSignal.Dispatch(new GetRecommendedAlliancesVo());
				return;
			}

			this.GetSearchAllianceByNameSignal.Dispatch(allianceName);
		}

		private void OnFoundAllianceConfirm(FoundAllianceConfirmVO vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:
					{
						// The dialog closes first, then the alliance dialog opens and an alert
						// names the new alliance through the {ALLIANCENAME} replacement.
						Close();
						OpenAllianceDialogSignal.Dispatch(new OpenAllianceDialogVO());
						ShowTextAlertSignal.Dispatch(new ShowTextAlertVO
						{
							Type = TextAlertTypeEnum.Info,
							Text = new TextLocalizeVO
							{
								TextId = "alert_alliance_foundedSuccess",
								Replacements = new Hashtable
								{
									{ "{ALLIANCENAME}", vo.AllianceName }
								}
							}
						});
					}
					break;
				// Name-related statuses show their text id beside the name field; GetErrorTextId
				// has a mapping for each of these six cases.
				case CommandStatusEnum.NameContainsInvalidCharacter:
				case CommandStatusEnum.NameIsNumber:
				case CommandStatusEnum.NameUsedBadWord:
				case CommandStatusEnum.NameAlreadyExists:
				case CommandStatusEnum.NameTooLong:
				case CommandStatusEnum.NameTooShort:
					{
						View.FoundView.SetNameError(GetErrorTextId(status));
					}
					break;
				// Description-related statuses go to the description field instead, again through
				// GetErrorTextId.
				case CommandStatusEnum.DescriptionTooLong:
				case CommandStatusEnum.DescriptionUsedBadWord:
					{
						View.FoundView.SetDescriptionError(GetErrorTextId(status));
					}
					break;
				// Opens the missing-hard-currency dialog in the foreground with the shortfall from
				// the reply. Its buy action opens the hard-currency shop tagged with the
				// alliance-founding click source. This dialog is not closed.
				case CommandStatusEnum.NotEnoughHardCurrency:
					{
						OpenDialogSignal.Dispatch(
							new ui.vos.OpenDialogVO(
								new ui.ScreenIdentifier("MissingHCDialog", "Default"),
								new MissingHCDialogPropertiesVO
								{
									MissingHardCurrency = vo.MissingHardCurrency,
									OnBuyHardCurrency = new UnityAction(() =>
									{
										OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.AllianceFounding, ShopTypeEnum.HardCurrencyShop);
									})
								}),
							DialogPriority.ForceForeground);
					}
					break;
				// Any other status, Timeout included, is only logged and leaves the dialog as it
				// is.
				default:
					{
						GGLog.LogError("Unexpected error when trying to found an alliance: " + status, LogMessageType.UserInterface);
					}
					break;
			}
		}

		private void OnGetSearchAllianceByNameConfirm(GetSearchAllianceByNameConfirmVo vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:
					// A by-name search yields one alliance, which is wrapped in a one-element
					// list. It is passed with false, whereas recommended lists are passed with
					// true.
					View.JoinView.SetAlliances(new List<AllianceEntryVO>(){vo.Alliance}, false);
					break;
				// Timeout and InvalidAlliance are both shown to the player as no alliance found.
				case CommandStatusEnum.Timeout:
				case CommandStatusEnum.InvalidAlliance:
					View.JoinView.SearchAllianceNotFound();
					break;
				default:
					GGLog.LogError("Unexpected error when requesting search alliances by name from server: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		private void OnGetRecommendedAlliancesConfirm(GetRecommendedAlliancesConfirmVo vo, CommandStatusEnum status)
		{
			switch (status)
			{
				case CommandStatusEnum.Success:
					View.JoinView.SetAlliances(vo.RecommendedAlliances, true);
					break;
				// A timeout is shown as an empty recommended list rather than logged as an error.
				case CommandStatusEnum.Timeout:
					View.JoinView.SetAlliances(new List<AllianceEntryVO>(), true);
					break;
				default:
					GGLog.LogError("Unexpected error when requesting recommended alliances from server: " + status, LogMessageType.UserInterface);
					break;
			}
		}

		private void OnClearSearch()
		{
			GetRecommendedAlliancesSignal.Dispatch(new GetRecommendedAlliancesVo());
		}

		/// <summary>
		/// The lambda captures the chosen entry, so confirming later joins that alliance by its Id.
		/// The confirmation dialog is forced to the foreground.
		/// </summary>
		private void OnJoinAlliance(AllianceEntryVO alliance)
		{
			OpenDialogSignal.Dispatch(
				new ui.vos.OpenDialogVO(
					new ui.ScreenIdentifier("JoinAllianceConfirmationDialog", "Default"),
					new JoinAllianceConfirmationDialogPropertiesVO
					{
						AllianceInfo = alliance,
						ConfirmationCallback = new Action(() =>
						{
							JoinAlliance(alliance.Id);
						})
					}),
				DialogPriority.ForceForeground);
		}

		private void OnJoinAllianceConfirm(JoinAllianceConfirmVo vo, CommandStatusEnum status)
		{
			switch (status)
			{
				// The dialog closes and the join alert is shown before the alliance dialog opens,
				// which is the reverse of the found path, where the dialog opens before its alert.
				case CommandStatusEnum.Success:
					Close();
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO
					{
						Type = TextAlertTypeEnum.Info,
						Text = new TextLocalizeVO
						{
							TextId = "alert_alliance_joinedSuccess",
							Replacements = new Hashtable
							{
								{ "{ALLIANCENAME}", vo.AllianceName }
							}
						}
					});
					OpenAllianceDialogSignal.Dispatch(new OpenAllianceDialogVO());
					break;
				// A full alliance shows a warning alert and leaves this dialog open.
				case CommandStatusEnum.AllianceFull:
					ShowTextAlertSignal.Dispatch(new ShowTextAlertVO
					{
						Type = TextAlertTypeEnum.Warn,
						Text = new TextLocalizeVO
						{
							TextId = "allianceError_join_allianceFull"
						}
					});
					break;
				// Other statuses, Timeout included, are only logged.
				default:
					GGLog.LogError("Unexpected error when trying to join alliance: " + status, LogMessageType.UserInterface);
					break;
			}
		}
		#endregion
	}
}
