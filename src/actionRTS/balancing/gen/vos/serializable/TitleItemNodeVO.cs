/*
 * Holds a title entry with a type string and the PvP points it requires.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using UnityEngine;

  [Serializable]
  public class TitleItemNodeVO : ItemNodeVO, ITitleItemNodeVO
  {

    [SerializeField]
    private string type;

    [SerializeField]
    private int requiredPvpPoints;

    public TitleItemNodeVO()
    {
      // Sets the requirement to 0, which is also the int default, so a new title has no points
      // requirement. Type stays null until it is assigned.
      RequiredPvpPoints = 0;
    }

    /// <summary>
    /// Copies both values from any ITitleItemNodeVO. original must not be null.
    /// </summary>
    public TitleItemNodeVO(ITitleItemNodeVO original) : base(original)
    {
      Type = original.Type;
      RequiredPvpPoints = original.RequiredPvpPoints;
    }

    #region Base TitleItemNodeVO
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
    public int RequiredPvpPoints
    {
      get
      {
        return requiredPvpPoints;
      }
      set
      {
        requiredPvpPoints = value;
      }
    }

    #endregion

  }

}
