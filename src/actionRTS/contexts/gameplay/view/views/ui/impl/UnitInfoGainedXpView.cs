/*
 * Shows the XP a unit gained in a battle, together with a single status label: max level reached,
 * levelled up, or the plain gained-XP line. The base class fills in the shared level, XP and
 * health display first.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.view.views;
using Core.Localization;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class UnitInfoGainedXpView : UnitInfoViewBase
    {
        #region Level Up Properties

        [Header("Level Update")]
        [SerializeField]
        public TextLocalizer GainedExpText;

        [SerializeField]
        protected TextLocalizer LevelUpText;

        [SerializeField]
        protected TextLocalizer MaxLevelText;

        #endregion


        #region Public Methods

        public override void SetProperties(UnitInfoVOBase properties)
        {
            base.SetProperties(properties);

            UnitInfoGainedXpVO gainedXpProperties = properties as UnitInfoGainedXpVO;

            // The gained-XP text is filled in before all labels are hidden, so it is already
            // correct if it ends up being the label shown.
            GainedExpText.Text = "battleDetail_dialog_unitXpInfo_normal";
            GainedExpText.AddReplacement("{UNITXPGAINED}", Localize.Number(gainedXpProperties.UnitTotalGainedXp, 0));

            DisableAllLevelUpdateLabels();

            // Compares the XP held before the battle with the threshold of the current level. For
            // example, UnitXp 120, gained 30 and a threshold of 100 give 90 < 100, so the unit
            // levelled up.
            bool isLevelingUp = (properties.UnitXp - gainedXpProperties.UnitTotalGainedXp) < properties.UnitCurrentLevelRequiredXp;

            // Exactly one label is shown: the level cap wins over level-up, and level-up wins over
            // the plain gained-XP line.
            if (gainedXpProperties.UnitLevelCapReached)
            {
                MaxLevelText.gameObject.SetActive(true);
            }
            else if (isLevelingUp && !gainedXpProperties.UnitLevelCapReached)
            {
                LevelUpText.gameObject.SetActive(true);
            }
            else
            {
                GainedExpText.gameObject.SetActive(true);
            }
        }

        private void DisableAllLevelUpdateLabels()
        {
            GainedExpText.gameObject.SetActive(false);
            LevelUpText.gameObject.SetActive(false);
            MaxLevelText.gameObject.SetActive(false);
        }

        #endregion
    }
}
