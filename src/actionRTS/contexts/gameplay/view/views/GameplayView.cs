/*
 * Gameplay view that holds the map model and, after Init, the model key of the map's first unit
 * visual component as the unit to select at start.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views
{
	public class GameplayView : strange.extensions.mediation.impl.View
    {
        #region Fields
        /// <summary>
        /// The (-1, -1, -1) key remains before Init and when the map has no unit components.
        /// </summary>
        private ServerEntityKey initialSelectedUnitId = new ServerEntityKey(-1, -1, -1);
        #endregion

        #region Properties
        public ServerEntityKey InitialSelectedUnitId
        {
            get
            {
                return initialSelectedUnitId;
            }
        }

        public IMapModel Map { get; set; }
        #endregion

        public int NumberOfCollectedStars
        {
            get;
            set;
        }

        public void Init(IMapModel map)
        {
            Map = map;

            var units = Map.GetVisualComponents(VisualComponentType.Unit);
            if (units.Length > 0)
            {
                // Only the first unit component is used; it is cast to IBattleEntity to read its
                // key.
                initialSelectedUnitId = ((IBattleEntity)units[0]).ModelUniqueId;
            }
        }
    }
}
