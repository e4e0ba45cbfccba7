/*
 * String keys naming panel screens, each value spelled like its field name. The context menu and
 * event icon commands pass ContextMenuPanel and EventIconPanel as the first argument of a
 * ScreenIdentifier, paired with the variant "Default".
 */
namespace com.elroria.actionRTS.commons.ui.constants
{
    public class PanelConstants
    {
	    public const string BaseManagementHudPanel = "BaseManagementHudPanel";
	    public const string BuildingMarkerPanel = "BuildingMarkerPanel";
	    public const string CollectResourcePanel = "CollectResourcePanel";
	    public const string ConstructionProgressPanel = "ConstructionProgressPanel";
	    public const string ContextMenuPanel = "ContextMenuPanel";
	    public const string CurrentProcessesPanel = "CurrentProcessesPanel";
	    public const string DefenseStoragePanel = "DefenseStoragePanel";
	    public const string EventIconPanel = "EventIconPanel";
	    public const string FloatingNumbersPanel = "FloatingNumbersPanel";
	    public const string GameplayWeatherEffectsPanel = "GameplayWeatherEffectsPanel";
	    public const string HealthBarPanel = "HealthBarPanel";
	    public const string HudPanel = "HudPanel";
	    public const string LoadingCirclePanel = "LoadingCirclePanel";
	    public const string MainDefensePanel = "MainDefensePanel";
	    /// <summary>
	    /// MainDefensePanel_OLD and MainDefensePanel are distinct strings, so a lookup by one never
	    /// matches the other.
	    /// </summary>
	    public const string MainDefensePanel_OLD = "MainDefensePanel_OLD";
	    public const string MainMenuPanel = "MainMenuPanel";
	    public const string PopoverPanel = "PopoverPanel";
	    public const string ResourcesPanel = "ResourcesPanel";
	    public const string SagaMapHudPanel = "SagaMapHudPanel";
	    public const string SupportToolsPanel = "SupportToolsPanel";
	    public const string TextAlertPanel = "TextAlertPanel";
	    public const string TutorialPanel = "TutorialPanel";
	    public const string UnitPanel = "UnitPanel";
	    public const string WaitingPanel = "WaitingPanel";
    }
}
