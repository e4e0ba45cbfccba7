/*
 * Spawns floating number views from a hidden template inside the content object. Live instances
 * are grouped by the world position they point at, and each new number for the same position
 * receives the count of earlier ones as a stacking index. Awake must run first: it creates the
 * grouping dictionary, hides the template and builds a name-to-sprite lookup from the serialized
 * icon list, which GetResourceIcon reads by fixed sprite names. CleanupFloatingNumbers completes
 * the cycle by destroying instances that have deactivated themselves and dropping them from their
 * group.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.constants;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class FloatingNumbersPanelView : PanelScreenView
    {
        [SerializeField]
        public float FloatingNumberDisplayIntervalInSeconds = 0.1f;
        [SerializeField]
        protected List<Sprite> ResourceIcons = new List<Sprite>();
        [SerializeField]
        protected GameObject content;
        [SerializeField]
        protected GameObject FloatingNumberTemplate;
        /// <summary>
        /// Keyed by each sprite's asset name and filled once in Awake.
        /// </summary>
        private Dictionary<string, Sprite> resourceIconDictionary;

        /// <summary>
        /// Groups live instances by exact Vector3 target position, so two targets share a group
        /// only when all three components are equal. Cleanup empties the lists, but this class
        /// never removes a key.
        /// </summary>
        private Dictionary<Vector3, List<FloatingNumbersView>> visibleFloatingNumbersDict;

        protected override void Awake()
        {
            base.Awake();

            visibleFloatingNumbersDict = new Dictionary<Vector3, List<FloatingNumbersView>>();

            // disable template
            FloatingNumberTemplate.SetActive(false);
            // Must run before any ShowFloatingNumber call, since GetResourceIcon indexes this
            // lookup directly.
            InitResourceIconDictionary();
        }

        public void ShowFloatingNumber(FloatingNumberVO floatingNumber)
        {
            if (floatingNumber == null || FloatingNumberTemplate == null)
            {
                return;
            }

            // The group is created before the clone is made, so an empty list for this position
            // remains even if the later steps return early.
            if (visibleFloatingNumbersDict != null && !visibleFloatingNumbersDict.ContainsKey(floatingNumber.TargetPosition))
            {
                visibleFloatingNumbersDict.Add(floatingNumber.TargetPosition, new List<FloatingNumbersView>());
            }

            // Instantiate a new floating number
            GameObject floatingNumberGo = Instantiate(FloatingNumberTemplate);

            // Bail if instantiation somehow fails or the object does not have a properly setup view
            if (floatingNumberGo == null)
            {
                return;
            }

            FloatingNumbersView floatingNumberView = floatingNumberGo.GetComponent<FloatingNumbersView>();
            if (floatingNumberView == null)
            {
                return;
            }

            // Parent the floating number to the panel and configure it
            floatingNumberGo.transform.SetParent(content.transform, false);

            // The number of instances already in this group becomes the stacking index. For
            // example, a third number at the same position gets 2, and Init raises it by two half
            // text heights, i.e. one full text height.
            var visibleFnForTarget = visibleFloatingNumbersDict[floatingNumber.TargetPosition];

            floatingNumberView.Init(floatingNumber, GetResourceIcon(floatingNumber.Icon), visibleFnForTarget.Count);

            // Prepare this instance for display and add it to the visible lists
            floatingNumberGo.SetActive(true);

            // Added only after Init, so the count passed above excludes this instance itself.
            visibleFloatingNumbersDict[floatingNumber.TargetPosition].Add(floatingNumberView);
        }

        /// <summary>
        /// Views deactivate themselves once their animator reaches the done state. This sweep
        /// destroys those views and removes them from their group, which lowers the stacking index
        /// for later numbers at that position.
        /// </summary>
        public void CleanupFloatingNumbers()
        {
            if (visibleFloatingNumbersDict != null)
            {
                var visibleFloatingNumbersKeys = new Vector3[visibleFloatingNumbersDict.Count];
                // Iterates a snapshot of the keys; the loop changes only list contents, never the
                // dictionary.
                visibleFloatingNumbersDict.Keys.CopyTo(visibleFloatingNumbersKeys, 0);

                for (int i = 0; i < visibleFloatingNumbersKeys.Length; i++)
                {
                    var visibleFloatingNumbers = visibleFloatingNumbersDict[visibleFloatingNumbersKeys[i]];

                    for (int j = 0; j < visibleFloatingNumbers.Count; j++)
                    {
                        FloatingNumbersView visibleFloatingNumber = visibleFloatingNumbers[j];

                        if (!visibleFloatingNumber.gameObject.activeInHierarchy)
                        {
                            // Decrementing j after RemoveAt keeps the index on the element that
                            // shifted into this slot, so no element is skipped.
                            visibleFloatingNumbers.RemoveAt(j);
                            j--;
                            Destroy(visibleFloatingNumber.gameObject);
                        }
                    }
                }
            }
        }

        private void InitResourceIconDictionary()
        {
            resourceIconDictionary = new Dictionary<string, Sprite>();
            for (int i = 0; i < ResourceIcons.Count; i++)
            {
                // Sprite names must be unique, because Dictionary.Add throws on a duplicate key.
                resourceIconDictionary.Add(ResourceIcons[i].name, ResourceIcons[i]);
            }
        }

        /// <summary>
        /// Maps the icon enum to a fixed sprite name; the indexer throws KeyNotFoundException if
        /// the serialized list lacks that name. None and any unlisted value return null, which
        /// makes FloatingNumbersView hide its icon.
        /// </summary>
        private Sprite GetResourceIcon(FloatingNumberIcon icon)
        {
            Sprite iconSprite = null;
            switch (icon)
            {
                case FloatingNumberIcon.Fuel:
                    iconSprite = resourceIconDictionary["icon_fuel"];
                    break;

                case FloatingNumberIcon.HardCurrency:
                    iconSprite = resourceIconDictionary["icon_hc"];
                    break;

                case FloatingNumberIcon.Steel:
                    iconSprite = resourceIconDictionary["icon_iron"];
                    break;

                case FloatingNumberIcon.Health:
                    iconSprite = resourceIconDictionary["icon_health"];
                    break;

                case FloatingNumberIcon.StarPvP:
                    iconSprite = resourceIconDictionary["icon_star_pvp"];
                    break;

                case FloatingNumberIcon.StarGold:
                    iconSprite = resourceIconDictionary["icon_star"];
                    break;

                case FloatingNumberIcon.StarSilver:
                    iconSprite = resourceIconDictionary["icon_star_1"];
                    break;

                case FloatingNumberIcon.SupportPoints:
                    iconSprite = resourceIconDictionary["icon_support_tool_points"];
                    break;

                case FloatingNumberIcon.UnitXp:
                    iconSprite = resourceIconDictionary["reward_icon_101003002"];
                    break;

                case FloatingNumberIcon.None:
                default:
                    break;
            }

            return iconSprite;
        }
    }
}
