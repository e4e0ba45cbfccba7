/*
 * Holds one right entry for Unity serialization, pairing an id with an ApplicableBelowRank
 * threshold. The parameterless constructor leaves both at 0.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using UnityEngine;

  [Serializable]
  public class RightItemNodeVO : ItemNodeVO, IRightItemNodeVO
  {

    [SerializeField]
    private int xmlId;

    [SerializeField]
    private int applicableBelowRank;

    public RightItemNodeVO()
    {
    }

    /// <summary>
    /// Copies both integers from any IRightItemNodeVO after the base type copies its part. original
    /// must not be null.
    /// </summary>
    public RightItemNodeVO(IRightItemNodeVO original) : base(original)
    {
      XmlId = original.XmlId;
      ApplicableBelowRank = original.ApplicableBelowRank;
    }

    #region Base RightItemNodeVO
    public int XmlId
    {
      get
      {
        return xmlId;
      }
      set
      {
        xmlId = value;
      }
    }
    public int ApplicableBelowRank
    {
      get
      {
        return applicableBelowRank;
      }
      set
      {
        applicableBelowRank = value;
      }
    }

    #endregion

  }

}
