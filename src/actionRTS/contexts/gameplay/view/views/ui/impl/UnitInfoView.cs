/*
 * Fills one unit's result row: icon, level text, XP and health bars, and exactly one of three
 * status labels. The icon needs ImagesConfiguration, which Awake requests through a callback, so a
 * SetProperties call before it arrives leaves the icon unchanged.
 */
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.assetbundle.assetprovider;
using UnityEngine;
using UnityEngine.UI;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
	public class UnitInfoView : MonoBehaviour
	{
		#region Level Update

		[Header("Level Update")]

		[SerializeField]
		protected TextLocalizer GainedExpText;

		[SerializeField]
		protected TextLocalizer LevelUpText;

		[SerializeField]
		protected TextLocalizer MaxLevelText;

		#endregion

		#region Level Info

		[SerializeField]
		[Header("Level Info")]
		protected Image Icon;

		[SerializeField]
		protected TextLocalizer Level;

		[SerializeField]
		protected Slider Xp;

		[SerializeField]
		protected Slider Health;

		#endregion

		private ImagesConfiguration imagesConfiguration;

		public void Awake()
		{
			AssetProvider.Instance.GetAsset<ImagesConfiguration>("ImagesConfiguration", delegate(ImagesConfiguration config) { imagesConfiguration = config; });
		}

		public void SetProperties(UnitInfoVO properties)
		{
			if (imagesConfiguration != null)
			{
				Icon.sprite = imagesConfiguration.UnitSprites.GetSprite(properties.UnitAssetName);
			}

			Level.Text = "generic_unitlevel_info";
			Level.AddReplacement("{UNITLEVEL}", properties.UnitLevel.ToString());

			// The bar spans the current level's XP to the next level's: with 100 and 250, 120
			// before and 50 gained, it shows 170.
			Xp.minValue = properties.UnitCurrentLevelRequiredXp;
			Xp.maxValue = properties.UnitNextLevelRequiredXp;
			Xp.value = properties.UnitXpBeforeBattle + properties.UnitTotalGainedXp;

			Health.maxValue = properties.UnitMaxHealth;
			Health.value = properties.UnitHealth;

			GainedExpText.Text = "battleDetail_dialog_unitXpInfo_normal";
			GainedExpText.AddReplacement("{UNITXPGAINED}", properties.UnitTotalGainedXp.ToString());


			// All three labels are hidden first so only the one chosen below stays visible on a
			// reused row.
			DisableAllLevelUpdateLabels();

			// Calculate level up

			var instantLevelUp = properties.UnitXpBeforeBattle < properties.UnitCurrentLevelRequiredXp;

			// Cap reached wins; otherwise XP before battle below the current level's threshold,
			// such as 80 against 100, means the unit levelled up; else the gained XP text shows.
			if (properties.UnitLevelCapReached)
			{
				this.MaxLevelText.gameObject.SetActive(true);
			}
			else if (instantLevelUp && !properties.UnitLevelCapReached)
			{
				this.LevelUpText.gameObject.SetActive(true);
			}
			else
			{
				this.GainedExpText.gameObject.SetActive(true);
			}
		}

		private void DisableAllLevelUpdateLabels()
		{
			GainedExpText.gameObject.SetActive(false);
			LevelUpText.gameObject.SetActive(false);
			MaxLevelText.gameObject.SetActive(false);
		}
	}
}
