/*
 * Holds one unit's balancing data for Unity serialization: type and target type strings, a fixed
 * height level, a columns/rows/height footprint, a shadowing flag and an owned list of buffs. The
 * parameterless constructor supplies defaults for every scalar except Type. The copy constructor
 * skips those defaults and takes each value from the source, including the buff list, which it
 * rebuilds element by element.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  [Serializable]
  public class UnitItemNodeVO : ItemNodeVO, IUnitItemNodeVO
  {

    public List<BuffNodeVO> _buffs = new List<BuffNodeVO>();

    [SerializeField]
    private string type;

    [SerializeField]
    private string targetType;

    [SerializeField]
    private int fixedHeightLevel;

    [SerializeField]
    private int columns;

    [SerializeField]
    private int rows;

    [SerializeField]
    private int height;

    [SerializeField]
    private bool ignoresShadowing;

    /// <summary>
    /// New units get target type "both", fixed height level -1, a 1×1×1 footprint and
    /// IgnoresShadowing false, while Type stays null. The copy constructor chains only to the base,
    /// so these defaults never reach copies.
    /// </summary>
    public UnitItemNodeVO()
    {
      TargetType = "both";
      FixedHeightLevel = -1;
      Columns = 1;
      Rows = 1;
      Height = 1;
      IgnoresShadowing = false;
    }

    public UnitItemNodeVO(IUnitItemNodeVO original) : base(original)
    {
      // Each BuffNodeVO copy is a new object, so changing a buff on the copy leaves the source's
      // buff as it was.
      for (int i = 0; i < original.Buffs.Count; i++)
      {
        _buffs.Add(new BuffNodeVO(original.Buffs[i]));
      }

      Type = original.Type;
      TargetType = original.TargetType;
      FixedHeightLevel = original.FixedHeightLevel;
      Columns = original.Columns;
      Rows = original.Rows;
      Height = original.Height;
      IgnoresShadowing = original.IgnoresShadowing;
    }
    #region Base UnitItemNodeVO
    public List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs
    {
      get
      {
        return _buffs.Cast<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO>().ToList();
      }
    }
    public string Type
    {
      get
      {
        return type;
      }
      set
      {
        type = value;
      }
    }
    public string TargetType
    {
      get
      {
        return targetType;
      }
      set
      {
        targetType = value;
      }
    }
    public int FixedHeightLevel
    {
      get
      {
        return fixedHeightLevel;
      }
      set
      {
        fixedHeightLevel = value;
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
    public bool IgnoresShadowing
    {
      get
      {
        return ignoresShadowing;
      }
      set
      {
        ignoresShadowing = value;
      }
    }

    #endregion

  }

}
