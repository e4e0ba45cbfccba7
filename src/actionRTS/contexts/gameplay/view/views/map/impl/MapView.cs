/*
 * Builds and drives the overlay layer of a grid battle map. Init sizes everything from the grid:
 * one hidden highlight tile per cell, the grid renderer, a pool of shoot markers and the enemy
 * color for the battle type. After that, callers switch overlays on and off: highlighted cells and
 * their outlines, spawn zone tiles, support tool tiles, the planned movement path with its shot
 * markers, and the selection, target, shooting line and tutorial markers. Cell (row, column)
 * covers world x from tileOffset.x + column*tileSize and z from tileOffset.z + row*tileSize. Init
 * relies on Awake having run, because the tiles it creates are parented to the containers that
 * Awake builds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.components.effect;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.extensions;
using UnityEngine;
using strange.extensions.mediation.impl;
using com.elroria.actionRTS.contexts.gameplay.view.views.tower.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class MapView : View, IMapView
    {
        /// <summary>
        /// World position of the grid's outer corner at row 0, column 0; every cell-to-world
        /// conversion and the ViewArea origin start from it.
        /// </summary>
        public UnityEngine.Vector3 tileOffset;
        public UnityEngine.Renderer gridRenderer;
        public UnityEngine.GameObject tilePrefab;
        public UnityEngine.GameObject SpawnTilePrefab;
        public UnityEngine.GameObject ShootMarkerPrefab;
        public MovementTargetMarkerView movementTargetMarker;
        public SplineTrailRenderer PathLineRenderer;
        public SplineTrailRenderer ShootingLineRenderer;

        public GameObject SelectionObject;
        public GameObject TargetObject;
        public GameObject ShootMarkersContainer;
        /// <summary>
        /// Reused shoot marker objects. Slot i serves the i-th entry of the shots list in ShowPath.
        /// </summary>
        private List<GameObject> ShootMarkersPool;
        /// <summary>
        /// How many leading pool slots may currently be visible, so the hide loops only touch
        /// those.
        /// </summary>
        private int ShootMarkersActivated;
        
        public SplineTrailRenderer PathLine
        {
            get
            {
                return PathLineRenderer;
            }
        }

        [SerializeField] 
        protected GameObject TileHighlighterBlue;

        [SerializeField] 
        protected GameObject TileHighlighterRed;

        [SerializeField]
        protected GameObjectPool SupportToolTilePool;

        [SerializeField]
        protected Color EnemyColorPvE = new Color(235f / 255f, 70f / 255f, 50f / 255f);

        [SerializeField]
        protected Color EnemyColorPvP = new Color(0.26f, 0.26f, 0.26f);

        [SerializeField]
        protected Color EnemyColorReplay = new Color(0.204f, 0.302f, 0.561f);

        public Color EnemyColorCode { get; private set; }

        /// <summary>
        /// Edge length of one cell in world units. With 25, a 10-column grid spans 250 units along
        /// x.
        /// </summary>
        private float tileSize = 25f;

        [SerializeField]
        protected Color SpawnAreaColor = new Color(0f, 0f, 1f);

        [SerializeField]
        protected Color SpawnAreaBorderColor = new Color(1f, 0f, 1f);

        /// <summary>
        /// Height added to tiles and outline lines so they sit just above the ground;
        /// LayerUnitMarkers lifts the path knots a little higher.
        /// </summary>
        public float LayerTowerRangesHeight = 0.1f;
        public float LayerUnitMarkers = 0.2f;
        /// <summary>
        /// Objects currently borrowed from SupportToolTilePool; UnhighlightSupportToolArea hands
        /// them all back.
        /// </summary>
        private readonly List<GameObject> SupportToolTiles = new List<GameObject>();
        
        private Transform tilesContainer;
        /// <summary>
        /// Indexed [row, column]. A cell stays null only if instantiating its tile failed, which is
        /// why readers check for null.
        /// </summary>
        private GameObject[,] tilesMatrix;
        /// <summary>
        /// Holds tile clones and outline objects. UnhighlightTiles destroys it as a whole and makes
        /// a fresh one.
        /// </summary>
        private Transform overlapTiles;

        public Vector3 TileOffset
        {
            get
            {
                return tileOffset;
            }
        }

        public float TileSize
        {
            get
            {
                return tileSize;
            }
        }

        public GridSize GridSize { get; private set; }

        /// <summary>
        /// The Rect's x and y hold world x and z, because the map lies in the XZ plane.
        /// </summary>
        public Rect ViewArea { get; private set; }

        public List<GameObject> SpawnTiles
        {
            get
            {
                return spawnTilesList;
            }
        }

        public Vector3 SpawnFocusPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Grows with every HighlightSpawnZoneTiles call and is never cleared here.
        /// </summary>
        private List<GameObject> spawnTilesList;
        private Material _spawnTileMaterial;
        public GameObject UnitSpawnEffectPrefab;

        public bool IsGridVisible
        {
            get
            {
                return gridRenderer.gameObject.activeSelf;
            }
        }
        
        /// <summary>
        /// Example: 8 rows, 10 columns and tileOffset (0,0,0) give ViewArea (0, 0, 250, 200), 80
        /// hidden tiles and 40 pooled shoot markers.
        /// </summary>
        public void Init(GridSize size, BattleType battleType)
        {
            this.GridSize = size;
            this.tilesMatrix = new GameObject[size.Rows, size.Columns];
            this.spawnTilesList = new List<GameObject>();
            // Width comes from columns and height from rows, because columns run along x and rows
            // along z.
            this.ViewArea = new Rect(this.tileOffset.x, this.tileOffset.z, this.GridSize.Columns * this.tileSize, this.GridSize.Rows * this.tileSize);
            this.GenerateTiles(this.GridSize.Rows, this.GridSize.Columns);
            this.SetupGridDrawer(this.GridSize.Rows, this.GridSize.Columns);
            this.GenerateShootMarkers(this.GridSize.Rows, this.GridSize.Columns);
            this.EnemyColorCode = this.GetEnemyColorCode(battleType);
        }

        public void ShowBlueTutorialMark(GridIndex tile)
        {
            var worldPosition = MapViewUtils.GetWorldPosition(this, tile);
            // Raised 2 units above the cell's world position so the marker floats over the tile.
            TileHighlighterBlue.transform.position = worldPosition + Vector3.up * 2;
            TileHighlighterBlue.SetActive(true);
        }

        public void ShowRedTutorialMark(GridIndex tile)
        {
            var worldPosition = MapViewUtils.GetWorldPosition(this, tile);
            TileHighlighterRed.transform.position = worldPosition + Vector3.up * 2;
            TileHighlighterRed.SetActive(true);
        }
        
        public void HideTutorialMarkers()
        {
            TileHighlighterBlue.SetActive(false);
            TileHighlighterRed.SetActive(false);
        }

        public void ShowGrid()
        {
            this.gridRenderer.gameObject.SetActive(true);
        }

        public void HideGrid()
        {
            this.gridRenderer.gameObject.SetActive(false);
        }

        public void ToggleGrid()
        {
            this.gridRenderer.gameObject.SetActive(!this.gridRenderer.gameObject.activeSelf);
        }

        /// <summary>
        /// No bounds check is made; an index outside the grid throws IndexOutOfRangeException.
        /// </summary>
        public UnityEngine.GameObject GetHighlightTile(com.elroria.actionRTS.contexts.gameplay.model.map.utils.GridIndex gridIndex)
        {
            return this.tilesMatrix[gridIndex.Row, gridIndex.Column];
        }
        
        /// <summary>
        /// A cell that is already active gets a clone under overlapTiles instead. Overlapping areas
        /// therefore stack visually, while tilesMatrix still holds one tile per cell.
        /// </summary>
        public void HighlightTiles(IEnumerable<GridIndex> tiles)
        {
            // The sequence is enumerated only once, up front.
            var tileIndices = tiles.ToArray();
            foreach (GridIndex index in tileIndices)
            {
                GameObject tile = this.tilesMatrix[index.Row, index.Column];
                if (tile == null) continue;

                if (tile.activeSelf == false)
                {
                    tile.SetActive(true);
                }
                else
                {
                    GameObject tileDuplicate = (GameObject)Instantiate(tile);
                    tileDuplicate.transform.parent = this.overlapTiles.transform;
                }
            }
        }

        /// <summary>
        /// Outlines the union of active tiles in tilesMatrix. Each edge is drawn only where the
        /// neighbour on that side is off the grid, null or inactive, so edges shared by two lit
        /// cells are skipped. For example, lit cells (0,0) and (0,1) give 6 lines: the outer 3
        /// edges of each cell. Clones under overlapTiles do not count.
        /// </summary>
        public void CreateContoursForHighlightedTiles()
        {
            // Parented to overlapTiles so the next UnhighlightTiles removes this outline along
            // with the clones.
            GameObject tileContourGameObject = new GameObject("Contour"){ transform = { parent = this.overlapTiles.transform } };
            GLMultilineRenderer glMultilineRenderer = tileContourGameObject.AddComponent<GLMultilineRenderer>();
            for (int row = 0; row < this.tilesMatrix.GetLength(0); row++)
            {
                for (int column = 0; column < this.tilesMatrix.GetLength(1); column++)
                {
                    // Get current tile, continue if it isn't highlighted.
                    var currentTile = this.tilesMatrix[row, column];
                    if (currentTile == null || !currentTile.activeSelf) continue;

                    // Is it possible to draw a line on the left border?
                    if (column != 0 && this.tilesMatrix[row, column - 1] != null && this.tilesMatrix[row, column - 1].activeSelf) { }
                    else
                    {
                        // The left edge lies at x = column*tileSize and runs from z = row*tileSize
                        // to (row+1)*tileSize.
                        var p1 = this.tileOffset + new Vector3(column * tileSize, this.LayerTowerRangesHeight, row * this.tileSize);
                        var p2 = this.tileOffset + new Vector3(column * this.tileSize, this.LayerTowerRangesHeight, (row + 1) * this.tileSize);

                        glMultilineRenderer.AddLine(p1, p2);
                    }

                    // Is it possible to draw a line on the right border?
                    if (column != this.tilesMatrix.GetLength(1) - 1 && this.tilesMatrix[row, column + 1] != null && this.tilesMatrix[row, column + 1].activeSelf) { }
                    else
                    {
                        var p1 = this.tileOffset + new Vector3((column + 1) * this.tileSize, this.LayerTowerRangesHeight, row * this.tileSize);
                        var p2 = this.tileOffset + new Vector3((column + 1) * this.tileSize, this.LayerTowerRangesHeight, (row + 1) * this.tileSize);

                        glMultilineRenderer.AddLine(p1, p2);
                    }

                    // Is it possible to draw a line on the top border?
                    if (row != this.tilesMatrix.GetLength(0) - 1 && this.tilesMatrix[row + 1, column] != null && this.tilesMatrix[row + 1, column].activeSelf) { }
                    else
                    {
                        var p1 = this.tileOffset + new Vector3(column * this.tileSize, this.LayerTowerRangesHeight, (row + 1) * this.tileSize);
                        var p2 = this.tileOffset + new Vector3((column + 1) * this.tileSize, this.LayerTowerRangesHeight, (row + 1) * this.tileSize);

                        glMultilineRenderer.AddLine(p1, p2);
                    }

                    // Is it possible to draw a line on the bottom border?
                    if (row != 0 && this.tilesMatrix[row - 1, column] != null && this.tilesMatrix[row - 1, column].activeSelf) { }
                    else
                    {
                        var p1 = this.tileOffset + new Vector3(column * this.tileSize, this.LayerTowerRangesHeight, row * this.tileSize);
                        var p2 = this.tileOffset + new Vector3((column + 1) * this.tileSize, this.LayerTowerRangesHeight, row * this.tileSize);

                        glMultilineRenderer.AddLine(p1, p2);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the outline of an index list rather than of the tilesMatrix state. For each cell
        /// it searches the list for its four neighbours, stopping early once all four are found.
        /// drawLine[0..3] are left, right, row+1 and row-1, and true means a neighbour exists
        /// there, so no line is drawn on that side.
        /// </summary>
        private void DrawBordersForArea(GridIndex[] tiles)
        {
            GameObject tileContourGameObject = new GameObject("SpawnContour");
            // Parented to tilesContainer rather than overlapTiles, so UnhighlightTiles leaves
            // spawn outlines in place.
            tileContourGameObject.transform.parent = tilesContainer;
            GLMultilineRenderer glMultilineRenderer = tileContourGameObject.AddComponent<GLMultilineRenderer>();
            glMultilineRenderer.lineColor = this.SpawnAreaBorderColor;

            for (int currentIndex = 0; currentIndex < tiles.Length; currentIndex++)
            {
                GridIndex currentTile = tiles[currentIndex];

                bool[] drawLine = new bool[4];
                for (int closeTileIndex = 0; closeTileIndex < tiles.Length && (!drawLine[0] || !drawLine[1] || !drawLine[2] || !drawLine[3]); closeTileIndex++)
                {
                    if (closeTileIndex == currentIndex) continue;

                    GridIndex closeTile = tiles[closeTileIndex];
                    if (currentTile.Row == closeTile.Row)
                    {
                        if (currentTile.Column - 1 == closeTile.Column)
                        {
                            drawLine[0] = true;
                        }
                        else if (currentTile.Column + 1 == closeTile.Column)
                        {
                            drawLine[1] = true;
                        }
                    }
                    else if (currentTile.Column == closeTile.Column)
                    {
                        if (currentTile.Row + 1 == closeTile.Row)
                        {
                            drawLine[2] = true;
                        }
                        else if (currentTile.Row - 1 == closeTile.Row)
                        {
                            drawLine[3] = true;
                        }
                    }
                }

                if (!drawLine[0])
                {
                    var p1 = this.tileOffset + new Vector3(currentTile.Column * this.tileSize, this.LayerTowerRangesHeight, (currentTile.Row * this.tileSize));
                    var p2 = this.tileOffset + new Vector3(currentTile.Column * this.tileSize, this.LayerTowerRangesHeight, (currentTile.Row * this.tileSize)) + new Vector3(0, 0, this.tileSize);

                    glMultilineRenderer.AddLine(p1, p2);
                }

                if (!drawLine[1])
                {
                    var p1 = this.tileOffset + new Vector3(currentTile.Column * this.tileSize, this.LayerTowerRangesHeight, (currentTile.Row * this.tileSize)) + new Vector3(tileSize, 0, 0);
                    var p2 = this.tileOffset + new Vector3(currentTile.Column * this.tileSize, this.LayerTowerRangesHeight, (currentTile.Row * this.tileSize)) + new Vector3(tileSize, 0, tileSize);

                    glMultilineRenderer.AddLine(p1, p2);
                }
                if (!drawLine[2])
                {
                    var p1 = this.tileOffset + new Vector3(currentTile.Column * this.tileSize, this.LayerTowerRangesHeight, (currentTile.Row * this.tileSize)) + new Vector3(0, 0, tileSize);
                    var p2 = this.tileOffset + new Vector3(currentTile.Column * this.tileSize, this.LayerTowerRangesHeight, (currentTile.Row * this.tileSize)) + new Vector3(tileSize, 0, tileSize);

                    glMultilineRenderer.AddLine(p1, p2);
                }
                if (!drawLine[3])
                {
                    var p1 = this.tileOffset + new Vector3(currentTile.Column * this.tileSize, this.LayerTowerRangesHeight, currentTile.Row * this.tileSize);
                    var p2 = this.tileOffset + new Vector3(currentTile.Column * this.tileSize, this.LayerTowerRangesHeight, (currentTile.Row * this.tileSize)) + new Vector3(tileSize, 0, 0);

                    glMultilineRenderer.AddLine(p1, p2);
                }
            }
        }

        /// <summary>
        /// Deactivates every matrix tile, then replaces the overlap container. Clones and highlight
        /// outlines go with it, while spawn tiles and spawn outlines under tilesContainer stay.
        /// </summary>
        public void UnhighlightTiles()
        {
            for (int row = 0; row < this.tilesMatrix.GetLength(0); row++)
            {
                for (int column = 0; column < this.tilesMatrix.GetLength(1); column++)
                {
                    if (this.tilesMatrix[row, column] != null)
                    {
                        this.tilesMatrix[row, column].SetActive(false);
                    }
                }
            }

            // Destroy takes effect at the end of the frame. The new container is assigned right
            // away, so later highlights in the same frame parent to the live one.
            if (this.overlapTiles.childCount > 0)
            {
                Destroy(this.overlapTiles.gameObject);
                this.overlapTiles = new GameObject("OverlapTiles").transform;
                this.overlapTiles.parent = this.tilesContainer.transform;
            }
        }

        /// <summary>
        /// Returns (-1, -1) when no move target is shown.
        /// </summary>
        public GridIndex GetCurrentMoveTargetPosition()
        {
            if (!movementTargetMarker.IsShown)
            {
                return new GridIndex(-1, -1);
            }

            return MapViewUtils.GetGridPosition(this, movementTargetMarker.gameObject.transform.position);
        }
        /// <summary>
        /// A path of fewer than 2 cells hides everything instead. Otherwise the cell path is
        /// converted to local points, smoothed with radius TileSize/2 and loaded as spline knots,
        /// and then the target marker and shot markers are placed.
        /// </summary>
        public void ShowPath(List<GridIndex> path, List<GridIndex> shots, bool hasEnemySelected)
        {
            if (path == null || path.Count <= 1)
            {
                HidePath();
                return;
            }
            PathLineRenderer.gameObject.SetActive(true);
            PathLineRenderer.Clear();
            PathLineRenderer.spline.Clear();


            List<Vector3> localCoordsPath = MapViewUtils.ConvertPathToLocalCoords(path, this);
            List<Vector3> smoothPath = AnimationUtils.SmoothPath(localCoordsPath, TileSize / 2f);


            float distance = 0f;
            Vector3 previousPoint = Vector3.zero;
            // The first and last smoothed points are each added once more as extra end knots,
            // without the LayerUnitMarkers lift.
            PathLineRenderer.spline.knots.Add(new Knot(smoothPath[0]));
            for (int i = 0; i < smoothPath.Count; i++)
            {
                Vector3 pathPoint = smoothPath[i];
                pathPoint.y += this.LayerUnitMarkers;
                PathLineRenderer.spline.knots.Add(new Knot(pathPoint));
                if (i > 0)
                {
                    distance += Vector3.Distance(previousPoint, pathPoint);
                }
                previousPoint = pathPoint;
            }
            PathLineRenderer.spline.knots.Add(new Knot(smoothPath[smoothPath.Count - 1]));
            PathLineRenderer.spline.Parametrize();

            // When an enemy is selected, the marker shows its simple form instead of the normal
            // one.
            movementTargetMarker.Show(!hasEnemySelected);
            movementTargetMarker.transform.position = smoothPath[smoothPath.Count - 1];

            // Markers from the previous call are hidden first. Each shot cell found on the path
            // uses pool slot i; the pool grows when it runs short. Shots not on the path leave
            // their slot hidden.
            for (int i = 0; i < ShootMarkersActivated; i++)
            {
                ShootMarkersPool[i].SetActive(false);
            }
            for (int i = 0; i < shots.Count; i++)
            {
                // The position in path is used to index localCoordsPath, so the two lists are
                // treated as parallel.
                int index = path.IndexOf(shots[i]);
                if (index >= 0)
                {
                    if (ShootMarkersPool.Count <= i)
                    {
                        CreateShootMarker();
                    }

                    var targetPosition = PathLineRenderer.spline.GetCloserPositionInsideCurve(localCoordsPath[index], 1f);
                    var go = ShootMarkersPool[i];
                    go.transform.position = targetPosition;
                    go.SetActive(true);
                }
            }
            // Records shots.Count, not the number actually shown, so the next hide pass covers
            // every slot this call could have used.
            ShootMarkersActivated = shots.Count;
        }

        /// <summary>
        /// Also runs from Awake before Init. The hide loop then does not touch the still-null pool,
        /// because ShootMarkersActivated defaults to 0.
        /// </summary>
        public void HidePath()
        {
            PathLineRenderer.gameObject.SetActive(false);
            PathLineRenderer.Clear();
            PathLineRenderer.spline.Clear();
            movementTargetMarker.Hide();
            for (int i = 0; i < ShootMarkersActivated; i++)
            {
                ShootMarkersPool[i].SetActive(false);
            }
        }

        /// <summary>
        /// Each endpoint is added twice, so the spline holds four knots built only from the two
        /// endpoints.
        /// </summary>
        public void ShowShootingLine(Vector3 from, Vector3 to)
        {
            ShootingLineRenderer.gameObject.SetActive(true);
            ShootingLineRenderer.Clear();
            ShootingLineRenderer.spline.Clear();

            // Vector3 is a struct, so these lifts change only the local copies, not the caller's
            // vectors.
            from.y += 0.1f;
            to.y += 0.1f;

            ShootingLineRenderer.spline.knots.Add(new Knot(from));
            ShootingLineRenderer.spline.knots.Add(new Knot(from));
            ShootingLineRenderer.spline.knots.Add(new Knot(to));
            ShootingLineRenderer.spline.knots.Add(new Knot(to));
            ShootingLineRenderer.spline.Parametrize();
        }

        public void HideShootingLine()
        {
            ShootingLineRenderer.gameObject.SetActive(false);
            ShootingLineRenderer.Clear();
            ShootingLineRenderer.spline.Clear();
        }

        public void HighlightUnit(IUnitView unit)
        {
            SelectionObject.SetActive(true);
            SelectionObject.transform.position = unit.Object.transform.position + Vector3.up * 0.1f;
        }

        public void UnhighlightUnit()
        {
            SelectionObject.SetActive(false);
        }

        public void HighlightTarget(IDestructibleView target)
        {
            TargetObject.SetActive(true);
            TargetObject.transform.position = target.Object.transform.position + Vector3.up * 2;
        }
        public void UnhighlightTarget()
        {
            TargetObject.SetActive(false);
        }

        /// <summary>
        /// Earlier tiles are always returned first, so passing null just clears the area.
        /// </summary>
        public void HighlightSupportToolArea(List<GridIndex> tiles)
        {
            this.UnhighlightSupportToolArea();

            if (tiles == null)
                return;

            for (int i = 0; i < tiles.Count; i++)
            {
                var tile = tiles[i];
                var obj = SupportToolTilePool.Get();
                obj.transform.position = MapViewUtils.GetWorldPosition(this, tile);
                // The tile is scaled to the cell size in x and y, with z flattened to 0.
                obj.transform.localScale = new Vector3(this.TileSize, this.TileSize, 0f);
                this.SupportToolTiles.Add(obj);
            }
        }

        public void UnhighlightSupportToolArea()
        {
            for (int i = 0; i < this.SupportToolTiles.Count; i++)
            {
                var obj = this.SupportToolTiles[i];
                this.SupportToolTilePool.Return(obj);
            }

            this.SupportToolTiles.Clear();
        }

        public void StopSpawnZoneAnimation()
        {
            // Expects a SpawnZonesAnimator on this same GameObject.
            this.gameObject.GetComponent<SpawnZonesAnimator>().StopAnimation();
        }

        /// <summary>
        /// Creates the HighlightedTiles and OverlapTiles containers, prepares the support pool (its
        /// parent active, its template inactive) and caches the spawn material. It then puts every
        /// overlay into its hidden state.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.tilesContainer = new GameObject("HighlightedTiles").transform;
            this.tilesContainer.parent = transform;
            this.overlapTiles = new GameObject("OverlapTiles").transform;
            this.overlapTiles.parent = this.tilesContainer.transform;
            SupportToolTilePool.Parent.gameObject.SetActive(true);
            SupportToolTilePool.Template.gameObject.SetActive(false);
            CacheMaterials();
            HideGrid();
            HidePath();
            UnhighlightUnit();
            UnhighlightTarget();
            HideTutorialMarkers();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ColorizeMaterials.ResetColors();
        }

        /// <summary>
        /// Makes one tinted copy of the spawn prefab's shared material. All spawn tiles share this
        /// single copy, which is why SpawnZonesAnimator can fade the whole zone through the first
        /// tile. If the prefab or its MeshRenderer is missing, the material is left unset.
        /// </summary>
        private void CacheMaterials()
        {
            if(this.SpawnTilePrefab == null)
                return;

            var meshRenderer = SpawnTilePrefab.GetComponent<MeshRenderer>();
            if(meshRenderer == null)
                return;

            _spawnTileMaterial = new Material(meshRenderer.sharedMaterial);
            _spawnTileMaterial.name += "(instance)";
            _spawnTileMaterial.color = SpawnAreaColor;
        }
        private void GenerateTiles(int rows, int columns)
        {

            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    GridIndex index = new GridIndex(row, column);
                    this.CreateTile(index);
                }
            }
        }

        private void GenerateShootMarkers(int rows, int columns)
        {
            this.ShootMarkersPool = new List<GameObject>();
            this.ShootMarkersActivated = 0;
            // Starts with half the cell count, using integer division: 7 rows by 5 columns gives
            // 17 markers.
            int numberOfTiles = (rows*columns)/2;
            for (int i = 0; i < numberOfTiles; i++)
            {
                CreateShootMarker();
            }
        }

        /// <summary>
        /// Does nothing if the cell already has a tile. The tile is centred in its cell: for cell
        /// (2,3) with tileSize 25 it sits at offset + (87.5, LayerTowerRangesHeight, 62.5).
        /// </summary>
        private void CreateTile(GridIndex gridIndex)
        {
            if (this.tilesMatrix[gridIndex.Row, gridIndex.Column] != null)
                return;

            var position = this.tileOffset + new Vector3(gridIndex.Column * this.tileSize, this.LayerTowerRangesHeight, gridIndex.Row * this.tileSize) + new Vector3(this.tileSize * 0.5f, 0, this.tileSize * 0.5f);
            var tile = Instantiate(this.tilePrefab, position, this.tilePrefab.transform.rotation) as GameObject;
            if (tile != null)
            {
                tile.transform.parent = this.tilesContainer;
                tile.SetActive(false);
                tile.transform.localScale = new Vector3(this.tileSize, this.tileSize, 1f);
                tile.name = string.Format("Tile[{0},{1}]", gridIndex.Row, gridIndex.Column);
                this.tilesMatrix[gridIndex.Row, gridIndex.Column] = tile;
            }
        }

        /// <summary>
        /// Centres the grid quad over the map, scales it to the map size and repeats the texture
        /// once per cell. For example, 10 columns give an x scale of 250 and a tiling of 10.
        /// </summary>
        private void SetupGridDrawer(int rows, int columns)
        {
            this.gridRenderer.transform.position = new Vector3(this.tileOffset.x + (columns * this.tileSize) * 0.5f, this.tileOffset.y, this.tileOffset.z + (rows * this.tileSize) * 0.5f);
            this.gridRenderer.transform.localScale = new Vector3(columns * this.tileSize, rows * this.tileSize, 1f);
            this.gridRenderer.material.SetTextureScale("_MainTex", new Vector2(columns, rows));
        }

        /// <summary>
        /// Instantiates fresh tiles on every call and appends them, even for indices already
        /// covered by an earlier call.
        /// </summary>
        private void SetupSpawnZoneTiles(List<GridIndex> spawnTileIndices)
        {
            if (spawnTileIndices != null)
            {
                Vector3 offsetFromOffest = this.tileOffset + new Vector3(this.tileSize * 0.5f, 0, this.tileSize * 0.5f);

                for (int i = 0; i < spawnTileIndices.Count; i++)
                {
                    GridIndex gridIndex = spawnTileIndices[i];
                    Vector3 position = offsetFromOffest + new Vector3(gridIndex.Column * this.tileSize, this.LayerTowerRangesHeight, gridIndex.Row * this.tileSize);
                    var tile = Instantiate(this.SpawnTilePrefab, position, this.SpawnTilePrefab.transform.rotation) as GameObject;
                    if (tile != null)
                    {
                        tile.SetActive(false);
                        tile.transform.parent = this.tilesContainer;
                        tile.transform.localScale = new Vector3(this.tileSize, this.tileSize, 1f);
                        tile.name = string.Format("SpawnTile[{0},{1}]", gridIndex.Row, gridIndex.Column);


                        var bc = tile.GetComponent<BoxCollider>();
                        // With the collider disabled, spawn tiles take no part in physics queries.
                        bc.enabled = false;

                        var meshRenderer = tile.GetComponent<MeshRenderer>();
                        if (meshRenderer != null)
                        {
                            // Every spawn tile gets the same cached material instance.
                            meshRenderer.sharedMaterial = _spawnTileMaterial;
                        }

                        this.spawnTilesList.Add(tile);
                    }
                }
            }
        }

        /// <summary>
        /// Any battle type other than Pvp and PvpReplay falls back to the PvE color.
        /// </summary>
        private Color GetEnemyColorCode(BattleType battleType)
        {
            switch (battleType)
            {
                case BattleType.Pvp:
                    return this.EnemyColorPvP;
                case BattleType.PvpReplay:
                    return this.EnemyColorReplay;
                default:
                    return this.EnemyColorPvE;
            }
        }

        /// <summary>
        /// Activates every spawn tile created so far, but draws borders only around this call's
        /// indices.
        /// </summary>
        public void HighlightSpawnZoneTiles(List<GridIndex> spawnTileIndices)
        {
            if (spawnTileIndices != null)
            {
                SetupSpawnZoneTiles(spawnTileIndices);

                if (this.spawnTilesList.Count > 0)
                {
                    for (int i = 0; i < this.spawnTilesList.Count; i++)
                    {
                        if (!this.spawnTilesList[i].activeSelf)
                        {
                            this.spawnTilesList[i].SetActive(true);
                        }
                    }

                    DrawBordersForArea(spawnTileIndices.ToArray());
                }
            }
        }

        /// <summary>
        /// Requires ShootMarkersPool, which only exists after Init has run GenerateShootMarkers.
        /// </summary>
        public void CreateShootMarker()
        {
            var tileDuplicate = (GameObject)Instantiate(ShootMarkerPrefab, Vector3.zero, ShootMarkerPrefab.transform.rotation);
            tileDuplicate.transform.parent = ShootMarkersContainer.transform;
            tileDuplicate.SetActive(false);
            ShootMarkersPool.Add(tileDuplicate);
        }
        /// <summary>
        /// The spawned effect is neither parented nor kept by this view.
        /// </summary>
        public void ShowUnitSpawnEffect(Vector3 position)
        {
            Instantiate(UnitSpawnEffectPrefab, position, Quaternion.identity);
        }
    }
}
