/*
 * Keeps the open panels in a list searched linearly by identifier. UIScreenController adds a VO
 * before its view loads and removes it on close; the service holds only the VOs, which point to
 * the views.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.controller.services.impl
{
    /// <summary>
    /// Bookkeeping of open panels, one per screen identifier, in opening order.
    /// </summary>
    public class PanelService : IPanelService
    {
        /// <summary>
        /// Kept in opening order; Add keeps at most one entry per identifier.
        /// </summary>
        private readonly List<OpenPanelVO> panels = new List<OpenPanelVO>();

        public IScreenPropertiesVO GetProperties(ScreenIdentifier screenIdentifier)
        {
            OpenPanelVO vo = Get(screenIdentifier);
            return vo != null ? vo.Properties : null;
        }

        public T GetProperties<T>(ScreenIdentifier screenIdentifier)
        {
            IScreenPropertiesVO properties = GetProperties(screenIdentifier);
            return properties is T ? (T)properties : default(T);
        }

        /// <summary>
        /// Returns the first match or null; identifiers are compared with ==.
        /// </summary>
        public OpenPanelVO Get(ScreenIdentifier screenIdentifier)
        {
            return panels.FirstOrDefault(vo => vo.Id == screenIdentifier);
        }

        /// <summary>Adds the panel; one already kept under the same identifier is replaced.</summary>
        public void Add(OpenPanelVO dialogProperties)
        {
            if (dialogProperties == null)
            {
                return;
            }
            // Removing first keeps identifiers unique; the new VO goes to the end as the newest
            // panel.
            Remove(dialogProperties.Id);
            panels.Add(dialogProperties);
        }

        public bool Contains(ScreenIdentifier screenIdentifier)
        {
            return Get(screenIdentifier) != null;
        }

        public void ReplaceContents(OpenPanelVO openPanelVO)
        {
            OpenPanelVO kept = Get(openPanelVO.Id);
            // The kept VO takes the new contents so views bound to it see them; nothing happens
            // when no panel is kept or the same instance is passed.
            if (kept != null && kept != openPanelVO)
            {
                kept.ReplaceContents(openPanelVO);
            }
        }

        public OpenPanelVO Remove(ScreenIdentifier screenIdentifier)
        {
            OpenPanelVO vo = Get(screenIdentifier);
            if (vo != null)
            {
                panels.Remove(vo);
            }
            return vo;
        }

        public List<OpenPanelVO> RemoveByType(string panelAssetId)
        {
            // Matches by AssetId alone, so every panel made from that asset is removed, whatever
            // the rest of its identifier.
            List<OpenPanelVO> removed = panels.Where(vo => vo.Id.AssetId == panelAssetId).ToList();
            panels.RemoveAll(removed.Contains);
            return removed;
        }

        public List<OpenPanelVO> RemoveAll()
        {
            // A copy in opening order, taken before Clear empties the list.
            List<OpenPanelVO> removed = panels.ToList();
            panels.Clear();
            return removed;
        }
    }
}
