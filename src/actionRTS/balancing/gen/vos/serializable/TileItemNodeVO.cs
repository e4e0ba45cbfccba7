/*
 * Holds a single grid position as row and column integers. Both start at 0 in the parameterless
 * constructor, and the copy constructor takes them from any ITileItemNodeVO. Support tools and
 * support tool levels keep lists of these.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using UnityEngine;

  [Serializable]
  public class TileItemNodeVO : ItemNodeVO, ITileItemNodeVO
  {

    [SerializeField]
    private int row;

    [SerializeField]
    private int col;

    public TileItemNodeVO()
    {
    }

    public TileItemNodeVO(ITileItemNodeVO original) : base(original)
    {
      Row = original.Row;
      Col = original.Col;
    }

    #region Base TileItemNodeVO
    public int Row
    {
      get
      {
        return row;
      }
      set
      {
        row = value;
      }
    }
    public int Col
    {
      get
      {
        return col;
      }
      set
      {
        col = value;
      }
    }

    #endregion

  }

}
