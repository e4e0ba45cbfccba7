/*
 * Builds a ring of rock wall prefabs one tile outside a rectangular map grid and puts corner
 * pieces where border runs meet. CreateWallsOnMap stores the map size, piece list and map object
 * in static fields that the nested helpers read. It then lays out four border sections, splits
 * them at gap tiles and greedily assigns pieces to each. It spawns those pieces under a new
 * "Walls" child of the map, then spawns a rotated corner piece at each tile where two section ends
 * meet.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.utils.helpers;
using UnityEngine;
using GridSize = com.elroria.actionRTS.contexts.gameplay.model.map.utils.GridSize;
using com.elroria.actionRTS.commons.map.utils.helpers;
using System.Linq;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
	public static class WallViewBuilder
	{
        #region Static Fields
        /// <summary>
        /// These static fields are the only link between CreateWallsOnMap and the nested helper
        /// classes; each call overwrites them.
        /// </summary>
        private static List<RockPieceConfig> pieces;
        /// <summary>
        /// Parent of every spawned rock. The spawn callbacks read it, so it has to exist before any
        /// section or corner is instantiated.
        /// </summary>
        private static GameObject layer;
        private static GridSize mapSize;
        private static GameObject mapGo;
        private static SectionInstantiator sectionInstantiator;
        private static SectionBuilder sectionBuilder;
        private static CornerInstantiator cornerInstantiator;
        /// <summary>
        /// Copied from mapSize by InitializeFields; the section builders read them to lay out the
        /// border tiles.
        /// </summary>
        private static int mapRows;
        private static int mapColumns;
        #endregion

        #region Other Public Methods
        /// <summary>
        /// gaps lists border tiles to leave open; a null or empty collection gives four unbroken
        /// sections.
        /// </summary>
        public static void CreateWallsOnMap(GridSize mapSize, List<RockPieceConfig> pieces, GameObject mapGo, IList<GridIndex> gaps)
        {
            WallViewBuilder.pieces = pieces;
            WallViewBuilder.mapSize = mapSize;
            WallViewBuilder.mapGo = mapGo;
            // Has to run before DiscoverSectionsInMap, because the section builders read mapRows
            // and mapColumns.
            InitializeFields();

            // Sorts the caller's list in place by RockPieceConfig's own ordering. BuildSection
            // walks the list from its end and uses its first entry for one-tile remainders, so
            // this order decides which pieces are chosen.
            pieces.Sort();

            List<Section> sections = SectionBuilder.DiscoverSectionsInMap(gaps);

            FillSectionWithPieces(sections);

            // Created after the pieces are chosen and before any spawn, because the spawn
            // callbacks parent rocks to it.
            InstantiateLayer();
            InstantiateSections(sections);

            IEnumerable<Corner> corners = FindCorners(sections);
            // ToList runs the lazy FindCorners iterator to the end before any corner is spawned.
            cornerInstantiator.InstantiateCorners(corners.ToList());
        }       
        #endregion

        #region Non-Public Methods
        /// <summary>
        /// Compares each pair of sections once, since j starts after i. When an end of one section
        /// equals an end of the other, the shared tile becomes a corner, typed from each section's
        /// tile next to it. One-tile sections are skipped because they have no such neighbour.
        /// Example with no gaps: bottom starts (-1,-1),(-1,0) and left starts (-1,-1),(0,-1), so a
        /// LowerLeft corner is yielded at (-1,-1).
        /// </summary>
        private static IEnumerable<Corner> FindCorners(IList<Section> sections) {
            for (var i = 0; i < sections.Count; ++i) {
                var section = sections[i];
                if (section.Tiles.Count <= 1) {
                    continue;
                }

                var startTile = section.Tiles[0];
                var endTile = section.Tiles[section.Tiles.Count - 1];

                for (var j = i + 1; j < sections.Count; ++j) {
                    var otherSection = sections[j];
                    if (otherSection.Tiles.Count <= 1) {
                        continue;
                    }

                    var otherStartTile = otherSection.Tiles[0];
                    var otherEndTile = otherSection.Tiles[otherSection.Tiles.Count - 1];

                    if (startTile == otherStartTile) {
                        yield return new Corner { Position = startTile, Type = GetCorner(section.Tiles[1], otherSection.Tiles[1]) };
                    }
                    else if (startTile == otherEndTile) {
                        yield return new Corner {
                            Position = startTile,
                            Type = GetCorner(section.Tiles[1], otherSection.Tiles[otherSection.Tiles.Count - 2])
                        };
                    }

                    if (endTile == otherStartTile) {
                        yield return new Corner {
                            Position = endTile,
                            Type = GetCorner(section.Tiles[section.Tiles.Count - 2], otherSection.Tiles[1])
                        };
                    }
                    else if (endTile == otherEndTile) {
                        yield return new Corner {
                            Position = endTile,
                            Type = GetCorner(section.Tiles[section.Tiles.Count - 2], otherSection.Tiles[otherSection.Tiles.Count - 2])
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Example: the top-right tile (R,C) is shared by top's neighbour (R,C-1) and right's
        /// neighbour (R-1,C). R is not below R-1, so the Upper branch applies, and C-1 &lt; C gives
        /// UpperRight. Equal rows also fall to the Upper branch.
        /// </summary>
        private static CornerType GetCorner(GridIndex fromTile, GridIndex toTile) {
            if (fromTile.Row < toTile.Row) {
                return fromTile.Column < toTile.Column ? CornerType.LowerRight : CornerType.LowerLeft;
            }

            return fromTile.Column < toTile.Column ? CornerType.UpperRight : CornerType.UpperLeft;
        }

        private static void InstantiateSections(IList<Section> sections)
        {
            for (int i = 0; i < sections.Count; ++i)
            {
                Section section = sections[i];
                sectionInstantiator.InstantiateSection(section);
            }
        }

        private static void FillSectionWithPieces(IList<Section> sections)
        {
            // The corner piece is kept out of the straight runs; only CornerInstantiator places
            // it.
            List<RockPieceConfig> pieceWithoutCorner = GetPiecesWithoutCorner();
            for (int i = 0; i < sections.Count; ++i)
            {
                Section section = sections[i];
                sectionBuilder.BuildSection(section, pieceWithoutCorner);
            }
        }

        /// <summary>
        /// Returns a new list in sorted order minus the piece GetCornerPiece picks, which is
        /// pieces[0] when no piece has a one-gap mask.
        /// </summary>
        private static List<RockPieceConfig> GetPiecesWithoutCorner()
        {
            RockPieceConfig cornerPiece = GetCornerPiece();

            List<RockPieceConfig> result = new List<RockPieceConfig>();
            for (int i = 0; i < pieces.Count; ++i)
            {
                RockPieceConfig piece = pieces[i];

                if (piece == cornerPiece)
                {
                    continue;
                }

                result.Add(piece);
            }
            return result;
        }

        /// <summary>
        /// Picks the first piece whose UsedTiles mask has exactly one false cell and falls back to
        /// pieces[0]; with an empty list that fallback index throws.
        /// </summary>
        public static RockPieceConfig GetCornerPiece()
        {
            for (int i = 0; i < pieces.Count; ++i)
            {
                RockPieceConfig piece = pieces[i];
                bool isExteriorCornetPiece = IsExteriorCorner(piece.UsedTiles);
                if (isExteriorCornetPiece)
                {
                    return piece;
                }
            }

            return pieces[0];
        }

        private static int GetTrueValuesNo(bool[,] array)
        {
            int result = 0;
            for (int i = 0; i < array.GetLength(0); ++i)
            {
                for (int j = 0; j < array.GetLength(1); ++j)
                {
                    if (array[i, j] == true)
                    {
                        result++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// True when exactly one cell is false, e.g. a 2x2 mask with three true cells (3 == 4 - 1).
        /// A 1x1 mask whose only cell is false also passes, since 0 == 1 - 1.
        /// </summary>
        private static bool IsExteriorCorner(bool[,] array)
        {
            int xMax = array.GetLength(1);
            int yMax = array.GetLength(0);
            int totalTiles = xMax * yMax;
            int trueValues = GetTrueValuesNo(array);
            if (trueValues == totalTiles - 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The helpers are created anew on every call.
        /// </summary>
        private static void InitializeFields()
        {
            sectionInstantiator = new SectionInstantiator();
            sectionBuilder = new SectionBuilder();
            cornerInstantiator = new CornerInstantiator();
            mapRows = mapSize.Rows;
            mapColumns = mapSize.Columns;
        }

        private static void InstantiateLayer()
        {
            layer = new GameObject("Walls");
            layer.transform.parent = mapGo.transform;
        }
        #endregion

        /// <summary>
        /// One straight run of border tiles, in increasing row or column order, plus the pieces
        /// BuildSection assigns to it in placement order. Direction is read only to tell horizontal
        /// runs from vertical ones and to tell which side of the map a run lies on.
        /// </summary>
        private class Section {
            public List<GridIndex> Tiles = new List<GridIndex>();
            public List<RockPieceConfig> Pieces = new List<RockPieceConfig>();

            public bool Horizontal {
                get {
                    return Direction == SectionDirection.East || Direction == SectionDirection.West;
                }
            }

            public SectionDirection Direction { get; set; }

            public enum SectionDirection {
                North,
                East,
                South,
                West
            }
        }

        private class SectionBuilder
        {
            /// <summary>
            /// Greedy fill in which neighbouring pieces share one tile, so a piece of width w uses
            /// up w - 1 tiles. Starting from the last piece, each width above one is repeated while
            /// the remainder exceeds it. An exact match ends the section, and a remainder of 1
            /// takes wallPieces[0]. Example: 10 tiles with widths [2, 3] give width 3 four times
            /// (10, 8, 6, 4, down to 2), then width 2 matches; they start at tiles 0, 2, 4, 6 and
            /// 8.
            /// </summary>
            public void BuildSection(Section section, List<RockPieceConfig> wallPieces)
            {
                int currentSectionSize = section.Tiles.Count;

                for (int i = wallPieces.Count - 1; i >= 0; --i)
                {
                    RockPieceConfig piece = wallPieces[i];
                    while (piece.Width > 1 && currentSectionSize > piece.Width)
                    {
                        currentSectionSize -= piece.Width;
                        currentSectionSize++;
                        section.Pieces.Add(piece);
                    }

                    if (currentSectionSize == piece.Width)
                    {
                        section.Pieces.Add(piece);
                        break;
                    }
                    else if (currentSectionSize == 1)
                    {
                        RockPieceConfig corner = wallPieces[0];
                        section.Pieces.Add(corner);
                        break;
                    }
                }
            }

            /// <summary>
            /// Each core section runs from -1 to Rows or Columns inclusive, one tile outside the
            /// map, so each map corner tile lies in two sections; FindCorners depends on this. With
            /// gaps, each run of non-gap tiles becomes its own section with the parent's Direction,
            /// gap tiles are dropped and empty runs are never added. Example: a gap at the bottom's
            /// third tile, (-1,1), leaves a two-tile section and the rest.
            /// </summary>
            public static List<Section> DiscoverSectionsInMap(ICollection<GridIndex> gaps) {
                var coreSections = new List<Section> { CreateBottomSection(), CreateTopSection(), CreateLeftSection(), CreateRightSection() };

                if (gaps == null || gaps.Count <= 0) {
                    return coreSections;
                }

                var result = new List<Section>();
                for (var i = 0; i < coreSections.Count; ++i) {
                    var coreSection = coreSections[i];

                    var curSection = new Section { Direction = coreSection.Direction };

                    for (var j = 0; j < coreSection.Tiles.Count; ++j) {
                        var curTile = coreSection.Tiles[j];
                        if (gaps.Contains(curTile)) {
                            if (curSection.Tiles.Count > 0) {
                                result.Add(curSection);
                                curSection = new Section { Direction = coreSection.Direction };
                            }

                            continue;
                        }

                        curSection.Tiles.Add(curTile);
                    }

                    if (curSection.Tiles.Count > 0) {
                        result.Add(curSection);
                    }
                }

                return result;
            }

            /// <summary>
            /// The four Create methods read the static mapRows and mapColumns; each returns Rows +
            /// 2 or Columns + 2 tiles.
            /// </summary>
            private static Section CreateRightSection()
            {
                Section currentSection = new Section { Direction = Section.SectionDirection.North };
                for (int i = -1; i <= mapRows; ++i)
                {
                    GridIndex tile = new GridIndex(i, mapColumns);
                    currentSection.Tiles.Add(tile);
                }
                return currentSection;
            }

            private static Section CreateLeftSection()
            {
                Section currentSection = new Section { Direction = Section.SectionDirection.South };
                for (int i = -1; i <= mapRows; ++i)
                {
                    GridIndex tile = new GridIndex(i, -1);
                    currentSection.Tiles.Add(tile);
                }
                return currentSection;
            }

            private static Section CreateTopSection()
            {
                Section currentSection = new Section { Direction = Section.SectionDirection.West };
                for (int i = -1; i <= mapColumns; ++i)
                {
                    GridIndex tile = new GridIndex(mapRows, i);
                    currentSection.Tiles.Add(tile);
                }
                return currentSection;
            }

            private static Section CreateBottomSection()
            {
                Section currentSection = new Section { Direction = Section.SectionDirection.East };
                for (int i = -1; i <= mapColumns; ++i)
                {
                    GridIndex tile = new GridIndex(-1, i);
                    currentSection.Tiles.Add(tile);
                }
                return currentSection;
            }
        }

        /// <summary>
        /// One instance serves every section: InstantiateSection rebinds section and wallPieces.
        /// targetTile carries over from each piece to the next within a section, so pieces are
        /// placed strictly in list order.
        /// </summary>
        private class SectionInstantiator
        {
            private Section section;
            private List<RockPieceConfig> wallPieces;

            private GridIndex targetTile;
            private int currentPieceIdx;

            public void InstantiateSection(Section sectionArg)
            {
                section = sectionArg;
                wallPieces = section.Pieces;
                
                InstantiatePieces();
            }

            private void InstantiatePieces()
            {
                for (int i = 0; i < wallPieces.Count; ++i)
                {
                    currentPieceIdx = i;
                    RockPieceConfig piece = wallPieces[i];

                    // Has to run before the position is computed, because it steps targetTile by
                    // the previous piece's width.
                    UpdateTargetTile();

                    Vector3 worldPosition = CalculatePrefabTargetWorldPosition(piece);
                    Quaternion targetRotation = GetTargetRotation();

                    // PrefabHelper loads the piece by the name AssetSettingService returns, not
                    // through the referenced prefab object.
                    string pieceAssetName = AssetSettingService.Instance.RemoveSettingFromAssetName(piece.gameObject.name);

                    PrefabHelper.InstantiateForCurrentSetting(pieceAssetName, worldPosition, targetRotation, (assetName, rock) => {
                        // Each spawned rock goes under the static Walls layer; a null result is
                        // skipped.
                        if (rock != null)
                        {
                            rock.transform.SetParent(layer.transform);
                        }
                    });
                }
            }

            private Vector3 CalculatePrefabTargetWorldPosition(RockPieceConfig piece)
            {
                Vector3 worldPosition = MapHelper.GetWorldPosition(targetTile);

                Vector3 offset = CalculateWorldPositionOffset(worldPosition, piece);
                Vector3 worldPosWithOffest = worldPosition + offset;
                return worldPosWithOffest;
            }

            private Quaternion GetTargetRotation()
            {
                Quaternion q;
                // Vertical runs are turned 90 degrees about Y; horizontal runs get a newly
                // constructed Quaternion.
                if (section.Horizontal)
                {
                    q = GetTargetRotation_HorizontalSection();
                }
                else
                {
                    q = GetTargetRotation_VerticalSection();
                }

                return q;
            }

            private  Quaternion GetTargetRotation_VerticalSection()
            {
                Quaternion q = Quaternion.Euler(0, 90, 0);
                return q;
            }

            private  Quaternion GetTargetRotation_HorizontalSection()
            {
                Quaternion q = new Quaternion();
                return q;
            }

            /// <summary>
            /// The first piece sits on the section's first tile, and each later one moves forward
            /// by the previous width minus one, so neighbours share their boundary tile. Example:
            /// after a width-3 piece at column 4 of a horizontal run, the next starts at column 6.
            /// </summary>
            private void UpdateTargetTile()
            {
                if (currentPieceIdx == 0)
                {
                    targetTile = section.Tiles[0];
                    return;
                }

                int lastPieceWidth = section.Pieces[currentPieceIdx - 1].Width;
                if (section.Horizontal)
                {
                    int newColumn = targetTile.Column + (lastPieceWidth - 1);
                    targetTile = new GridIndex(targetTile.Row, newColumn);
                }
                else if (!section.Horizontal)
                {
                    int newRow = targetTile.Row + (lastPieceWidth - 1);
                    targetTile = new GridIndex(newRow, targetTile.Column);
                }
            }

            /// <summary>
            /// The offset is a shift along the run (X for horizontal, Z for vertical) plus a shift
            /// across it that depends on the piece's Height.
            /// </summary>
            private Vector3 CalculateWorldPositionOffset(Vector3 targetTileWorldPosition, RockPieceConfig piece)
            {
                Vector3 offset = new Vector3();
                    
                if (section.Horizontal)
                {
                    offset = CalculateWorldPositionOffset_HorizontalSections(targetTileWorldPosition, piece);
                }
                else if (!section.Horizontal)
                {
                    offset = CalculateWorldPositionOffset_VerticalSections(targetTileWorldPosition, piece);
                }

                return offset;
            }

            private Vector3 CalculateWorldPositionOffset_VerticalSections(Vector3 targetTileWorldPosition, RockPieceConfig piece)
            {
                Vector3 posOffset = CalculateOffsetForPositionInSection_VerticalSections(piece);
                Vector3 thicknessOffset = CalculateOffsetForPieceThickness_VerticalSections(targetTileWorldPosition, piece);
                Vector3 offsetSum = posOffset + thicknessOffset;
                return offsetSum;
            }

            /// <summary>
            /// South runs, the left column at -1, move toward -X; all other vertical runs move
            /// toward +X by the same amount.
            /// </summary>
            private Vector3 CalculateOffsetForPieceThickness_VerticalSections(Vector3 targetTileWorldPosition, RockPieceConfig piece)
            {
                Vector3 offset;
                if (section.Direction == Section.SectionDirection.South)
                {
                    offset = CalculateOffsetForPieceThickness_LeftSection(piece);
                }
                else
                {
                    offset = CalculateOffsetForPieceThickness_RightSection(piece);
                }
                return offset;
            }

            /// <summary>
            /// Height - (Height * 0.5 + 0.5) equals (Height - 1) / 2, then times 25: 0 for Height
            /// 1, 25 for Height 3.
            /// </summary>
            private Vector3 CalculateOffsetForPieceThickness_RightSection(RockPieceConfig piece)
            {
                float centerVertex = piece.Height * 0.5f + 0.5f;
                float offset = piece.Height - centerVertex;
                offset *= 25;

                Vector3 vecOffset = new Vector3(offset, 0, 0);
                return vecOffset;
            }

            private Vector3 CalculateOffsetForPieceThickness_LeftSection(RockPieceConfig piece)
            {
                float centerVertex = piece.Height * 0.5f + 0.5f;
                float offset = piece.Height - centerVertex;
                offset *= 25;

                Vector3 vecOffset = new Vector3(-offset, 0, 0);
                return vecOffset;
            }

            private Vector3 CalculateWorldPositionOffset_HorizontalSections(Vector3 targetTileWorldPosition, RockPieceConfig piece)
            {
                Vector3 posOffset = CalculateOffsetForPositionInSection_HorizontalSections(piece);
                Vector3 thicknessOffset = CalculateOffsetForPieceThickness_HorizontalSections(targetTileWorldPosition, piece);
                Vector3 offsetSum = posOffset + thicknessOffset;
                return offsetSum;
            }

            /// <summary>
            /// width * 25 / 2 - 12.5 equals (Width - 1) * 12.5, applied along +X: 0 for width 1, 25
            /// for width 3.
            /// </summary>
            private static Vector3 CalculateOffsetForPositionInSection_HorizontalSections(RockPieceConfig piece)
            {
                float pieceWidth = piece.Width * 25f / 2f;
                float centerVertex = 12.5f;
                float posOffset = pieceWidth - centerVertex;
                Vector3 vecOffset = new Vector3(posOffset, 0, 0);
                return vecOffset;
            }
            /// <summary>
            /// Same (Width - 1) * 12.5 shift as the horizontal case, applied along +Z.
            /// </summary>
            private static Vector3 CalculateOffsetForPositionInSection_VerticalSections(RockPieceConfig piece)
            {
                float pieceWidth = piece.Width * 25f / 2f;
                float centerVertex = 12.5f;
                float posOffset = pieceWidth - centerVertex;
                Vector3 vecOffset = new Vector3(0, 0, posOffset);
                return vecOffset;
            }

            private Vector3 CalculateOffsetForPieceThickness_HorizontalSections(Vector3 targetTileWorldPosition, RockPieceConfig piece)
            {
                Vector3 offset;
                // West runs, the top row at mapRows, move toward +Z; the others (the bottom row)
                // move toward -Z.
                if (section.Direction == Section.SectionDirection.West)
                {
                    offset = CalculateOffsetForPieceThickness_TopSection(piece);
                }
                else
                {
                    offset = CalculateOffsetForPieceThickness_BottomSection(piece);
                }
                return offset;
            }

            private Vector3 CalculateOffsetForPieceThickness_BottomSection(RockPieceConfig piece)
            {
                float centerVertex = piece.Height * 0.5f + 0.5f;
                float offset = piece.Height - centerVertex;
                offset *= 25;

                Vector3 vecOffset = new Vector3(0, 0, -offset);
                return vecOffset;
            }

            private Vector3 CalculateOffsetForPieceThickness_TopSection(RockPieceConfig piece)
            {
                float centerVertex = piece.Height * 0.5f + 0.5f;
                float offset = piece.Height - centerVertex;
                offset *= 25;

                Vector3 vecOffset = new Vector3(0, 0, offset);
                return vecOffset;
            }
        }

        /// <summary>
        /// Position is the border tile that two section ends share; Type is what GetCorner returns
        /// for it.
        /// </summary>
        private class Corner {
            public CornerType Type { get; set; }
            public GridIndex Position { get; set; }
        }

        /// <summary>
        /// Every corner uses the same piece from GetCornerPiece, which reads the static pieces
        /// list. It is placed at the corner tile plus a diagonal offset and turned in 90-degree
        /// steps.
        /// </summary>
        private class CornerInstantiator {
            public void InstantiateCorners(IList<Corner> corners) {
                var cornerPiece = GetCornerPiece();
                for (var i = 0; i < corners.Count; ++i) {
                    var corner = corners[i];
                    InstantiateCornerPiece(cornerPiece, corner); 
                }
            }

            //Calculate how many degrees to rotate corner by
            private int CalculateCornerRotation(RockPieceConfig cornerPiece, CornerType cornerType)
            {
                // Tries 0, 90, 180 and 270 degrees: each step compares the corner of the missing
                // cell with the wanted type, and on a miss turns the mask a quarter. If no step
                // matches, it returns 360, which Quaternion.Euler treats the same as 0.
                bool[,] usedTiles = cornerPiece.UsedTiles;
                for (int i = 0; i < 360; i += 90)
                {
                    CornerType currentCornerType = FindOutCornerThatThePieceFits(usedTiles);
                    if (currentCornerType == cornerType)
                    {
                        return i;
                    }
                    else
                    {
                        usedTiles = RotateMatrixClockwise(usedTiles);
                    }
                }
                return 360;
            }

            //Find out the exact corner in map where piece will fit feet
            //Or in other words how we want to place this piece in map regarding its rotations
            private CornerType FindOutCornerThatThePieceFits(bool[,] usedTiles)
            {
                GridIndex falsePosition = CalculateLocalFalsePosition(usedTiles);
                int row = falsePosition.Row;
                int column = falsePosition.Column;
                int columns = usedTiles.GetLength(1);
                int rows = usedTiles.GetLength(0);
                int maxColumn = columns - 1;
                int maxRow = rows - 1;
                // For a 2x2 mask: a false cell at (0,0) gives UpperRight, (0,1) UpperLeft, (1,0)
                // LowerRight and (1,1) LowerLeft. A false cell at none of these positions also
                // gives LowerLeft.
                if (row == 0 && column == 0)
                {
                    return CornerType.UpperRight;
                }

                if (row == 0 && column == maxRow)
                {
                    return CornerType.UpperLeft;
                }

                if (row == maxColumn && column == 0)
                {
                    return CornerType.LowerRight;
                }

                if (row == maxColumn && column == maxRow)
                {
                    return CornerType.LowerLeft;
                }

                return CornerType.LowerLeft;
            }

            //Position of that false element in the piece's tiles
            private GridIndex CalculateLocalFalsePosition(bool[,] array)
            {
                int columns = array.GetLength(1);
                int rows = array.GetLength(0);

                GridIndex result = new GridIndex();
                // When the mask has one false cell, that cell's indices are returned; if there are
                // several, the last one the scan reaches wins.
                for (int column = 0; column < columns; ++column)
                {
                    for (int row = 0; row < rows; ++row)
                    {
                        if (array[column, row] == false)
                        {
                            result = new GridIndex(column, row);
                        }
                    }
                }

                return result;
            }    

            //Instantiate corner piece
            private void InstantiateCornerPiece(RockPieceConfig cornerPiece, Corner corner)
            {
                GameObject prefab = cornerPiece.gameObject;
                Vector3 worldPosition = MapHelper.GetWorldPosition(corner.Position);

                Vector3 offset = CalculateCornerWorldPosOffset(cornerPiece, corner.Type);
                worldPosition += offset;

                int rotation = CalculateCornerRotation(cornerPiece, corner.Type);

                string pieceAssetName = AssetSettingService.Instance.RemoveSettingFromAssetName(prefab.gameObject.name);

                PrefabHelper.InstantiateForCurrentSetting(pieceAssetName, worldPosition, Quaternion.Euler(0, rotation, 0), (assetName, rock) => {
                    if (rock != null)
                    {
                        rock.transform.SetParent(layer.transform);
                    }
                });
            }

            //Rotate bool map
            private bool[,] RotateMatrixClockwise(bool[,] oldMatrix)
            {
                // The result has its dimensions swapped. Old columns are read from last to first
                // and each becomes a new row, so [[a, b], [c, d]] becomes [[b, d], [a, c]].
                bool[,] newMatrix = new bool[oldMatrix.GetLength(1), oldMatrix.GetLength(0)];
                int newRow, newColumn = 0;
                for (int oldColumn = oldMatrix.GetLength(1) - 1; oldColumn >= 0; oldColumn--)
                {
                    newRow = 0;
                    for (int oldRow = 0; oldRow < oldMatrix.GetLength(0); oldRow++)
                    {
                        newMatrix[newColumn, newRow] = oldMatrix[oldRow, oldColumn];
                        newRow++;
                    }
                    newColumn++;
                }
                return newMatrix;
            }

            //Corner position offset
            private Vector3 CalculateCornerWorldPosOffset(RockPieceConfig cornerPiece, CornerType cornerType)
            {
                // (Width - (Width * 0.5 + 1.5)) * 25 equals (Width - 3) * 12.5: -12.5 for width 2,
                // 0 for width 3, 25 for width 5. Left and Right set the X sign and Lower and Upper
                // the Z sign, so a width-2 LowerLeft piece moves by (12.5, 0, 12.5).
                int width = cornerPiece.Width;
                float pivot = width * 0.5f + 1.5f;
                float offset = width - pivot;
                offset *= 25;

                Vector3 worldPosOffset;
                switch (cornerType)
                {
                    case CornerType.LowerLeft:
                        worldPosOffset = new Vector3(-offset, 0, -offset);
                        break;
                    case CornerType.LowerRight:
                        worldPosOffset = new Vector3(offset, 0, -offset);
                        break;
                    case CornerType.UpperLeft:
                        worldPosOffset = new Vector3(-offset, 0, offset);
                        break;
                    case CornerType.UpperRight:
                        worldPosOffset = new Vector3(offset, 0, offset);
                        break;
                    default:
                        worldPosOffset = Vector3.zero;
                        break;
                }
                return worldPosOffset;
            }
        }

        private enum CornerType {
            LowerLeft,
            LowerRight,
            UpperLeft,
            UpperRight
        }
    }
}
