/*
 * Turns a locally recorded battle log and the server's PvP battle response into replay data. Each
 * logged action is copied, in order, into a replay action. The init data's unit list is cut down
 * to the units that actions of type 2 refer to. The server's battle status code is then mapped to
 * a replay status.
 */
using System.Collections.Generic;

using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using static Gen.Com.Elroria.Rts.Commands.Data.DataBattleStatusCodeNetwork;

using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.network;

namespace com.elroria.actionRTS.contexts.main.model.utils
{
    public static class ReplayDataBuilder
    {
        public static ReplayData CreateReplayDataFrom(BattleLogLocalData battleLog, ResponseExecutePvpBattleNetwork responseMessage)
        {
            ReplayData replayData = new ReplayData();

            // Filter init data units
            List<BattleObjectModelBase> units = new List<BattleObjectModelBase>();

            // Map actions data
            replayData.Actions = new List<ReplayBattleActionData>();
            // Walks the log once, copying actions and collecting units in the same pass, so the
            // replay actions keep the log's order.
            for (int i = 0; i < battleLog.Actions.Count; i++)
            {
                BattleActionLogLocalData action = battleLog.Actions[i];
                ReplayBattleActionData replayActionData = CreateReplayActionDataFrom(action);
                replayData.Actions.Add(replayActionData);

                // Filter init data units
                if(action.ActionType == 2)
                {
                    // Matches the unit whose entity token element ID equals the action's UnitId;
                    // Find returns null when nothing matches, and that case is skipped.
                    BattleObjectModelBase unit = battleLog.BattleInitData.UnitEntities.Find(u => u.ModelUniqueId.EntityToken.ElementId == action.UnitId);
                    if(unit != null)
                        units.Add(unit);
                }
            }
            
            // The replay takes the log's init data and then swaps its unit list for the filtered
            // one, so units that no type 2 action names are left out of the replay.
            replayData.BattleInitData = battleLog.BattleInitData;
            replayData.BattleInitData.UnitEntities = units;
            replayData.BattleResultsData = CreateReplayResultsDataFrom(responseMessage);


            return replayData;
        }

        private static ReplayBattleActionData CreateReplayActionDataFrom(BattleActionLogLocalData action)
        {
            // Copies each logged field one to one; nothing is converted.
            ReplayBattleActionData result = new ReplayBattleActionData();
            result.ActionType    = action.ActionType;
            result.UnitId        = action.UnitId;
            result.TargetId      = action.TargetId;
            result.UseHardCurrency = action.UseHardCurrency;
            result.TargetPosition  = action.TargetPosition;
            result.Path            = action.Path;
            result.VisualActions   = action.VisualActions;

            return result;
        }

        private static ReplayBattleResultsData CreateReplayResultsDataFrom(ResponseExecutePvpBattleNetwork responseMessage)
        {
            ReplayBattleResultsData result = new ReplayBattleResultsData();
            // WON_BATTLE, LOST_BATTLE and PLAYER_RETREATED map to WON, LOST and RETREAT, and any
            // other code becomes INVALID.
            if (responseMessage.BattleStatusCode.Value == DataBattleStatusCodeType.WON_BATTLE)
            {
                result.BattleStatus = ReplayBattleStatus.WON;
            }
            else if (responseMessage.BattleStatusCode.Value == DataBattleStatusCodeType.LOST_BATTLE)
            {
                result.BattleStatus = ReplayBattleStatus.LOST;
            }
            else if (responseMessage.BattleStatusCode.Value == DataBattleStatusCodeType.PLAYER_RETREATED)
            {
                result.BattleStatus = ReplayBattleStatus.RETREAT;
            }
            else
            {
                result.BattleStatus = ReplayBattleStatus.INVALID;
            }

            return result;
        }
    }    
}
