/*
 * Holds one level of a support tool: the tool id, a level number, an asset name, and owned lists
 * of buffs, costs and tiles. Buffs and costs are stored as BuffNodeVO and CostNodeVO but handed
 * out through interfaces from the gameEntity balancing namespaces. The copy constructor first
 * rebuilds all three lists through the element types' copy constructors, then copies the three
 * scalars, so a copied level shares no list with its source.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  [Serializable]
  public class SupporttoollevelItemNodeVO : ItemNodeVO, ISupporttoollevelItemNodeVO, com.elroria.actionRTS.entities.commons.vos.IAssetNameRefVO
  {

    /// <summary>
    /// The backing lists are public fields. Code that must change the stored buffs, costs or tiles
    /// has to use them, since the matching properties return new lists.
    /// </summary>
    public List<BuffNodeVO> _buffs = new List<BuffNodeVO>();

    public List<CostNodeVO> _costs = new List<CostNodeVO>();

    public List<TileItemNodeVO> _tiles = new List<TileItemNodeVO>();

    [SerializeField]
    private int supportToolId;

    [SerializeField]
    private int level;

    [SerializeField]
    private string assetName;

    public SupporttoollevelItemNodeVO()
    {
    }

    public SupporttoollevelItemNodeVO(ISupporttoollevelItemNodeVO original) : base(original)
    {
      for (int i = 0; i < original.Buffs.Count; i++)
      {
        _buffs.Add(new BuffNodeVO(original.Buffs[i]));
      }

      for (int i = 0; i < original.Costs.Count; i++)
      {
        _costs.Add(new CostNodeVO(original.Costs[i]));
      }

      for (int i = 0; i < original.Tiles.Count; i++)
      {
        _tiles.Add(new TileItemNodeVO(original.Tiles[i]));
      }

      SupportToolId = original.SupportToolId;
      Level = original.Level;
      AssetName = original.AssetName;
    }
    #region Base SupporttoollevelItemNodeVO
    /// <summary>
    /// Each call builds a new list holding the same BuffNodeVO objects, viewed as IBuffNodeVO.
    /// </summary>
    public List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs
    {
      get
      {
        return _buffs.Cast<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO>().ToList();
      }
    }
    public List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs
    {
      get
      {
        return _costs.Cast<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO>().ToList();
      }
    }
    public List<ITileItemNodeVO> Tiles
    {
      get
      {
        return _tiles.Cast<ITileItemNodeVO>().ToList();
      }
    }
    public int SupportToolId
    {
      get
      {
        return supportToolId;
      }
      set
      {
        supportToolId = value;
      }
    }
    public int Level
    {
      get
      {
        return level;
      }
      set
      {
        level = value;
      }
    }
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

    #endregion

  }

}
