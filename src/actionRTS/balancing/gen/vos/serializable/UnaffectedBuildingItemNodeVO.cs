/*
 * Holds a single building reference by XmlId. Instances live in SupporttoolItemNodeVO's
 * unaffected-building list and are copied one at a time through the copy constructor here.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using UnityEngine;

  [Serializable]
  public class UnaffectedBuildingItemNodeVO : ItemNodeVO, IUnaffectedBuildingItemNodeVO
  {

    [SerializeField]
    private int xmlId;

    public UnaffectedBuildingItemNodeVO()
    {
    }

    public UnaffectedBuildingItemNodeVO(IUnaffectedBuildingItemNodeVO original) : base(original)
    {
      XmlId = original.XmlId;
    }

    #region Base UnaffectedBuildingItemNodeVO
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

    #endregion

  }

}
