/*
 * Holds one consumable assignment: an amount, a percent, a type and two ids. Each value can be
 * read and written through a property. Clone gives a separate instance that can be changed without
 * touching the source. The class is marked Serializable and its private fields carry
 * SerializeField, so Unity stores all five values.
 */
using System;
using com.elroria.actionRTS.contexts.gameplay.enums;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
    [Serializable]
    public class ConsumableModel : ICloneable, IConsumableModel
    {
        [SerializeField] private int _amount;
        [SerializeField] private int _consumableLevelId;
        [SerializeField] private int _consumableId;
        [SerializeField] private float _percent;
        [SerializeField] private BattleConsumableType _type;

        #region properties
        public int Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public int ConsumableLevelId
        {
            get { return _consumableLevelId; }
            set { _consumableLevelId = value; }
        }

        public int ConsumableId
        {
            get { return _consumableId; }
            set { _consumableId = value; }
        }

        public float Percent
        {
            get { return _percent; }
            set { _percent = value; }
        }

        public BattleConsumableType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        #endregion
        
        /// <summary>
        /// Builds a new model through the property setters and copies all five values one by one.
        /// The fields are numbers and a type value, so changing the copy's Amount or Percent leaves
        /// this instance unchanged.
        /// </summary>
        public object Clone()
        {
            var c = new ConsumableModel
            {
                Amount = Amount,
                Percent = Percent,
                Type = Type,
                ConsumableId = ConsumableId,
                ConsumableLevelId = ConsumableLevelId,
            };
            return c;
        }
    }
}
