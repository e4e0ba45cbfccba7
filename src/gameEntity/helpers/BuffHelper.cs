/*
 * Converts buffs from server sync data or balancing definitions into Buff objects, and folds a
 * list of buffs into a final property value. Calculation positions 0 to 3 link the two: GetCalcInt
 * maps balancing names to positions, and CalcBuffs applies each position in its own way.
 */
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.ggLog;
using Gen.Com.Elroria.Warlands.Protocol.Data.Buff;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.gameEntity.helpers
{
    public static class BuffHelper
    {
        /// <summary>
        /// Next ID for buffs built from balancing data; starts at 0 and rises by one with each
        /// ConvertBuffVO call.
        /// </summary>
        static int idCounter;    

        static Dictionary<string, int> sv;
        
        public static Buff ConvertRemoteBuff(DataBuffSynchronisationDataNetwork remoteBuff, BalancingModel balancingModel)
        {
            Buff buff = new Buff();
            buff.BuffId = remoteBuff.BuffId;
            buff.CalculationPosition = remoteBuff.CalculationPosition;
            buff.Value = remoteBuff.Value;
            buff.StartsInSeconds = remoteBuff.StartsInSeconds;
            buff.EndingInSeconds = remoteBuff.EndingInSeconds;
            buff.TargetItemId = remoteBuff.PropertyId;
            buff.SourceItemId = remoteBuff.SourceObjectId;
            var sourceItem = balancingModel.GetItemVO(remoteBuff.SourceObjectId);
            // A source missing from the balancing model still yields a buff, with placeholder text
            // as its name.
            buff.SourceName = sourceItem != null ? sourceItem.Name : "Source item not in the balancing model!";
            return buff;
        }

        public static Buff ConvertBuffVO(IBuffNodeVO buffVO, int sourceID)
        {
            Buff buff = new Buff();
            buff.BuffId = idCounter;
            idCounter++;
            buff.CalculationPosition = GetCalcInt(buffVO.CalculationType);
            buff.Value = buffVO.Value;
            buff.StartsInSeconds = 0;
            buff.EndingInSeconds = 0;
            buff.TargetItemId = buffVO.PropertyID;
            buff.SourceItemId = sourceID;
            buff.SourceName = buffVO.Name;
            return buff;
        }
        
        static int GetCalcInt(string calculationType)
        {
            switch (calculationType)
            {
                case "plain":
                    return 0;
                case "factorAddition":
                    return 2;
                case "factorMultiplication":
                    return 1;
                case "onTop":
                    return 3;
            }            
            // Unknown names are logged as an error and fall back to 0, so the buff is summed as
            // plain.
            GGLog.Log(LogType.Error, "Unknown buff calculation type " + calculationType, LogMessageType.Balancing);
            return 0;
        }
        
        /// <summary>
        /// Plain buffs are added to the default value. The sum is multiplied by the product of (1 +
        /// value) over position 1, and by 1 plus the sum of position 2 values; onTop values are
        /// added last. Example: default 10, plain 5, position 1 values 0.2 and 0.5, position 2
        /// value 0.1 and onTop 3 give 15 × 1.8 × 1.1 + 3 = 32.7. An empty list returns
        /// defaultValue, and other positions are ignored.
        /// </summary>
        public static double CalcBuffs(List<Buff> buffs, double defaultValue = 0)
        {
            double v;
            double plain = 0;
            double multiplication = 1;
            double factorAddition = 1;
            double onTop = 0;

            for (int i = 0; i < buffs.Count; i++)
            {
                Buff buff = buffs[i];
                if (buff.CalculationPosition == 0)
                {
                    plain += buff.Value;
                    continue;
                }

                if (buff.CalculationPosition == 1)
                {
                    multiplication *= (1 + buff.Value);
                    continue;
                }

                if (buff.CalculationPosition == 2)
                {
                    factorAddition += buff.Value;
                    continue;
                }

                if (buff.CalculationPosition == 3)
                {
                    onTop += buff.Value;
                    continue;
                }


            }

            v = (defaultValue + plain) * multiplication * factorAddition + onTop;

            return v;
        }
        
    }

}
