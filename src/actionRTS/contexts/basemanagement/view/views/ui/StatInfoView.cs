/*
 * Shows one building stat: its icon, description, value and an optional bonus, formatted as
 * percentages when the stat says so. Awake asks the asset provider for the icons configuration
 * through a callback. Init fetches text IDs from LocalizationService by stat ID.
 */
using System;
using com.elroria.assetbundle.assetprovider;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.utils;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.localization.controller.services.impl;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
  public class StatInfoView : MonoBehaviour
  {
    [SerializeField]
    protected NumberLocalizer Bonus;

    [SerializeField]
    protected TextLocalizer Description;

    [SerializeField]
    protected Image Icon;

    [TooltipAttribute("Optional trigger for a popover that describes the stat.")]
    [SerializeField]
    protected PopoverTriggerView PopoverTrigger;

    [SerializeField]
    protected NumberLocalizer Value;

    private IconsConfiguration iconsConfiguration;

    public void Awake()
    {
      AssetProvider.Instance.GetAsset<IconsConfiguration>(
        "IconsConfiguration",
        delegate(IconsConfiguration config)
        {
          iconsConfiguration = config;
        });

    }

    public void Init(StatInfoPropertiesVO properties)
    {
      if(iconsConfiguration != null)
      {
        Icon.sprite = iconsConfiguration.GetSpriteForRewardId(BuildingInfoUtil.GetStatId(properties.Id));
      }

      Description.Text = LocalizationService.Instance.GetDescriptionTextId(properties.Id);

      double bonus = properties.Bonus;

      if (PopoverTrigger != null)
      {
        var content = LocalizationService.Instance.GetPopoverText(properties.Id);
        PopoverTrigger.SetText(content);
      }

      // Percentage stats arrive as fractions and are scaled by 100: a value of 0.25 is shown as 25
      // with the percent wrapper, and a bonus of 0.1 as 10 with the plus-percent wrapper.
      if (properties.IsPercentageValue)
      {
        Value.WrappingText = "generic_number_percent";
        Value.Value = properties.Value * 100d;

        // Without a Bonus localizer the method returns here, so the visibility step at the end
        // never runs.
        if (Bonus == null)
        {
          return;
        }

        // Only a positive bonus gets a wrapper; zero or negative bonuses are written with an empty
        // one.
        Bonus.WrappingText = bonus > 0d ? "generic_number_percent_plus" : string.Empty;
        Bonus.Value = bonus * 100d;
      }
      else
      {
        Value.WrappingText = string.Empty;
        Value.Value = properties.Value;

        if (Bonus == null)
        {
          return;
        }

        Bonus.WrappingText = bonus > 0d ? "generic_number_plus" : string.Empty;
        Bonus.Value = bonus;
      }

      // Visibility uses the rounded displayed number: a percentage bonus of 0.004 shows 0.4,
      // rounds to 0 and is hidden, while 0.006 shows 0.6, rounds to 1 and is shown; negative
      // bonuses stay hidden.
      Bonus.gameObject.SetActive(Math.Round(Bonus.Value) > 0d);
    }
  }
}
