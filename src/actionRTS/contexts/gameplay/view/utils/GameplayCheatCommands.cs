/*
 * Debug console commands for gameplay. Register hands every [CommandHandler] method of this class
 * to the Opencoding command system, and Unregister removes them again. The camera and grid
 * commands act on scene singletons and do nothing when those are absent. The fuel and hard
 * currency commands resolve services from the gameplay context's injection binder and require a
 * logged-in client and an own player entity. They then change the local battle model and the
 * battle log copy, and dispatch a server cheat signal that carries the same change.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.startup;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.entities;

using com.elroria.dallaBex;

using Opencoding.CommandHandlerSystem;

using strange.extensions.context.impl;

using System;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
    /// <summary>
    /// Gameplay cheat commands.
    /// </summary>
    public static class GameplayCheatCommands
    {
        /// <summary>
        /// Re-evaluated on every access, so each use fetches the binder from the current gameplay
        /// context instance.
        /// </summary>
        private static strange.extensions.injector.api.IInjectionBinder StrangeBinder => (GameplayContextEntryPoint.Instance.context as MVCSContext).injectionBinder;

        public static void Register()
        {
            // Pair with Unregister when gameplay ends so these commands leave the console.
            CommandHandlers.RegisterCommandHandlers(typeof(GameplayCheatCommands));
        }

        public static void Unregister()
        {
            CommandHandlers.UnregisterCommandHandlers(typeof(GameplayCheatCommands));
        }

        [CommandHandler(Description = "Type an index of properties")]
        public static void TogCam (int index)
        {
            // The index goes straight to the combat camera's SetProperties, with no range check
            // here.
            CameraManager cManager = MonoSingleton<CameraManager>.Instance;
            if (cManager != null)
            {
                cManager.combatCamera.SetProperties(index);
            }
        }

        [CommandHandler]
        public static void TogGrid ()
        {
            // Each call flips the grid display of the current map view.
            MapManager mapManager = MonoSingleton<MapManager>.Instance;
            if (mapManager != null)
            {
                IMapView mapView = mapManager.MapView;
                mapView.ToggleGrid();
            }
        }

        [CommandHandler(Description = "Amount of fuel to add")]
        public static void AddBattleFuel (int amount)
        {
            // This returns silently; the login and player checks below log a warning before
            // returning. Each command repeats these checks itself because it can be typed at any
            // time.
            if (StrangeBinder == null)
            {
                return;
            }

            // if client not logged in
            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            // check player info exists
            PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            // Additive, so a negative amount lowers fuel. For example, with 50 fuel, AddBattleFuel
            // 20 leaves 70 locally, while the message carries CheatValue "20" with no CheatType,
            // which is the delta rather than the new total.
            StrangeBinder.GetInstance<IBattleService>().BattleModel.PlayerFuelAmount += amount;
            // Skipped when the binder yields no battle log service.
            if (StrangeBinder.GetInstance<IBattleLogService>() != null)
            {
                StrangeBinder.GetInstance<IBattleLogService>().GetBattleModelForCheat().FuelAmount += amount;
            }
            // The property id is the enum's integer value as text. Fuel cheats identify the player
            // by PlayerBase.GameEntityToken.
            StrangeBinder.GetInstance<SendServerCheatSignal>().Dispatch(new ServerCheatVO
            {
                GameEntityToken = playerEntity.PlayerBase.GameEntityToken,
                CheatProperty = ((int)global::Cheats.ePlayerProperty.FUEL).ToString(),
                CheatValue = amount.ToString()
            });

            // Refreshes the unit panel after a fuel change; the hard currency commands do not
            // dispatch this.
            StrangeBinder.GetInstance<UpdateUnitPanelSignal>().Dispatch();
        }

        [CommandHandler(Description = "Amount of hard currency to add")]
        public static void AddBattleHardCurrency (int amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            // if client not logged in
            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            // check player info exists
            PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            // Same flow as AddBattleFuel, but the token is taken from the player entity itself and
            // no unit panel refresh follows.
            StrangeBinder.GetInstance<IBattleService>().BattleModel.PlayerHardCurrencyAmount += amount;
            if (StrangeBinder.GetInstance<IBattleLogService>() != null)
            {
                StrangeBinder.GetInstance<IBattleLogService>().GetBattleModelForCheat().HardCurrencyAmount += amount;
            }
            StrangeBinder.GetInstance<SendServerCheatSignal>().Dispatch(new ServerCheatVO
            {
                GameEntityToken = playerEntity.GameEntityToken,
                CheatProperty = ((int)global::Cheats.ePlayerProperty.HARD_CURRENCY).ToString(),
                CheatValue = amount.ToString()
            });
        }

        [CommandHandler(Description = "Value of Fuel to Set")]
        public static void SetBattleFuel (int amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            // if client not logged in
            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            // check player info exists
            PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            // Overwrites instead of adding. With 50 fuel, SetBattleFuel 20 leaves 20 locally. The
            // message differs from the add variant only by CheatType "set".
            StrangeBinder.GetInstance<IBattleService>().BattleModel.PlayerFuelAmount = amount;
            if (StrangeBinder.GetInstance<IBattleLogService>() != null)
            {
                StrangeBinder.GetInstance<IBattleLogService>().GetBattleModelForCheat().FuelAmount = amount;
            }
            StrangeBinder.GetInstance<SendServerCheatSignal>().Dispatch(new ServerCheatVO
            {
                GameEntityToken = playerEntity.PlayerBase.GameEntityToken,
                CheatProperty = ((int)global::Cheats.ePlayerProperty.FUEL).ToString(),
                CheatValue = amount.ToString(),
                CheatType = "set"
            });

            StrangeBinder.GetInstance<UpdateUnitPanelSignal>().Dispatch();
        }

        [CommandHandler(Description = "Amount of hard currency to Set")]
        public static void SetBattleHardCurrency (long amount)
        {
            if (StrangeBinder == null)
            {
                return;
            }

            // if client not logged in
            if (!StrangeBinder.GetInstance<IDallaBex>().IsLoggedIn())
            {
                Debug.LogWarning("Not connected");
                return;
            }

            // check player info exists
            PlayerEntity playerEntity = StrangeBinder.GetInstance<IGameEntityService>().GetOwnPlayer();
            if (playerEntity == null)
            {
                Debug.LogWarning("Player info not found (not logged?)");
                return;
            }

            // The amount is a long, unlike the other commands, and is assigned directly to both
            // the local model and the battle log model.
            StrangeBinder.GetInstance<IBattleService>().BattleModel.PlayerHardCurrencyAmount = amount;
            if (StrangeBinder.GetInstance<IBattleLogService>() != null)
            {
                StrangeBinder.GetInstance<IBattleLogService>().GetBattleModelForCheat().HardCurrencyAmount = amount;
            }
            // Sent with CheatType "set" and the entity's own GameEntityToken, as in
            // AddBattleHardCurrency.
            StrangeBinder.GetInstance<SendServerCheatSignal>().Dispatch(new ServerCheatVO
            {
                GameEntityToken = playerEntity.GameEntityToken,
                CheatProperty = ((int)global::Cheats.ePlayerProperty.HARD_CURRENCY).ToString(),
                CheatValue = amount.ToString(),
                CheatType = "set"
            });
        }

    }
}
