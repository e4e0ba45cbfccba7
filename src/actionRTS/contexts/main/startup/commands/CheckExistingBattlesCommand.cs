/*
 * Removes locally stored battle logs that no longer match the current balancing or map data. If
 * tutorial chapter 1 is not finished, all battle info is wiped at once and the command ends.
 * Otherwise the command is retained and works through the battles one at a time. Each battle is
 * either removed at once, with the check moving straight on, or checked against a map asset that
 * loads asynchronously, whose callback continues the chain. Release is called only when the list
 * is empty, so anything waiting on this command waits for every check.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public class CheckExistingBattlesCommand : Command
    {
        [Inject]
        public IBattleLogDAO BattleDAO { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        /// <summary>
        /// Battles still to be checked, taken from the front one at a time.
        /// </summary>
        private List<BattleLogLocalData> battles;

        public override void Execute()
        {
            if(!TutorialService.IsChapterFinished(1))
            {
                GGLog.Log("Removing previous battle", LogMessageType.Tutorial);
                BattleDAO.RemoveAllBattleInfo();
                return;
            }
            
            // Keeps the command alive after Execute returns while asset callbacks are pending. The
            // matching Release happens in CheckBattleList.
            Retain();

            battles = BattleDAO.GetAllBattles(false);
            CheckBattleList();
        }

        private void CheckBattleList()
        {
            // A null or empty list ends the command straight away, including the first time it is
            // checked.
            if(battles == null || battles.Count == 0)
            {
                Release();
                return;
            }

            BattleLogLocalData battle = battles[0];
            // The battle is removed from the list before it is checked, so each battle is handled
            // once no matter which branch continues the chain.
            battles.RemoveAt(0);

            // Outdated balancing version?
            if(battle.BalancingVersion != BalancingModel.VersionInfoVO.Version)
            {
                GGLog.LogWarning("Deleting battle with outdated balancing version\nExpected: " + battle.BalancingVersion + "\nFound:    " + BalancingModel.VersionInfoVO.Version, LogMessageType.Balancing);
                BattleDAO.RemoveBattle(battle.BattleId);
                // Moves on to the next battle directly, without loading any asset.
                CheckBattleList();
                return;
            }

            // PVE / PVP ID
            string mapAssetName;
            // A SagaMapLevelId of -1 marks a PvP battle. For example, PvpMapLayoutId 3 gives the
            // asset name "actdefense3".
            if(battle.SagaMapLevelId == -1)
            {
                // PVP
                mapAssetName = "actdefense" + battle.PvpMapLayoutId;
            }
            else
            {
                // PVE
                var mapVO = BalancingModel.GetItemVO<ISagamaplevelItemNodeVO>(battle.SagaMapLevelId);

                if(mapVO == null)
                {
                    GGLog.LogWarning("Didn't find saga map with level id '" + battle.SagaMapLevelId + "'. Removing battle.", LogMessageType.Balancing);
                    BattleDAO.RemoveBattle(battle.BattleId);
                    CheckBattleList();
                    return;
                }

                // The stored difficulty indexes the level's difficulty list. For example, a MapId
                // of 12 gives "actmap12".
                int mapAssetId = mapVO.Difficultys[battle.Difficulty].MapId;
                mapAssetName = "actmap" + mapAssetId;
            }

            // Get a map asset to compare its version
            AssetProvider.Instance.GetAsset(mapAssetName, (RetrieveAssetFromAssetBundleDelegate<MapBaseVO>) (mapVo =>
            {
                // A map asset that cannot be found gets the same treatment as a stale one: the
                // battle is removed.
                if(mapVo == null)
                {
                    GGLog.LogWarning("Deleting battle with invalid map id", LogMessageType.Balancing);
                    BattleDAO.RemoveBattle(battle.BattleId);
                }
                else
                {
                    // Compare map versions
                    if(battle.MapVersion != mapVo.VersionInfo.Version)
                    {
                        GGLog.LogWarning("Deleting battle with outdated version for map id\nExpected: " + battle.MapVersion + "\nFound: " + mapVo.VersionInfo.Version, LogMessageType.Balancing);
                        BattleDAO.RemoveBattle(battle.BattleId);
                    }
                }

                // The chain continues after every asset result, whether or not the battle was
                // removed.
                CheckBattleList();
            }));
        }
    }
}
