/*
 * Holds a saga map chapter entry whose only value of its own is an asset name, also exposed
 * through IAssetNameRefVO. The copy constructor takes that name from any ISagamapchapterItemNodeVO
 * after the base copy.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using UnityEngine;

  [Serializable]
  public class SagamapchapterItemNodeVO : ItemNodeVO, ISagamapchapterItemNodeVO, com.elroria.actionRTS.entities.commons.vos.IAssetNameRefVO
  {

    [SerializeField]
    private string assetName;

    public SagamapchapterItemNodeVO()
    {
    }

    public SagamapchapterItemNodeVO(ISagamapchapterItemNodeVO original) : base(original)
    {
      AssetName = original.AssetName;
    }

    #region Base SagamapchapterItemNodeVO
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
