using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.commons.ui.view.mediators.vo
{
    /// <summary>
    /// One context menu button: its type, look, value text and extra values (Params) keyed by the
    /// PARAM_ names.
    /// </summary>
    public class ContextMenuButtonVO
    {
        public const string PARAM_SKIP_BUILD_TIME_LEFT = "skipBuildTimeLeft";
        public const string PARAM_SKIP_FREE_SKIP_TIME = "skipFreeSkipTime";
        public const string PARAM_RES_NAME = "resName";
        public const string PARAM_RES_MAX_PROD_CAPACITY = "resMaxProdCapacity";
        public const string PARAM_RES_PROD_RATE_PER_HOUR = "resProdRatePerHour";
        public const string PARAM_RES_CURRENTLY_AVAILABLE = "resCurrentlyAvailable";

        public ContextMenuButtonVO()
        {
            Params = new Dictionary<string, object>();
        }

        public ContextMenuButtonType ButtonType { get; set; }

        public ContextDefinitionItemState ButtonVisibleInState { get; set; }

        public string ButtonName { get; set; }

        public string AssetName { get; set; }

        public int Position { get; set; }

        public bool Enabled { get; set; }

        /// <summary>Shows the value in the warning style (e.g. not enough currency).</summary>
        public bool IsWarning { get; set; }

        public bool IsKeepContextMenuOpenAfterClick { get; set; }

        public TextLocalizeVO ButtonValue { get; set; }

        public Dictionary<string, object> Params { get; private set; }
    }
}
