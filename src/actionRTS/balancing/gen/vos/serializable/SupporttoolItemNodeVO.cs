/*
 * Holds a support tool entry: a logic type string plus two owned lists, one of unaffected
 * buildings and one of tiles. The copy constructor copies both lists element by element before
 * copying the scalar. The Tiles and UnaffectedBuildings getters each return a new list over the
 * stored elements.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  [Serializable]
  public class SupporttoolItemNodeVO : ItemNodeVO, ISupporttoolItemNodeVO
  {

    public List<UnaffectedBuildingItemNodeVO> _unaffectedBuildings = new List<UnaffectedBuildingItemNodeVO>();

    public List<TileItemNodeVO> _tiles = new List<TileItemNodeVO>();

    [SerializeField]
    private string logicType;

    public SupporttoolItemNodeVO()
    {
    }

    public SupporttoolItemNodeVO(ISupporttoolItemNodeVO original) : base(original)
    {
      // Two independent loops turn each source element into a new object. A source with 3
      // buildings and 2 tiles yields 5 new nested objects.
      for (int i = 0; i < original.UnaffectedBuildings.Count; i++)
      {
        _unaffectedBuildings.Add(new UnaffectedBuildingItemNodeVO(original.UnaffectedBuildings[i]));
      }

      for (int i = 0; i < original.Tiles.Count; i++)
      {
        _tiles.Add(new TileItemNodeVO(original.Tiles[i]));
      }

      LogicType = original.LogicType;
    }
    #region Base SupporttoolItemNodeVO
    public List<IUnaffectedBuildingItemNodeVO> UnaffectedBuildings
    {
      get
      {
        return _unaffectedBuildings.Cast<IUnaffectedBuildingItemNodeVO>().ToList();
      }
    }
    public List<ITileItemNodeVO> Tiles
    {
      get
      {
        return _tiles.Cast<ITileItemNodeVO>().ToList();
      }
    }
    public string LogicType
    {
      get
      {
        return logicType;
      }
      set
      {
        logicType = value;
      }
    }

    #endregion

  }

}
