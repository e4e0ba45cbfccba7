/*
 * Holds one saga map level as Unity-serializable state: chapter and required-level ids, a type, a
 * unit restriction, a setting name, level and sub-level numbers, plus an owned list of difficulty
 * entries. The copy constructor builds an independent tree. Each difficulty is rebuilt through its
 * own copy constructor, which in turn rebuilds its rewards, so editing the copy's nested objects
 * leaves the source untouched. Readers reach the difficulties through Difficultys, which returns a
 * fresh interface-typed list on every call.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  [Serializable]
  public class SagamaplevelItemNodeVO : ItemNodeVO, ISagamaplevelItemNodeVO
  {

    /// <summary>
    /// Public, so Unity's serializer stores it without [SerializeField]. This is the backing store:
    /// adding or removing difficulties has to go through this field, because Difficultys returns a
    /// detached list.
    /// </summary>
    public List<SagamapleveldifficultyItemNodeVO> _difficultys = new List<SagamapleveldifficultyItemNodeVO>();

    [SerializeField]
    private int sagaMapChapterId;

    [SerializeField]
    private string type;

    [SerializeField]
    private int requiredSagaMapLevelId;

    [SerializeField]
    private string allowedUnitType;

    [SerializeField]
    private int allowedUnitAmount;

    [SerializeField]
    private string settingName;

    [SerializeField]
    private int levelNumber;

    [SerializeField]
    private int subLevelNumber;

    public SagamaplevelItemNodeVO()
    {
    }

    public SagamaplevelItemNodeVO(ISagamaplevelItemNodeVO original) : base(original)
    {
      // Copies element by element instead of sharing the source list. A source with two
      // difficulties gives the copy two new SagamapleveldifficultyItemNodeVO objects.
      for (int i = 0; i < original.Difficultys.Count; i++)
      {
        _difficultys.Add(new SagamapleveldifficultyItemNodeVO(original.Difficultys[i]));
      }

      SagaMapChapterId = original.SagaMapChapterId;
      Type = original.Type;
      RequiredSagaMapLevelId = original.RequiredSagaMapLevelId;
      AllowedUnitType = original.AllowedUnitType;
      AllowedUnitAmount = original.AllowedUnitAmount;
      SettingName = original.SettingName;
      LevelNumber = original.LevelNumber;
      SubLevelNumber = original.SubLevelNumber;
    }
    #region Base SagamaplevelItemNodeVO
    public List<ISagamapleveldifficultyItemNodeVO> Difficultys
    {
      get
      {
        // Cast keeps the same element objects, while ToList builds a new list on each call.
        // Removing from the returned list leaves _difficultys unchanged, but changing a difficulty
        // through it changes the stored one.
        return _difficultys.Cast<ISagamapleveldifficultyItemNodeVO>().ToList();
      }
    }
    public int SagaMapChapterId
    {
      get
      {
        return sagaMapChapterId;
      }
      set
      {
        sagaMapChapterId = value;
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
    public int RequiredSagaMapLevelId
    {
      get
      {
        return requiredSagaMapLevelId;
      }
      set
      {
        requiredSagaMapLevelId = value;
      }
    }
    public string AllowedUnitType
    {
      get
      {
        return allowedUnitType;
      }
      set
      {
        allowedUnitType = value;
      }
    }
    public int AllowedUnitAmount
    {
      get
      {
        return allowedUnitAmount;
      }
      set
      {
        allowedUnitAmount = value;
      }
    }
    public string SettingName
    {
      get
      {
        return settingName;
      }
      set
      {
        settingName = value;
      }
    }
    public int LevelNumber
    {
      get
      {
        return levelNumber;
      }
      set
      {
        levelNumber = value;
      }
    }
    public int SubLevelNumber
    {
      get
      {
        return subLevelNumber;
      }
      set
      {
        subLevelNumber = value;
      }
    }

    #endregion

  }

}
