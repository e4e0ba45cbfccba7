/*
 * Covers every rock tile of a map with rock prefabs picked from a list of piece shapes, placing
 * them one at a time. CreateRocksOnMap builds an integer grid that is one cell larger than the map
 * on each side. In it, -1 means nothing may go there, 0 means a rock tile still to cover, and a
 * positive value counts the pieces already covering that tile. It then keeps taking the first
 * uncovered tile in row-major order and tries each piece in four rotations through CheckPiece and
 * its four checks. On success it spawns the prefab and raises the counts with UpdateMatrix; a tile
 * that no piece fits is set back to -1 so the loop ends.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.ggLog;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
    /// <summary>
    /// Stateless; the grid is passed between the helpers by reference and is changed only by
    /// CreateRocksOnMap and UpdateMatrix.
    /// </summary>
    public static class RockViewBuilder
    {
        /// <summary>
        /// Outcome of CheckPiece for one piece at one anchor; when Fits is false every rotation
        /// failed and the other fields keep their defaults.
        /// </summary>
        private struct RockPieceAnalisysResult
        {
            public bool Fits;
            /// <summary>
            /// Degrees of the first rotation that passed, tried in order 0, 90, 180, 270; it
            /// reshapes the mask and also becomes the prefab's Y angle.
            /// </summary>
            public int Rotation;
            /// <summary>
            /// The anchor passed to CheckPiece, before OffsetForPosition is applied.
            /// </summary>
            public GridIndex Position;
        }

        public static void CreateRocksOnMap(GameObject mapGO, List<IBlockerModel> rocks, List<RockPieceConfig> pieces, IMapModel model)
        {
            // The extra row and column on every side put map tile (r, c) at (r + 1, c + 1), which
            // lets pieces hang past the map edge where rocks touch it. Every cell starts at -1, so
            // nothing may be placed there until a later step opens it.
            int[,] tiles = new int[model.Size.Rows + 2, model.Size.Columns + 2];
            for (int i = tiles.GetLength(0) - 1; i > -1; i--)
            {
                for (int j = tiles.GetLength(1) - 1; j > -1; j--)
                {
                    tiles[i, j] = -1;
                }
            }
            
            for (int i = rocks.Count - 1; i > -1; i--)
            {
                IBlockerModel rock = rocks[i];
                GridIndex[] rockGridIndex = rock.GetUsedTileIndexes().ToArray();
                
                for (int j = rockGridIndex.Length - 1; j > -1; j--)
                {
                    GridIndex index = rockGridIndex[j];
                    // Zero marks a rock tile that still needs a piece; a tile listed by more than
                    // one rock is simply set again.
                    tiles[index.Row + 1, index.Column + 1] = 0;
                }
            }
            
            // Opens the left and right border columns beside rock tiles on the outermost map
            // columns. When that rock tile is in the first or last map row, the corner cell opens
            // too, so edge rocks can be covered by pieces that extend off the map.
            for (int i = tiles.GetLength(0) - 1; i > -1; i--)
            {
                if (tiles[i, 1] == 0)
                {
                    tiles[i, 0] = 0;
                    if (i == 1)
                    {
                        tiles[0, 0] = 0;
                    }
                    if (i == tiles.GetLength(0) - 2)
                    {
                        tiles[tiles.GetLength(0) - 1, 0] = 0;
                    }
                }
                if (tiles[i, tiles.GetLength(1) - 2] == 0)
                {
                    tiles[i, tiles.GetLength(1) - 1] = 0;
                    if (i == 1)
                    {
                        tiles[0, tiles.GetLength(1) - 1] = 0;
                    }
                    if (i == tiles.GetLength(0) - 2)
                    {
                        tiles[tiles.GetLength(0) - 1, tiles.GetLength(1) - 1] = 0;
                    }
                }
            }
            
            int columns = tiles.GetLength(1);
            int rows = tiles.GetLength(0);

            // Same for the top and bottom border rows; because the side columns were opened first,
            // a border cell set there is copied out to the corner here as well.
            for (int i = columns - 1; i > -1; i--)
            {
                if (tiles[1, i] == 0)
                {
                    tiles[0, i] = 0;
                }
                if (tiles[rows - 2, i] == 0)
                {
                    tiles[rows - 1, i] = 0;
                }
            }
            
            // All spawned rocks are parented under this child object of the map.
            GameObject layer = new GameObject("Rocks");
            layer.transform.parent = mapGO.transform;
            
            // FindPlaceToFill scans row by row from (0, 0), so every cell before pos in that order
            // is either covered or -1.
            GridIndex pos = FindPlaceToFill(tiles);
            while(pos != new GridIndex(-1, -1))
            {
                bool piecePlacedForPos = false;
                
                // When the tile to the left or at row - 1 is already covered, the anchor moves
                // onto that covered tile so the new piece starts by overlapping it. The left
                // neighbour is tried first, and the row - 1 neighbour only if no piece fit there.
                if (HasLeftCoveredTile(pos, tiles) || HasBottomCoveredTile(pos, tiles))
                {
                    if (HasLeftCoveredTile(pos, tiles))
                    {
                        GridIndex leftCenteredPos = pos + new GridIndex(0, -1);

                        // Pieces are tried from the end of the list backwards and the first that
                        // fits wins; setting i to -1 ends the loop.
                        for (int i = pieces.Count - 1; i > -1; i--)
                        {
                            RockPieceConfig piece = pieces[i];
                            RockPieceAnalisysResult result = CheckPiece(piece, tiles, leftCenteredPos);

                            if (result.Fits)
                            {
                                InstantiateRock(pieces[i], leftCenteredPos, result, mapGO, model, layer);
                                UpdateMatrix(tiles, leftCenteredPos, pieces[i], result);

                                piecePlacedForPos = true;
                                i = -1;
                            }
                        }
                    }
                    if (!piecePlacedForPos && HasBottomCoveredTile(pos, tiles))
                    {
                        GridIndex bottomCenteredPos = pos + new GridIndex(-1, 0);

                        for (int i = pieces.Count - 1; i > -1; i--)
                        {
                            RockPieceConfig piece = pieces[i];
                            RockPieceAnalisysResult result = CheckPiece(piece, tiles, bottomCenteredPos);

                            if (result.Fits)
                            {
                                InstantiateRock(pieces[i], bottomCenteredPos, result, mapGO, model, layer);
                                UpdateMatrix(tiles, bottomCenteredPos, pieces[i], result);

                                piecePlacedForPos = true;
                                i = -1;
                            }
                        }
                    }
                }
                else
                {
                    // With no covered neighbour the piece is anchored on pos itself.
                    for (int i = pieces.Count - 1; i > -1; i--)
                    {
                        RockPieceConfig piece = pieces[i];
                        RockPieceAnalisysResult result = CheckPiece(piece, tiles, pos);

                        if (result.Fits)
                        {
                            InstantiateRock(pieces[i], pos, result, mapGO, model, layer);
                            UpdateMatrix(tiles, pos, pieces[i], result);

                            piecePlacedForPos = true;
                            i = -1;
                        }
                    }
                }
                
                // Setting the tile to -1 drops it from the search; without this FindPlaceToFill
                // would return the same pos forever.
                if (!piecePlacedForPos)
                {
                    GGLog.LogWarning($"Couldn't find proper rock piece for position {pos}", LogMessageType.Assets);
                    tiles[pos.Row, pos.Column] = -1;
                }
                
                pos = FindPlaceToFill(tiles);
            }
        }

        /// <summary>
        /// Looks at the cell at row - 1, which the scan has already passed; row 0 has no such cell,
        /// so it returns false.
        /// </summary>
        private static bool HasBottomCoveredTile(GridIndex pos, int[,] map)
        {
            if (pos.Row == 0)
            {
                return false;
            }
            return map[pos.Row - 1, pos.Column] > 0;
        }

        private static bool HasLeftCoveredTile(GridIndex pos, int[,] map)
        {
            if (pos.Column == 0)
            {
                return false;
            }
            return map[pos.Row, pos.Column - 1] > 0;
        }

        /// <summary>
        /// Returns the first 0 cell in row-major order, or (-1, -1) once no uncovered rock tile
        /// remains.
        /// </summary>
        private static GridIndex FindPlaceToFill(int[,] map)
        {
            for (int i = 0; i < map.GetLength(0); i++)
            {
                for (int j = 0; j < map.GetLength(1); j++)
                {
                    if (map[i, j] == 0)
                    {
                        return new GridIndex(i, j);
                    }
                }
            }
            return new GridIndex(-1, -1);
        }

        /// <summary>
        /// Tries rotations 0, 90, 180 and 270 in order and returns the first where all four checks
        /// pass; for example, a piece that fails at 0 and 90 but passes at 180 yields Rotation 180.
        /// The inside-map check runs first, so the later checks, which index the grid without
        /// bounds tests, never read outside it.
        /// </summary>
        private static RockPieceAnalisysResult CheckPiece(RockPieceConfig piece, int[,] map, GridIndex pos)
        {
            for (int i = 0; i < 360; i += 90)
            {
                // Rotated masks are shifted back from the anchor; for example, at 180 with Width 3
                // and Height 2 the mask's cell (0, 0) lands at pos + (-1, -2).
                GridIndex offsetedPos = pos + OffsetForPosition(piece, i);
                bool[,] useTilesForCurrentRotation = RotateUsedTiles(piece.UsedTiles, i);
                
                if (CheckPieceIsInsideMap(useTilesForCurrentRotation, offsetedPos, map) 
                    && CheckOverlapsOnInvalidPlaces(useTilesForCurrentRotation, offsetedPos, map) 
                    && CheckForObligatoryOverlaps(useTilesForCurrentRotation, offsetedPos, map) 
                    && CheckForUnecessaryOverlaps(useTilesForCurrentRotation, offsetedPos, map))
                {
                    return new RockPieceAnalisysResult
                    {
                        Fits = true,
                        Position = pos,
                        Rotation = i
                    };
                }
            }
            
            return new RockPieceAnalisysResult
            {
                Fits = false
            };
        }

        /// <summary>
        /// True when the mask's whole bounding box, used cells or not, lies within the grid.
        /// </summary>
        private static bool CheckPieceIsInsideMap(bool[,] usedTiles, GridIndex offsetPos, int[,] map)
        {
            bool columns = offsetPos.Column >= 0 && !(offsetPos.Column + usedTiles.GetLength(1) > map.GetLength(1));
            bool rows = offsetPos.Row >= 0 && !(offsetPos.Row + usedTiles.GetLength(0) > map.GetLength(0));
            bool inside = rows && columns;
            return inside;
        }

        /// <summary>
        /// A piece may land on an already covered tile only if that tile touches, inside the piece,
        /// a used cell that is still 0 on the grid. If any covered overlap lacks such a neighbour,
        /// the piece is rejected. A piece whose used cells are all already covered fails here.
        /// </summary>
        private static bool CheckForUnecessaryOverlaps(bool[,] usedTiles, GridIndex pos, int[,] map)
        {
            int width = usedTiles.GetLength(1);
            int height = usedTiles.GetLength(0);
            
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    if (!usedTiles[i, j])
                    {
                        continue;
                    }
                    
                    int mapTileCol = pos.Column + j;
                    int mapTileRow = pos.Row + i;
                    if (map[mapTileRow, mapTileCol] > 0)
                    {
                        // Neighbours come only from the piece's own used cells, so a 0 tile
                        // outside the piece does not count.
                        List<GridIndex> neighboorPos = FindNeighborsFromTileInsidePiece(new GridIndex(mapTileRow, mapTileCol), pos, usedTiles);
                        bool foundVoidNeighboor = false;
                        for (int k = 0; k < neighboorPos.Count && !foundVoidNeighboor; k++)
                        {
                            GridIndex nIndex = neighboorPos[k];
                            if (map[nIndex.Row, nIndex.Column] == 0)
                            {
                                foundVoidNeighboor = true;
                            }
                        }
                        if (!foundVoidNeighboor)
                        {
                            return false;
                        }
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Returns the four-way neighbours of tile that lie inside the piece box and are used by
        /// the mask, in order left, right, up, down. Only the bound on the side being moved toward
        /// is tested, because tile itself is inside the box.
        /// </summary>
        private static List<GridIndex> FindNeighborsFromTileInsidePiece(GridIndex tile, GridIndex piecePos, bool[,] usedTiles)
        {
            List<GridIndex> neighboors = new List<GridIndex>();
            GridIndex left = tile + new GridIndex(0, -1);
            if (left.Column >= piecePos.Column)
            {
                GridIndex relativePos = left - piecePos;
                if (usedTiles[relativePos.Row, relativePos.Column])
                {
                    neighboors.Add(left);
                }
            }
            GridIndex right = tile + new GridIndex(0, 1);
            if (right.Column < piecePos.Column + usedTiles.GetLength(1))
            {
                GridIndex relativePos = right - piecePos;
                if (usedTiles[relativePos.Row, relativePos.Column])
                {
                    neighboors.Add(right);
                }
            }
            GridIndex top = tile + new GridIndex(-1, 0);
            if (top.Row >= piecePos.Row)
            {
                GridIndex relativePos = top - piecePos;
                if (usedTiles[relativePos.Row, relativePos.Column])
                {
                    neighboors.Add(top);
                }
            }
            GridIndex down = tile + new GridIndex(1, 0);
            if (down.Row < piecePos.Row + usedTiles.GetLength(0))
            {
                GridIndex relativePos = down - piecePos;
                if (usedTiles[relativePos.Row, relativePos.Column])
                {
                    neighboors.Add(down);
                }
            }
            return neighboors;
        }

        /// <summary>
        /// For every grid 0 tile the piece would fill, each covered four-way neighbour must also be
        /// a used cell of the piece, so the new piece overlaps the pieces next to the tiles it
        /// fills. Example: if a filled tile has a covered tile to its left that is outside the
        /// mask's box or under an unused cell, the piece is rejected.
        /// </summary>
        private static bool CheckForObligatoryOverlaps(bool[,] usedTiles, GridIndex pos, int[,] map)
        {
            int height = usedTiles.GetLength(0);
            int width = usedTiles.GetLength(1);
            
            for (int i = height - 1; i > -1; i--)
            {
                for (int j = width - 1; j > -1; j--)
                {
                    // Skips cells that are already covered or -1, and cells the mask does not use.
                    if (map[pos.Row + i, pos.Column + j] != 0 || !usedTiles[i, j])
                    {
                        continue;
                    }

                    List<GridIndex> neighboorIndexes = FindUsedNeighborsForTile(new GridIndex(pos.Row + i, pos.Column + j), map);
                    
                    for (int k = 0; k < neighboorIndexes.Count; k++)
                    {
                        GridIndex neighboorIndex = neighboorIndexes[k];
                        if (neighboorIndex.Row < pos.Row || neighboorIndex.Row >= pos.Row + height 
                                                         || neighboorIndex.Column < pos.Column || neighboorIndex.Column >= pos.Column + width)
                        {
                            return false;
                        }
                        
                        if(!usedTiles[neighboorIndex.Row - pos.Row, neighboorIndex.Column - pos.Column])
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Collects in-bounds four-way neighbours with a count above 0, in order row - 1, column -
        /// 1, row + 1, column + 1.
        /// </summary>
        private static List<GridIndex> FindUsedNeighborsForTile(GridIndex gridIndex, int[,] map)
        {
            List<GridIndex> result = new List<GridIndex>();
            if (gridIndex.Row - 1 >= 0 && map[gridIndex.Row - 1, gridIndex.Column] > 0)
            {
                result.Add(new GridIndex(gridIndex.Row - 1, gridIndex.Column));
            }
            if (gridIndex.Column - 1 >= 0 && map[gridIndex.Row, gridIndex.Column - 1] > 0)
            {
                result.Add(new GridIndex(gridIndex.Row, gridIndex.Column - 1));
            }
            if (gridIndex.Row + 1 < map.GetLength(0) && map[gridIndex.Row + 1, gridIndex.Column] > 0)
            {
                result.Add(new GridIndex(gridIndex.Row + 1, gridIndex.Column));
            }
            if (gridIndex.Column + 1 < map.GetLength(1) && map[gridIndex.Row, gridIndex.Column + 1] > 0)
            {
                result.Add(new GridIndex(gridIndex.Row, gridIndex.Column + 1));
            }
            return result;
        }

        /// <summary>
        /// Rejects the piece if any used cell falls on -1: a non-rock tile, a border cell that was
        /// not opened, or a tile given up on.
        /// </summary>
        private static bool CheckOverlapsOnInvalidPlaces(bool[,] usedTiles, GridIndex pos, int[,] map)
        {
            for (int i = usedTiles.GetLength(0) - 1; i > -1; i--)
            {
                for (int j = usedTiles.GetLength(1) - 1; j > -1; j--)
                {
                    if (map[pos.Row + i, pos.Column + j] == -1 && usedTiles[i, j])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Converts the anchor to a world position and requests the prefab; parenting and rotation
        /// happen in the callback, and a null result leaves nothing behind.
        /// </summary>
        private static void InstantiateRock(RockPieceConfig rockPieceConfig, GridIndex pos, RockPieceAnalisysResult result, GameObject mapGO, IMapModel model, GameObject layer)
        {
            // Applies the same rotation offset as CheckPiece so the prefab matches the checked
            // cells.
            pos += OffsetForPosition(rockPieceConfig, result.Rotation);
            
            // Subtracting (1, 1) removes the border offset added to the grid before converting to
            // world space.
            Vector3 worldPos = MapHelper.GetWorldPosition(pos - new GridIndex(1, 1));
            
            // At 90 and 270 the width and height swap. Example: Width 3, Height 2 at rotation 0
            // gives halves 1.5 and 1, so the position moves by (1 * 25, 0, 0.5 * 25) = (25, 0,
            // 12.5); a 1 by 1 piece does not move.
            float rockWidth = result.Rotation == 0 || result.Rotation == 180 || result.Rotation == -180 ? rockPieceConfig.Width / 2f : rockPieceConfig.Height / 2f;
            float rockHeight = result.Rotation == 0 || result.Rotation == 180 || result.Rotation == -180 ? rockPieceConfig.Height / 2f : rockPieceConfig.Width / 2f;
            worldPos += new Vector3((rockWidth - 0.5f) * 25f, 0, (rockHeight - 0.5f) * 25f);
            
            string assetName =
                AssetSettingService.Instance.RemoveSettingFromAssetName(rockPieceConfig.gameObject.name);

            PrefabHelper.InstantiateForCurrentSetting(assetName, worldPos, (loadedAssetName, rock) =>
            {
                if (rock != null)
                {
                    // SetParent with true keeps the world position given at creation; the Y
                    // rotation is then set in the layer's local space.
                    rock.transform.SetParent(layer.transform, true);
                    rock.transform.localEulerAngles = new Vector3(0, result.Rotation, 0);                       
                }

            });
        }

        /// <summary>
        /// Adds one to every grid cell that the rotated, offset mask uses, turning 0 into 1 for
        /// newly covered tiles and raising the counts on overlaps. The warning test runs on every
        /// cell of the box, used or not, and fires once a cell exceeds 3.
        /// </summary>
        private static void UpdateMatrix(int[,] map, GridIndex pos, RockPieceConfig rockPieceConfig, RockPieceAnalisysResult result)
        {
            bool[,] piecesTile = RotateUsedTiles(rockPieceConfig.UsedTiles, result.Rotation);
            GridIndex offset = OffsetForPosition(rockPieceConfig, result.Rotation);
            pos = new GridIndex(pos.Row + offset.Row, pos.Column + offset.Column);
            
            for (int i = piecesTile.GetLength(0) - 1; i > -1; i--)
            {
                for (int j = piecesTile.GetLength(1) - 1; j > -1; j--)
                {
                    if (piecesTile[i, j])
                    {
                        map[pos.Row + i, pos.Column + j]++;
                    }
                    if (map[pos.Row + i, pos.Column + j] > 3)
                    {
                        GGLog.LogWarning($"Too many overlaps on tile ({pos.Row + i}, {pos.Column + j}). Overlaps: {map[pos.Row + i, pos.Column + j]}", LogMessageType.Assets);
                    }
                }
            }
        }

        /// <summary>
        /// Shifts the rotated mask's box relative to the anchor according to the rotation. Example:
        /// Width 3, Height 2 gives (0, -1) at 270, (-2, 0) at 90, (-1, -2) at 180, and (0, 0) at 0
        /// or any other value.
        /// </summary>
        private static GridIndex OffsetForPosition(RockPieceConfig rockPieceConfig, int rotation)
        {
            if (rotation == -90 || rotation == 270)
            {
                return new GridIndex(0, -(rockPieceConfig.Height - 1));
            }
            else if (rotation == 90)
            {
                return new GridIndex(-(rockPieceConfig.Width - 1), 0);
            }
            else if (rotation == 180 || rotation == -180)
            {
                return new GridIndex(-(rockPieceConfig.Height - 1), -(rockPieceConfig.Width - 1));
            }
            
            return new GridIndex(0, 0);
        }
        
        /// <summary>
        /// Gets 90 with one RotateMatrixClockwise call, 180 with two and 270 or -90 with three; any
        /// other value returns the same array, not a copy.
        /// </summary>
        private static bool[,] RotateUsedTiles(bool[,] usedTiles, int rotation)
        {
            if (rotation == 270 || rotation == -90)
            {
                bool[,] first = RotateMatrixClockwise(usedTiles);
                bool[,] second = RotateMatrixClockwise(first);
                bool[,] third = RotateMatrixClockwise(second);

                return third;
            }
            else if (rotation == 180 || rotation == -180)
            {
                bool[,] first = RotateMatrixClockwise(usedTiles);
                bool[,] second = RotateMatrixClockwise(first);
                
                return second;
            }
            else if (rotation == 90)
            {
                bool[,] first = RotateMatrixClockwise(usedTiles);
                return first;
            }
            
            return usedTiles;
        }

        /// <summary>
        /// Swaps the dimensions and fills new row k from old column (columns - 1 - k), read from
        /// old row 0 down. Example: old rows [a, b, c] and [d, e, f] become rows [c, f], [b, e],
        /// [a, d].
        /// </summary>
        private static bool[,] RotateMatrixClockwise(bool[,] oldMatrix)
        {
            bool[,] rotatedMatrix = new bool[oldMatrix.GetLength(1), oldMatrix.GetLength(0)];

            int newRow;
            int newColumn = 0;
            for (int oldColumn = oldMatrix.GetLength(1) - 1; oldColumn >= 0; oldColumn--)
            {
                newRow = 0;
                for (int oldRow = 0; oldRow < oldMatrix.GetLength(0); oldRow++)
                {
                    // newColumn indexes the new matrix's first dimension, so it acts as the row
                    // index.
                    rotatedMatrix[newColumn, newRow] = oldMatrix[oldRow, oldColumn];
                    newRow++;
                }
                newColumn++;
            }

            return rotatedMatrix;
        }
    }
}
