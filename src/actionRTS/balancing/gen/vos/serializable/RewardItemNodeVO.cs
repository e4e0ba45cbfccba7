/*
 * Holds one reward entry for Unity serialization: an id, a type string, a long amount, an
 * inventory-limit string, a random weight and a special flag. The reward lists in the
 * saga-map-difficulty and unit-level classes hold these objects and copy each one through the copy
 * constructor here.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using UnityEngine;

  [Serializable]
  public class RewardItemNodeVO : ItemNodeVO, IRewardItemNodeVO
  {

    [SerializeField]
    private int xmlId;

    [SerializeField]
    private string type;

    [SerializeField]
    private long value;

    [SerializeField]
    private string inventoryLimit;

    [SerializeField]
    private int randomWeight;

    [SerializeField]
    private bool special;

    /// <summary>
    /// New rewards start as type "default" with a "soft" inventory limit and Special false. XmlId,
    /// Value and RandomWeight stay at 0.
    /// </summary>
    public RewardItemNodeVO()
    {
      Type = "default";
      InventoryLimit = "soft";
      Special = false;
    }

    public RewardItemNodeVO(IRewardItemNodeVO original) : base(original)
    {
      XmlId = original.XmlId;
      Type = original.Type;
      Value = original.Value;
      InventoryLimit = original.InventoryLimit;
      RandomWeight = original.RandomWeight;
      Special = original.Special;
    }

    #region Base RewardItemNodeVO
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
    public long Value
    {
      get
      {
        return value;
      }
      set
      {
        // The field has the same name as the setter's implicit value parameter, so this. is
        // required. Without it the parameter would be assigned to itself and the field would never
        // change.
        this.value = value;
      }
    }
    public string InventoryLimit
    {
      get
      {
        return inventoryLimit;
      }
      set
      {
        inventoryLimit = value;
      }
    }
    public int RandomWeight
    {
      get
      {
        return randomWeight;
      }
      set
      {
        randomWeight = value;
      }
    }
    public bool Special
    {
      get
      {
        return special;
      }
      set
      {
        special = value;
      }
    }

    #endregion

  }

}
