/*
 * Kinds of step a navigation action can perform: scene loading, waiting on time, user input or
 * game events, showing and hiding UI, overlays, arrows, highlights and dialogs, camera control,
 * flags, and tutorial chapter handling. LoadScene is 0 and therefore the default.
 */
namespace com.elroria.actionRTS.navigation.enums
{
	public enum NavigationActionType
	{
		LoadScene,
		WaitingTime,
		ShowRateMeDialog,
		SetActionCamera,
		OpenTutorialPanel,
		ShowUI,
		UpdateUI,
		ShowDarkOverlay,
		HideDarkOverlay,
		ShowCharacterDialog,
		HideCharacterDialog,
		ShowAdvisorMessage,
		ShowArrow,
		HideArrow,
		Highlight,
		Unhighlight,
		WaitForUserInteraction,
		WaitForGameEvent,
		HideAllFromTutorialPanel,
		TutorialUnlockScreen,
		CloseTutorialPanel,
		TutorialChapterFinished,
		HideGUIElements,
		SetFlag,
		ShowTextAlert,
		FocusCamera,
		OpenContextMenu,
		OpenDialog,
		OpenStageDialog,
		CloseContextMenu,
		CloseQuestsDialog,
		OpenPaymentShop,
		CancelCurrentAction,
		OpenInboxDialog,
		OpenInboxMessageDialog,
		SetBattleShouldResetIfRestart,
		SetCamera

	}
}
