/*
 * Holds a property's buffs and works out its value on every read, not from a cached result. Value
 * passes BaseValue and the buffs that are active at the current Buff.Now to BuffHelper.CalcBuffs,
 * so the value can change over time without any call here. Resetting restores the base value and
 * drops every buff.
 */
using System.Collections.Generic;
using System.Text;
using com.elroria.gameEntity.helpers;
using com.elroria.gameEntity.model.enums;
using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.gameEntity.model.items
{
    /// <summary>
    /// A property whose value is its base value changed by the buffs on it (BuffHelper.CalcBuffs).
    /// Buffs that have not started yet are not counted.
    /// </summary>
    public class BuffablePropertyItem : PropertyItem
    {
        private readonly List<Buff> buffs = new List<Buff>();

        public BuffablePropertyItem(IPropertyItemNodeVO propertyNodeVO) : base(propertyNodeVO)
        {
        }

        public override double Value
        {
            // Recomputed on each read, so callers see buffs start and end without notice.
            get { return BuffHelper.CalcBuffs(GetActiveBuffs(), BaseValue); }
        }

        public List<Buff> Buffs
        {
            get { return buffs; }
        }

        public void AddBuff(Buff buff)
        {
            buffs.Add(buff);
        }

        /// <summary>
        /// Removes the given object, or else one equal buff; false when there is none.
        /// </summary>
        public bool RemoveBuff(Buff buff)
        {
            // IndexOf finds the first equal buff; the loop below overrides it when the exact
            // object is present. For [a, b] with a equal to b, removing b gives 0, then 1, so b
            // itself goes.
            int index = buffs.IndexOf(buff);
            for (int i = 0; i < buffs.Count; i++)
            {
                if (ReferenceEquals(buffs[i], buff))
                {
                    index = i;
                    break;
                }
            }
            if (index < 0)
            {
                return false;
            }
            buffs.RemoveAt(index);
            return true;
        }

        public List<Buff> GetActiveBuffs()
        {
            // Read once so every buff is judged at the same instant.
            double now = Buff.Now;
            List<Buff> active = new List<Buff>(buffs.Count);
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].HasStarted(now) && !buffs[i].HasEnded(now))
                {
                    active.Add(buffs[i]);
                }
            }
            return active;
        }

        public override void ResetToDefaultValue()
        {
            base.ResetToDefaultValue();
            // Buffs are cleared after the base reset, so Value equals DefaultValue afterwards.
            buffs.Clear();
        }

        public string PrintBuffs(Inventory inventory)
        {
            StringBuilder s = new StringBuilder();
            s.Append(" Base: ").Append(BaseValue);
            for (int i = 0; i < buffs.Count; i++)
            {
                Buff buff = buffs[i];
                // Casting to the enum prints the position's name, or its number when no member has
                // it.
                s.Append("\n    Buff ").Append(buff.BuffId).Append(' ')
                    .Append((BuffCalculationType)buff.CalculationPosition).Append(' ').Append(buff.Value)
                    .Append(" from ").Append(buff.SourceName).Append(" (").Append(buff.SourceItemId).Append(')');
            }
            return s.ToString();
        }
    }
}
