/*
 * Checks and carries out a player's request to place one of their own units on a spawn tile, paid
 * for in fuel or in hard currency. ValidateAction builds a new confirmation object and records the
 * first failing check as its status, but still returns true. PerformLogic acts only while that
 * status is None: it deducts the cost, signals the change in resources and spawns the unit.
 * LogAction records only successes, and DispatchConfirmation sends the same object for every
 * outcome. These members share state only through _confirmVo, so ValidateAction must run before
 * any of the others reads it.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using System.Collections.Generic;
    using controller.services;
    using controller.signals;
    using controller.signals.vo;
    using enums;
    using main.controller.services;
    using main.model;
    using main.view.signals;
    using model.actions;
    using model.map;
    using model.map.utils;
    using view.signals;

    public class SpawnUnitCommand : BattleActionCommand
    {
        [Inject]
        public ServerEntityKey IdOfUnitToBeSpawned { get; set; }

        [Inject]
        public GridIndex SpawnPoint { get; set; }

        [Inject]
        public bool IsSpawnForHardCurrency { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public SpawnUnitConfirmSignal SpawnUnitConfirmSignal { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        /// <summary>
        /// Null until ValidateAction creates it; the other overrides dereference it without
        /// checking, so they depend on validation having run first.
        /// </summary>
        private SpawnUnitConfirmVO _confirmVo;

        protected override bool ValidateAction()
        {
            _confirmVo = new SpawnUnitConfirmVO();
            _confirmVo.SpawnedUnit = null;
            _confirmVo.SpawnStatus = SpawnUnitStatus.None;
            // Reports the count left after this spawn. For example, if 3 spawns remain, the
            // confirmation says 2. It is set even when a later check fails.
            _confirmVo.RemainingAllowedUnitsToSpawn = BattleService.GetRemainingPlayerUnitSpawnCount() -1;
            // The match uses key equality among the player's units only; no match yields null and
            // the ErrorInvalidUnit branch.
            var unitToSpawn = BattleService.BattleModel.UnitsFromPlayer.Find(unit => unit.ModelUniqueId == this.IdOfUnitToBeSpawned);
            if (unitToSpawn != null)
            {
                _confirmVo.IsSpawnedForHardCurrency = this.IsSpawnForHardCurrency;
                // Starts as the fuel price; the hard-currency branch below replaces it, so
                // UnitSpawnCost is always in the currency actually used.
                _confirmVo.UnitSpawnCost = unitToSpawn.SpawnCostFuel;
                // Checks run in a fixed order and only the first failure sets the status; every
                // path returns true, so rejection is reported through SpawnStatus instead.
                if (BattleService.IsSpawnLimitReached())
                {
                    _confirmVo.SpawnStatus = SpawnUnitStatus.ErrorSpawnLimitReached;
                    return true;
                }
                if (!BattleService.CanSpawnUnit(IdOfUnitToBeSpawned))
                {
                    _confirmVo.SpawnStatus = SpawnUnitStatus.ErrorInvalidUnit;
                    return true;
                }
                if (MapService.IsAnyUnitOnSpawnPoint(SpawnPoint))
                {
                    _confirmVo.SpawnStatus = SpawnUnitStatus.ErrorSpawnPointBlocked;
                    return true;
                }
                if (!MapService.GetMap().GetTilesOfSelectedSpawnZone().Contains(SpawnPoint))
                {
                    _confirmVo.SpawnStatus = SpawnUnitStatus.ErrorInvalidSpawnPoint;
                    return true;
                }
                if (!IsSpawnForHardCurrency)
                {
                    if (_confirmVo.UnitSpawnCost > ResourcesService.GetPlayerFuelAmount())
                    {
                        _confirmVo.SpawnStatus = SpawnUnitStatus.NotEnoughFuel;
                        return true;
                    }
                }
                else
                {
                    // From here on the cost is in hard-currency units, and both the balance check
                    // and the later deduction use this converted value.
                    _confirmVo.UnitSpawnCost = FormulaService.CalculateHardCurrencyToReplaceFuel(_confirmVo.UnitSpawnCost);
                    if (_confirmVo.UnitSpawnCost > ResourcesService.GetPlayerHardCurrencyAmount())
                    {
                        _confirmVo.SpawnStatus = SpawnUnitStatus.NotEnoughHardCurrency;
                        return true;
                    }
                }
            }
            else
            {
                _confirmVo.SpawnStatus = SpawnUnitStatus.ErrorInvalidUnit;
            }
            return true;
        }

        protected override void PerformLogic()
        {
            // Any status other than None means validation failed, so nothing is charged or
            // spawned.
            if (_confirmVo.SpawnStatus != SpawnUnitStatus.None)
            {
                return;
            }
            if (IsSpawnForHardCurrency)
            {
                // The balance is checked again just before deducting; if it no longer covers the
                // cost, nothing happens and the status stays None, so nothing is logged.
                if (_confirmVo.UnitSpawnCost <= ResourcesService.GetPlayerHardCurrencyAmount())
                {
                    ResourcesService.DeductPlayerHardCurrencyUsed(_confirmVo.UnitSpawnCost);
                    // Sent after the deduction but before the spawn, so listeners see the new
                    // balance even if BattleService then returns no unit.
                    ResourcesChangedProxySignal.Dispatch();
                    SpawnUnit();
                }
            }
            else
            {
                if (_confirmVo.UnitSpawnCost <= ResourcesService.GetPlayerFuelAmount())
                {
                    ResourcesService.DeductPlayerFuelUsed(_confirmVo.UnitSpawnCost);
                    ResourcesChangedProxySignal.Dispatch();
                    SpawnUnit();
                }
            }
        }

        protected override List<IBattleEntity> GetAllInvolvedBattleEntities()
        {
            // Always a one-element list, whose element is null when nothing was spawned.
            return new List<IBattleEntity>(){_confirmVo.SpawnedUnit};
        }

        protected override List<LogicActionModel> GetComputedActions()
        {
            // A spawn yields no computed actions, so the log receives an empty list.
            return new List<LogicActionModel>();
        }

        protected override void LogAction()
        {
            // SpawnSuccess is only set when SpawnedUnit is non-null, so the dereference below is
            // covered by this check.
            if (_confirmVo.SpawnStatus == SpawnUnitStatus.SpawnSuccess)
            {
                BattleLogService.LogSpawnAction(_confirmVo.SpawnedUnit.ModelUniqueId.EntityToken.ElementId, _confirmVo.SpawnedUnit.Position, IsSpawnForHardCurrency, _confirmVo.UnitSpawnCost, GetComputedActions());
            }
        }

        protected override void DispatchConfirmation()
        {
            // Sent for every outcome, errors included, so receivers must read SpawnStatus before
            // touching SpawnedUnit.
            SpawnUnitConfirmSignal.Dispatch(_confirmVo);
        }

        private void SpawnUnit()
        {
            // A null result from BattleService is the only sign of failure here, and it maps to
            // SpawnFailure.
            _confirmVo.SpawnedUnit = BattleService.SpawnUnit(this.IdOfUnitToBeSpawned, this.SpawnPoint);
            if (_confirmVo.SpawnedUnit != null)
            {
                _confirmVo.SpawnStatus = SpawnUnitStatus.SpawnSuccess;
            }
            else
            {
                _confirmVo.SpawnStatus = SpawnUnitStatus.SpawnFailure;
            }
        }
    }
}
