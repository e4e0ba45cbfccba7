/*
 * Contract for tracking open panels by screen identifier, with add, replace, lookup and removal,
 * and screen properties readable untyped or cast to T.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.ui.controller.services
{
    public interface IPanelService
    {
        IScreenPropertiesVO GetProperties(ScreenIdentifier screenIdentifier);
        T GetProperties<T>(ScreenIdentifier screenIdentifier);
        OpenPanelVO Get(ScreenIdentifier screenIdentifier);
        void Add(OpenPanelVO dialogProperties);
        bool Contains(ScreenIdentifier screenIdentifier);
        void ReplaceContents(OpenPanelVO openPanelVO);
        OpenPanelVO Remove(ScreenIdentifier screenIdentifier);
        /// <summary>
        /// Returns a list because several open panels can share one panel asset ID.
        /// </summary>
        List<OpenPanelVO> RemoveByType(string panelAssetId);

        List<OpenPanelVO> RemoveAll();
    }
}
