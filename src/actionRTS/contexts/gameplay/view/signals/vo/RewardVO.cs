/*
 * Serializable reward record; the sprites, nested Rewards and extra texts are NonSerialized, so
 * only amounts, id, reward type, category and consumable flag are serialized.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.localization.vos;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
	[Serializable]
	public class RewardVO
	{
		public double Amount;
		public double BonusAmount;
		public int RewardId;
		[NonSerialized]
		public List<RewardVO> Rewards;
		public RewardType RewardType;
		[NonSerialized]
		public Sprite UnitTypeSprite1;
		[NonSerialized]
		public Sprite UnitTypeSprite2;
		[NonSerialized]
		public Sprite LevelSprite;
		public PackageType ItemCategory;
		public bool IsConsumable;
		[NonSerialized]
		public Sprite ItemSprite;
		[NonSerialized]
		public IList<TextLocalizeVO> AdditionalTexts;

		public RewardVO()
		{
			Amount = 0;
			// RewardId starts at -1 rather than 0, while BonusAmount and ItemCategory keep their
			// defaults.
			RewardId = -1;
			// An empty list lets nested rewards be added without a null check.
			Rewards = new List<RewardVO>();
			RewardType = RewardType.Default;
			IsConsumable = false;
		}
	}
}
