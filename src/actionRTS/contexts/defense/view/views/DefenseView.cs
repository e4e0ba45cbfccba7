/*
 * Builds and maintains the defense map scene. GenerateMap first clears everything, then lays out
 * terrain geometry, spawn-zone tiles, slot markers and item views from an IMapModel. Slot and item
 * views come from object pools and are indexed by their ServerEntityKey, which later calls use to
 * highlight, refresh, look up or remove them. While an item view is registered, its
 * VisualObjectChanged is forwarded through this view's own event, and the subscription is removed
 * whenever the view goes back to its pool. A static Instance points to the most recently awakened
 * DefenseView.
 */
using System;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;
using com.elroria.actionRTS.localization;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.defense.impl;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.map.utils.helpers;
using System.Linq;
using com.elroria.actionRTS.commons.cameras;
using com.elroria.actionRTS.commons.map.view;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;


namespace com.elroria.actionRTS.contexts.defense.view.views
{
    public class DefenseView : View
    {
        public static DefenseView Instance
        {
            get;
            private set;
        }

        [SerializeField]
        protected StrategyCameraComponent StrategyCamera;
        [SerializeField]
        protected Transform GeometryContainer;
        [SerializeField]
        protected List<RockPieceConfig> RockPieces;
        [SerializeField]
        protected List<RockPieceConfig> WallPieces;
        [SerializeField]
        protected GameObject[] TreePrefabs;
        [SerializeField]
        protected GameObjectPool SpawnTilePool;
        [SerializeField]
        protected GameObjectPool SlotObjectPool;
        [SerializeField]
        protected GameObjectPool ItemObjectPool;
        [SerializeField]
        protected Color EnemyColorDefense = new Color(0, 0, 1.0f);
        [SerializeField]
        protected Color EnemyRangeColor = new Color(0, 0, 1.0f);
        [SerializeField]
        protected Color SpanwZoneColor = Color.red;
        [SerializeField]
        protected GameObject SpawnTilePrefab;

        public StrategyCameraComponent Camera
        {
            get { return StrategyCamera; }
        }

        private DefenseItemView gateItemView;
        /// <summary>
        /// Tinted copy of the spawn tile prefab's material, shared by every spawn tile; it stays
        /// null when the prefab or its MeshRenderer is missing.
        /// </summary>
        private Material _spawnTileMaterial;
        private readonly List<GameObject> spawnTiles = new List<GameObject>();
        /// <summary>
        /// Keyed by each tile's ModelUniqueId; only views stored here can be highlighted or
        /// returned to the pool by Clean.
        /// </summary>
        private readonly Dictionary<ServerEntityKey, DefenseSlotView> slots = new Dictionary<ServerEntityKey, DefenseSlotView>();
        private readonly Dictionary<ServerEntityKey, DefenseItemView> items = new Dictionary<ServerEntityKey, DefenseItemView>();

        public event Action<IVisualComponent, GameObject> VisualObjectChanged;

        /// <summary>
        /// Each DefenseView that wakes overwrites Instance, so when several exist the last one to
        /// wake wins.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Instance = this;
            CacheMaterials();
            SlotObjectPool.Template.SetActive(false);
            SpawnTilePool.Template.SetActive(false);
            ItemObjectPool.Template.SetActive(false);
        }

        private void CacheMaterials()
        {
            if (SpawnTilePrefab == null)
                return;

            var rd = SpawnTilePrefab.GetComponent<MeshRenderer>();
            if (rd == null)
                return;

            // Copying the shared material lets the color change apply only to spawn tiles, not to
            // every renderer that uses the prefab's material.
            _spawnTileMaterial = new Material(rd.sharedMaterial);
            _spawnTileMaterial.name += "(instance)";
            _spawnTileMaterial.color = SpanwZoneColor;
        }

        public void InitInput(IInputManager input, ActionSet actionSet)
        {
            StrategyCamera.InitTouchInput(input, actionSet);
        }

        public void GenerateMap(IMapModel mapModel)
        {
            // Clean runs before the null check, so passing null leaves an empty map.
            Clean();

            if (mapModel == null)
            {
                return;
            }

            // Camera scrolling is limited to the rectangle that covers the map size.
            Rect rect = MapHelper.GetRect(mapModel.Size);
            StrategyCamera.SetScrollRect(rect);

            MapHelper.PopulateMap(gameObject, mapModel, new MapViewConfig()
            {
                RockPieces = RockPieces,
                WallPieces = WallPieces,
                TerrainContainer = GeometryContainer
            });

            // Geometry comes first, then spawn tiles, slots and items, each placed by MapHelper
            // world positions.
            GenerateSpawnZones(mapModel.GetTilesOfSelectedSpawnZone());
            GenerateSlots(mapModel);
            GenerateItems(mapModel);
        }

        private void Clean()
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // the loop and the index visits every child.
            for (int i = 0; i < GeometryContainer.childCount; i++)
            {
                Destroy(GeometryContainer.GetChild(i).gameObject);
            }

            // Spawn tiles
            for (var i = 0; i < spawnTiles.Count; i++)
            {
                SpawnTilePool.Return(spawnTiles[i]);
            }
            spawnTiles.Clear();

            // Slots
            foreach (var slot in slots)
            {
                SlotObjectPool.Return(slot.Value.gameObject);
            }
            slots.Clear();

            // Items
            foreach (var item in items)
            {
                var itemView = item.Value;
                ItemObjectPool.Return(itemView.gameObject);
                // Unsubscribing keeps a pooled view that is reused elsewhere from still raising
                // this view's event.
                itemView.VisualObjectChanged -= OnVisualObjectChanged;
            }
            items.Clear();

            // Gate
            if (gateItemView != null)
            {
                ItemObjectPool.Return(gateItemView.gameObject);
                gateItemView.VisualObjectChanged -= OnVisualObjectChanged;
                gateItemView = null;
            }
        }

        private void GenerateSpawnZones(IList<GridIndex> tiles)
        {
            for (int i = 0; i < tiles.Count; i++)
            {
                var tile = tiles[i];
                var go = SpawnTilePool.Get();
                go.transform.position = MapHelper.GetWorldPosition(tile);
                var rd = go.GetComponent<MeshRenderer>();
                // A pooled object without a MeshRenderer keeps its position but is neither colored
                // nor added to spawnTiles.
                if (rd == null)
                    continue;
                rd.material = _spawnTileMaterial;
                spawnTiles.Add(go);
            }
        }

        private void GenerateSlots(IMapModel mapModel)
        {
            var slotTiles = mapModel.GetSlotTiles();
            for (int i = 0; i < slotTiles.Count; i++)
            {
                var slot = slotTiles[i];
                var slotView = SlotObjectPool.Get<DefenseSlotView>();
                slotView.SetProperties(slot);
                // A later tile with the same key replaces the earlier entry in the dictionary.
                slots[slotView.ModelUniqueId] = slotView;
            }
        }

        private void GenerateItems(IMapModel mapModel)
        {
            var defenseItems = GetMapItems(mapModel);
            foreach (var item in defenseItems)
            {
                var itemView = CreateDefenseItemView(item);
                // Items are keyed by the model's id, so a component repeated in the model gets a
                // second view that replaces the first in the dictionary.
                items[item.ModelUniqueId] = itemView;
            }
        }

        /// <summary>
        /// Yields towers, then rating objects, then the gate, skipping a null array or a null gate.
        /// Because it is an iterator, the model is queried again each time the result is
        /// enumerated.
        /// </summary>
        private IEnumerable<IVisualComponent> GetMapItems(IMapModel mapModel)
        {
            var towers = mapModel.GetVisualComponents(VisualComponentType.Tower);
            if (towers != null)
            {
                for (int i = 0; i < towers.Length; i++)
                {
                    var tower = towers[i];
                    yield return tower;
                }
            }

            var ratingObjects = mapModel.GetVisualComponents(VisualComponentType.RatingObject);
            if (ratingObjects != null)
            {
                for (int i = 0; i < ratingObjects.Length; i++)
                {
                    var ratingObject = ratingObjects[i];
                    yield return ratingObject;
                }
            }

            var gate = mapModel.GetDefenseGate();
            if (gate != null)
            {
                yield return gate;
            }
        }

        private DefenseItemView CreateDefenseItemView(IVisualComponent visualComponent)
        {
            var itemView = ItemObjectPool.Get<DefenseItemView>();
            // Subscribing before SetProperties means that a VisualObjectChanged raised while
            // SetProperties runs is already forwarded.
            itemView.VisualObjectChanged += OnVisualObjectChanged;
            itemView.SetProperties(visualComponent);
            // Resets the markers, which a pooled instance may still show from its previous use.
            itemView.Unhighlight();

            // Finds only components already under the item at this moment; a visual attached later
            // by the asset callback is not colored here.
            var colorizeMaterials = itemView.GetComponentInChildren<ColorizeMaterials>();
            if (colorizeMaterials != null)
            {
                colorizeMaterials.SetColor(EnemyColorDefense);
            }
            return itemView;
        }

        public void HighlightSlots(List<ServerEntityKey> availableTiles)
        {
            // All slots are cleared first, so the list replaces the previous highlight. Example:
            // with slots A and B and a list of A and X, only A is lit, B is turned off and X is
            // ignored.
            UnhighlightSlots();

            for (int i = 0; i < availableTiles.Count; i++)
            {
                var slotId = availableTiles[i];
                DefenseSlotView slotView;
                if (slots.TryGetValue(slotId, out slotView))
                {
                    slotView.Highlight();
                }
            }
        }

        public void UnhighlightSlots()
        {
            foreach (var slotView in slots)
            {
                slotView.Value.Unhighlight();
            }
        }

        public void UnhighlightSlot(ServerEntityKey slotId)
        {
            DefenseSlotView slotView;
            if (slots.TryGetValue(slotId, out slotView))
            {
                slotView.Unhighlight();
            }
        }

        /// <summary>
        /// An existing view is refreshed through SetProperties, which keeps its visual when the
        /// prefab name matches and reloads it otherwise.
        /// </summary>
        public void AddOrUpdateDefenseItem(IVisualComponent defenseItem)
        {
            DefenseItemView itemView;
            if (items.TryGetValue(defenseItem.ModelUniqueId, out itemView) == false)
            {
                itemView = CreateDefenseItemView(defenseItem);
                items[defenseItem.ModelUniqueId] = itemView;
            }
            else
            {
                itemView.SetProperties(defenseItem);
            }

        }

        public void UnhighlightItems()
        {
            foreach (var itemView in items)
            {
                itemView.Value.Unhighlight();
            }

            if (gateItemView != null)
            {
                gateItemView.Unhighlight();
            }
        }

        public void HighlightItem(ServerEntityKey defenseItemId)
        {
            // Clears every highlight first, so at most the matching item (and gate view) stays
            // highlighted.
            UnhighlightItems();
            DefenseItemView itemView;
            if (items.TryGetValue(defenseItemId, out itemView))
            {
                itemView.Highlight();
            }
            if (gateItemView != null && gateItemView.ModelUniqueId == defenseItemId)
            {
                gateItemView.Highlight();
            }
        }

        /// <summary>
        /// Ids that match no view are ignored.
        /// </summary>
        public void RemoveDefenseItem(ServerEntityKey removedItemId)
        {
            DefenseItemView itemView;
            if (items.TryGetValue(removedItemId, out itemView))
            {
                ItemObjectPool.Return(itemView.gameObject);
                itemView.VisualObjectChanged -= OnVisualObjectChanged;
                items.Remove(removedItemId);
            }

            if (gateItemView != null && gateItemView.ModelUniqueId == removedItemId)
            {
                ItemObjectPool.Return(gateItemView.gameObject);
                gateItemView.VisualObjectChanged -= OnVisualObjectChanged;
                gateItemView = null;
            }
        }

        /// <summary>
        /// Searches the items dictionary first, then the separate gate view, and returns null when
        /// neither matches.
        /// </summary>
        public DefenseItemView GetItemById(ServerEntityKey defenseItemId)
        {
            DefenseItemView view;
            if (items.TryGetValue(defenseItemId, out view))
            {
                return view;
            }
            if (gateItemView != null && gateItemView.ModelUniqueId == defenseItemId)
            {
                return gateItemView;
            }
            return null;
        }

        /// <summary>
        /// Brings the item views in line with the model by id. Example: views for A and B with a
        /// model holding B and C remove A and add C, while B's view is not refreshed, because
        /// AddOrUpdateDefenseItem is called only for new ids.
        /// </summary>
        public void UpdateItems(IMapModel mapModel)
        {
            // Materialized once, because the list is scanned for every existing item and indexed
            // below; without ToList each scan would query the model again.
            var mapItems = GetMapItems(mapModel).ToList();
            // Ids are collected first and removed afterwards, because changing the dictionary
            // while enumerating it throws.
            var itemsToRemove = new List<ServerEntityKey>();
            foreach (var item in items)
            {
                if (mapItems.Any(mapItem => mapItem.ModelUniqueId == item.Key) == false)
                {
                    itemsToRemove.Add(item.Key);
                }
            }

            var itemsToAdd = new List<IVisualComponent>();
            for (int i = 0; i < mapItems.Count; i++)
            {
                var mapItem = mapItems[i];
                if (items.ContainsKey(mapItem.ModelUniqueId) == false)
                {
                    itemsToAdd.Add(mapItem);
                }
            }

            for (int i = 0; i < itemsToRemove.Count; i++)
            {
                var itemId = itemsToRemove[i];
                RemoveDefenseItem(itemId);
            }

            for (int i = 0; i < itemsToAdd.Count; i++)
            {
                var itemToAdd = itemsToAdd[i];
                AddOrUpdateDefenseItem(itemToAdd);
            }
        }

        /// <summary>
        /// Relays an item view's event to this view's listeners, with the same delegate copy used
        /// by DefenseItemView.
        /// </summary>
        private void OnVisualObjectChanged(IVisualComponent item, GameObject visualObject)
        {
            var handler = VisualObjectChanged;
            if (handler != null)
            {
                handler(item, visualObject);
            }
        }
    }
}
