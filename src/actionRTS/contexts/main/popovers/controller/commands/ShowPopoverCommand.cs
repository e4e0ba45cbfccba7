/*
 * Turns a request to show a popover into texts ready for localization and announces them on
 * PopoverTriggeredSignal. For each configured text it fills placeholder values from live player
 * data when the text id is a known one. It then merges in any replacements the trigger supplied,
 * and keeps the trigger, target and alignment as given. The result is dispatched once, with all
 * texts in their original order. A request with no texts dispatches nothing.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.popovers.controller.signals;
using com.elroria.actionRTS.contexts.main.popovers.controller.vos;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.localization.vos;
using com.elroria.ggLog;
using Core.Localization;

namespace com.elroria.actionRTS.contexts.main.popovers.controller.commands
{
    public class ShowPopoverCommand : strange.extensions.command.impl.Command
    {
        #region Injects

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public ShowPopoverVO Params { get; set; }

        [Inject]
        public PopoverTriggeredSignal PopoverTriggeredSignal { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        #endregion


        public override void Execute()
        {
            // A null list and an empty list are handled the same way: a warning is logged and no
            // signal goes out, so no empty popover is opened.
            if (Params.Texts == null || Params.Texts.Count == 0)
            {
                GGLog.LogWarning("No texts for popover provided, won't show one.", LogMessageType.GameLogic);
                return;
            }

            List<PopoverTextVO> texts = new List<PopoverTextVO>();
            for (int i = 0; i < Params.Texts.Count; i++)
            {
                PopoverText popoverText = Params.Texts[i];
                string textId = popoverText.TextId;

                Hashtable replacements = null;

                // Only the three ids below get computed replacements; any other id leaves
                // replacements null until the configured ones are merged in.
                switch (textId)
                {
                    // General
                    case "popover_mainUI_info_fuel":
                        replacements = new Hashtable
                        {
                            {"{0}", Localize.Number(ResourcesService.GetPlayerFuelAmount(), 0)},
                            {"{1}", Localize.Number(ResourcesService.GetPlayerMaxFuelAmount(), 0)}
                        };
                        break;
                    case "popover_mainUI_info_steel":
                        replacements = new Hashtable
                        {
                            {"{0}", Localize.Number(ResourcesService.GetPlayerSteelAmount(), 0)},
                            {"{1}", Localize.Number(ResourcesService.GetPlayerMaxSteelAmount(), 0)}
                        };
                        break;
                    case "popover_mainUI_info_playerLevel":
                        // With no own player, replacements stay null and the text id is kept
                        // unchanged.
                        var playerEntity = GameEntityService.GetOwnPlayer();
                        if (playerEntity != null)
                        {
                            replacements = new Hashtable
                            {
                                {"{PLAYERNAME}", playerEntity.Name},
                                {"{PLAYERLEVEL}", Localize.Number(playerEntity.GetCurrentLevel(), 0)}
                            };
                            int nextLevel;
                            long nextLevelExp;
                            if (playerEntity.GetNextLevel(out nextLevel, out nextLevelExp))
                            {
                                // This is the XP still needed for the next level. For example, a
                                // next level at 1500 with 1200 earned gives 300 for {XP}.
                                long levelExpDelta = nextLevelExp - playerEntity.GetExpPoints();
                                replacements.Add("{XP}", Localize.Number(levelExpDelta, 0));
                            }
                            else
                            {
                                // Switching the id keeps {PLAYERNAME} and {PLAYERLEVEL} but adds
                                // no {XP}, because there is no next level to measure against.
                                textId = "popover_mainUI_info_playerLevelMax";    // max level reached
                            }
                        }
                        break;
                }

                if (popoverText.TextReplacements != null)
                {
                    // Set additional text replacements (coming from GUI configuration).
                    if (replacements == null)
                    {
                        // The configured Hashtable object is used directly rather than copied.
                        replacements = popoverText.TextReplacements;
                    }
                    else
                    {
                        // Merging into the computed table leaves the configured one untouched.
                        // Hashtable.Add throws ArgumentException if a configured key equals one
                        // set above, such as {0} for the fuel text.
                        foreach (var key in popoverText.TextReplacements.Keys)
                        {
                            replacements.Add(key, popoverText.TextReplacements[key]);
                        }
                    }
                }

                texts.Add(new PopoverTextVO
                {
                    Text = new TextLocalizeVO
                    {
                        TextId = textId,
                        Replacements = replacements
                    },
                    TextAlignment = popoverText.TextAlignment
                });
            }

            // Trigger and Target pass through unchanged; the panel mediator uses the trigger to
            // tell taps on it apart from taps elsewhere.
            PopoverTriggeredSignal.Dispatch(new PopoverVO
            {
                Trigger = Params.Trigger,
                Target = Params.Target,
                Texts = texts
            });
        }
    }
}
