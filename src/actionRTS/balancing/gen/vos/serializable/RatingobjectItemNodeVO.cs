/*
 * Holds one rating-object balancing entry as Unity-serializable state: an asset name and a
 * columns/rows/height footprint, readable through IRatingobjectItemNodeVO and IAssetNameRefVO. An
 * instance comes from one of two constructors. The parameterless one starts the footprint at
 * 1×1×1. The copy constructor takes every value from an existing interface instance after the base
 * type has copied its own part.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using UnityEngine;

  [Serializable]
  public class RatingobjectItemNodeVO : ItemNodeVO, IRatingobjectItemNodeVO, com.elroria.actionRTS.entities.commons.vos.IAssetNameRefVO
  {

    [SerializeField]
    private string assetName;

    [SerializeField]
    private int columns;

    [SerializeField]
    private int rows;

    [SerializeField]
    private int height;

    public RatingobjectItemNodeVO()
    {
      Columns = 1;
      Rows = 1;
      Height = 1;
    }

    /// <summary>
    /// original must not be null. AssetName is copied as a string reference, which is harmless
    /// because strings are immutable.
    /// </summary>
    public RatingobjectItemNodeVO(IRatingobjectItemNodeVO original) : base(original)
    {
      AssetName = original.AssetName;
      Columns = original.Columns;
      Rows = original.Rows;
      Height = original.Height;
    }

    #region Base RatingobjectItemNodeVO
    public string AssetName
    {
      get
      {
        return assetName;
      }
      set
      {
        assetName = value;
      }
    }
    public int Columns
    {
      get
      {
        return columns;
      }
      set
      {
        columns = value;
      }
    }
    public int Rows
    {
      get
      {
        return rows;
      }
      set
      {
        rows = value;
      }
    }
    public int Height
    {
      get
      {
        return height;
      }
      set
      {
        height = value;
      }
    }

    #endregion

  }

}
