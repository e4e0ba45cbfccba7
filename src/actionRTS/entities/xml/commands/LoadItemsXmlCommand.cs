/*
 * Loads the items balancing XML from Unity Resources and copies its contents into the injected
 * BalancingModel: first its version info, then every item group, then the id masks. Execute
 * retains the command, loads the asset and calls XmlLoaded synchronously. XmlLoaded parses the
 * text with BalancingXmlLoader and calls Release on both of its exits, so the StrangeIoC command
 * is freed whether or not parsing gave a result.
 */
using System.Linq;
using com.elroria.actionRTS.balancing.gen.vos.xml;
using com.elroria.actionRTS.entities.utils;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.masks;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.actionRTS.entities.xml.commands
{
    public class LoadItemsXmlCommand : Command
    {
        /// <summary>
        /// Resources path without an extension, so the asset sits at Resources/Balancing/items; the
        /// same string is also passed to the loader as its second argument.
        /// </summary>
        private const string xmlFileName = "Balancing/items";

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        public override void Execute()
        {
            Retain();
            var textAsset = Resources.Load<TextAsset>(xmlFileName);
            XmlLoaded(textAsset);
        }

        private void XmlLoaded(TextAsset textAsset)
        {
            var xmlVO = ParseXML(textAsset.text);
            if (xmlVO == null)
            {
                // A null result from the loader ends the command without touching the model, but
                // Release must still run here or the retained command is never released.
                Release();
                return;
            }
            BalancingModel.VersionInfoVO = xmlVO.VersionInfo;
            AddVOsToModel(xmlVO);

            Release();
        }

        private ItemsXmlVO ParseXML(string text)
        {
            var xmlLoader = new BalancingXmlLoader<ItemsXmlVO>();
            var xmlVO = xmlLoader.Load(text, xmlFileName);
            return xmlVO;
        }

        private void AddVOsToModel(ItemsXmlVO xmlVO)
        {
            // Each group is cast element by element to ItemXmlNodeVO, and ToList enumerates at
            // once, so an element of another type throws InvalidCastException at this point.
            // Groups are added in the order listed, with id masks last.
            AddItemVOs(xmlVO.Properties.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Units.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Unitlevels.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Buildings.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Buildinglevels.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Blockers.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Decorations.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Ratingobjects.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Sagamapchapters.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Sagamaplevels.Cast<ItemXmlNodeVO>().ToList());
            AddItemVOs(xmlVO.Lootboxes.Cast<ItemXmlNodeVO>().ToList());

            AddMaskVOs(xmlVO.Idmasks);
        }

        private void AddItemVOs(System.Collections.Generic.IList<ItemXmlNodeVO> vos)
        {
            for (int i = vos.Count, j = 0; j < i; j++)
            {
                var itemVO = vos[j];
                BalancingModel.AddItemVO(itemVO);
            }
        }

        private void AddMaskVOs(System.Collections.Generic.IList<IMaskItemNodeVO> vos)
        {
            for (int i = vos.Count, j = 0; j < i; j++)
            {
                var maskVO = vos[j];
                BalancingModel.AddMaskVO(maskVO);
            }
        }
    }
}
