/*
 * Shows an enemy weapon's range as it looks on the map. The command looks up the weapon by the
 * injected key and collects the shot blockers within its range tiles. MapUtils then reduces those
 * tiles by shadowing, and the result is dispatched in a WeaponShadowingVO.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.model;

using strange.extensions.command.impl;

using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class ShowEnemyInfoCommand : Command
    {
        [Inject]
        public ServerEntityKey enemyWeaponId { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public ShowEnemyInfoConfirmSignal ShowEnemyInfoConfirmSignal { get; set; }

        public override void Execute()
        {
            IEnemyWeapon enemyWeapon = MapService.GetEnemyWeaponById(enemyWeaponId);
            // An unknown key ends the command without any dispatch, so no info is shown.
            if (enemyWeapon == null)
                return;

            WeaponShadowingVO shadowingVO = new WeaponShadowingVO();
            shadowingVO.Weapon = enemyWeapon;

            // Blockers are searched only among the weapon's own range tiles and for its target
            // type; GetTilesInRange is called again for the shadowing step.
            List<IDestructible> shotBlockers = MapService.GetAllShotBlockersInTileRange(enemyWeapon.ModelUniqueId, enemyWeapon.TargetType, enemyWeapon.GetTilesInRange(), true);
            shadowingVO.TilesInRangeWithShadowing = MapUtils.CalculateTilesInRangeWithShadowing(enemyWeapon, enemyWeapon.GetTilesInRange(), shotBlockers);

            ShowEnemyInfoConfirmSignal.Dispatch(shadowingVO);
        }
    }
}
