/*
 * Root of the balancing data. GetAllItemNodeVOs returns every node in one IItemNodeVO list, while
 * the properties give typed lists for each node kind, plus version info, id masks and generic
 * properties. Each list property has only a getter, so the list object cannot be replaced, but its
 * contents can still change through List methods. Level nodes have their own lists beside their
 * parent kinds, as with Buildings and Buildinglevels, and carry ids such as BuildingId instead of
 * being nested.
 */
using System.Collections.Generic;
using com.elroria.gameEntity.vos.balancing;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos
{
  public interface IItemsVO
    {

        /// <summary>
        /// Returns the common base type, so a caller that needs fields of one kind must cast or use
        /// the typed list for that kind.
        /// </summary>
        IList<IItemNodeVO> GetAllItemNodeVOs();

            IVersionInfoVO VersionInfo {
                get; 
            }

            List<com.elroria.gameEntity.vos.balancing.masks.IMaskItemNodeVO> Idmasks {
                get; 
            }

            List<com.elroria.gameEntity.vos.balancing.items.IPropertyItemNodeVO> Properties {
                get; 
            }

            /// <summary>
            /// Units and Unitlevels split kinds from their levels, the same way buildings, support
            /// tools, players and consumables do.
            /// </summary>
            List<IUnitItemNodeVO> Units {
                get; 
            }

            List<IUnitlevelItemNodeVO> Unitlevels {
                get; 
            }

            List<IBuildingItemNodeVO> Buildings {
                get; 
            }

            List<IBuildinglevelItemNodeVO> Buildinglevels {
                get; 
            }

            List<IBlockerItemNodeVO> Blockers {
                get; 
            }

            List<IDecorationItemNodeVO> Decorations {
                get; 
            }

            List<IRatingobjectItemNodeVO> Ratingobjects {
                get; 
            }

            List<ISupporttoolItemNodeVO> Supporttools {
                get; 
            }

            List<ISupporttoollevelItemNodeVO> Supporttoollevels {
                get; 
            }

            List<IPlayerItemNodeVO> Players {
                get; 
            }

            List<IPlayerlevelItemNodeVO> Playerlevels {
                get; 
            }

            List<ISagamapchapterItemNodeVO> Sagamapchapters {
                get; 
            }

            List<ISagamaplevelItemNodeVO> Sagamaplevels {
                get; 
            }

            List<ILootboxItemNodeVO> Lootboxes {
                get; 
            }

            List<IConsumableItemNodeVO> Consumables {
                get; 
            }

            List<IConsumablelevelItemNodeVO> Consumablelevels {
                get; 
            }

            List<IPlayerbaseslotItemNodeVO> Playerbaseslots {
                get; 
            }

            List<IContextmenubuttonItemNodeVO> Contextmenubuttons {
                get; 
            }

            /// <summary>
            /// Context definition states are reached only through these definitions, because no
            /// top-level list of them exists here.
            /// </summary>
            List<IContextmenudefinitionItemNodeVO> Contextmenudefinitions {
                get; 
            }

            List<IQuestItemNodeVO> Quests {
                get; 
            }

            /// <summary>
            /// Prime days are nested inside their sets, so there is no separate Primedays list to
            /// search.
            /// </summary>
            List<IPrimedaysetItemNodeVO> Primedaysets {
                get; 
            }

            List<ILevelbracketItemNodeVO> Levelbrackets {
                get; 
            }

            List<IDefenseslotItemNodeVO> Defenseslots {
                get; 
            }

            List<IDefensemapItemNodeVO> Defensemaps {
                get; 
            }

            List<ITitleItemNodeVO> Titles {
                get; 
            }

            List<IEventItemNodeVO> Events {
                get; 
            }

            List<IPackageItemNodeVO> Packages {
                get; 
            }

            List<IPrimedayexchangerateItemNodeVO> Primedayexchangerates {
                get; 
            }

            List<IPvpretentionchestItemNodeVO> Pvpretentionchests {
                get; 
            }

            List<IPointeventconditionItemNodeVO> Pointeventconditions {
                get; 
            }

            /// <summary>
            /// Point event steps are reached through these brackets, since no top-level steps list
            /// exists.
            /// </summary>
            List<IPointeventbracketItemNodeVO> Pointeventbrackets {
                get; 
            }

            List<IAlliancerankItemNodeVO> Allianceranks {
                get; 
            }

            List<IAlliancerightItemNodeVO> Alliancerights {
                get; 
            }

            List<ILanguageItemNodeVO> Languages {
                get; 
            }
    }
}
