/*
 * Keeps one collect bubble per resource-producing slot, keyed by slot id, under a content
 * transform. SetupResourceBubbles caches the VO and callback, and creates or reuses a bubble for
 * each slot. UpdateResourceBubble refreshes a known slot's bubble or creates one for a new
 * producer from those cached values, so it relies on SetupResourceBubbles having run.
 * UpdateStorageStatus pushes the fuel and steel full flags to each bubble by the resource it
 * tracks, and RemoveResourceBubble destroys one bubble.
 */
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using System.Collections.Generic;
using UnityEngine;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    /// <summary>
    /// Resource Collect Panel.
    /// Now contains the logic to display the collect resource bubbles
    /// </summary>
    public class CollectResourcePanelView : PanelScreenView
    {
        [SerializeField]
        protected RectTransform Content;

        [SerializeField]
        public CollectResourceBubbleView CollectBubbleTemplate;

        private CollectResourcePropertiesVO propertiesVoCache;
        private UnityEngine.Events.UnityAction<int> bubblePressedCallbackCache;

        /// <summary>
        /// Entries are added only by CreateAndSetupResourceBubble and removed only by
        /// RemoveResourceBubble.
        /// </summary>
        private Dictionary<int, CollectResourceBubbleView> resourceBubbleViews = new Dictionary<int, CollectResourceBubbleView>();

        protected override void Awake()
        {
            base.Awake();
            // The template stays inactive, and clones are activated as they are added.
            CollectBubbleTemplate.gameObject.SetActive(false);
        }

        public void SetupResourceBubbles(CollectResourcePropertiesVO propertiesVo, UnityEngine.Events.UnityAction<int> callback)
        {
            propertiesVoCache = propertiesVo;
            bubblePressedCallbackCache = callback;

            for(int i = 0; i < propertiesVo.ResourceSlots.Count; i++)
            {
                IPlayerBaseSlotModel slot = propertiesVo.ResourceSlots[i];
                CreateAndSetupResourceBubble(callback, slot, propertiesVo.IsSteelStorageFull, propertiesVo.IsFuelStorageFull, propertiesVo.ResourceThreshold);
            }
        }

        public void UpdateResourceBubble(bool isStorageFull, IPlayerBaseSlotModel slotModel)
        {
            // A known slot reuses its bubble and gets the isStorageFull flag passed in.
            if(slotModel != null && resourceBubbleViews.ContainsKey(slotModel.SlotID))
            {
                CollectResourceBubbleView collectBubble = resourceBubbleViews[slotModel.SlotID];

                if (collectBubble != null)
                    collectBubble.UpdateResourceBubble(isStorageFull, slotModel);
            }
            else if(slotModel != null &&  slotModel.Building != null && slotModel.Building.IsResourceProducer)
            {
                // A new producer slot takes its storage flags and threshold from the cached VO,
                // not from isStorageFull.
                CreateAndSetupResourceBubble(bubblePressedCallbackCache, slotModel, propertiesVoCache.IsSteelStorageFull, propertiesVoCache.IsFuelStorageFull, propertiesVoCache.ResourceThreshold);
            }
        }

        public void UpdateStorageStatus(bool isFuelStorageFull, bool isSteelStorageFull)
        {
            // The value collection's enumerator is a struct, so walking it directly allocates no
            // boxed enumerator. It is disposed after the loop.
            Dictionary<int, CollectResourceBubbleView>.ValueCollection.Enumerator tempCollectBubbleViews = resourceBubbleViews.Values.GetEnumerator();
            while (tempCollectBubbleViews.MoveNext())
            {
                if(tempCollectBubbleViews.Current != null)
                {
                    // Bubbles tracking the one resource id the code checks take the fuel flag, and
                    // all others take the steel flag.
                    bool isStorageFull = tempCollectBubbleViews.Current.GetTrackedResourceId() == 101000002 ? isFuelStorageFull : isSteelStorageFull;
                    tempCollectBubbleViews.Current.UpdateResourceStorageStatus(isStorageFull);
                }
            }
            tempCollectBubbleViews.Dispose();
        }

        private CollectResourceBubbleView AddCollectResourceBubble()
        {
            CollectResourceBubbleView collectBubble = Instantiate(CollectBubbleTemplate);
            if (collectBubble != null)
            {
                collectBubble.transform.SetParent(Content, false);
                collectBubble.gameObject.SetActive(true);
            }
            return collectBubble;
        }

        private void CreateAndSetupResourceBubble(UnityEngine.Events.UnityAction<int> callback, IPlayerBaseSlotModel slot, bool isSteelStorageFull, bool isFuelStorageFull, double resourceThreshold)
        {
            CollectResourceBubbleView collectBubble;
            // An existing bubble for the slot is set up again rather than cloned a second time.
            if (!resourceBubbleViews.TryGetValue(slot.SlotID, out collectBubble))
            {
                collectBubble = AddCollectResourceBubble();
            }

            if (collectBubble != null)
            {
                bool isStorageFull = isSteelStorageFull;
                if (slot.Building.ResourceId == 101000002)
                {
                    isStorageFull = isFuelStorageFull;
                }

                collectBubble.SetupCollectBubble(resourceThreshold, isStorageFull, slot, callback);
                // Writing by key either adds a new entry or overwrites the same bubble, so a slot
                // never holds two.
                resourceBubbleViews[slot.SlotID] = collectBubble;
            }
        }

        public void RemoveResourceBubble(int slotId)
        {
            CollectResourceBubbleView collectBubble;
            // Unknown slot ids are ignored.
            if (resourceBubbleViews.TryGetValue(slotId, out collectBubble))
            {
                resourceBubbleViews.Remove(slotId);

                Destroy(collectBubble.gameObject);
                collectBubble = null;
            }
        }

        public void UpdatePanel()
        {
        }
    }
}
