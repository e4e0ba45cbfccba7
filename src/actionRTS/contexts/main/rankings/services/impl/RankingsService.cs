/*
 * Holds the level brackets read from balancing data and answers bracket lookups by id or by player
 * level. Init must run before AvailableBrackets, GetBracket or GetBracketForLevel are used,
 * because the list is only created there. Each Init call replaces the whole list. The PvP decay is
 * read from a balancing property on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.rankings.vos;
using com.elroria.gameEntity.model;
using strange.framework.api;

namespace com.elroria.actionRTS.contexts.main.rankings.services.impl
{
    internal class RankingsService : IRankingsService
    {
        public IList<RankingBracketVO> AvailableBrackets => availableBrackets;

        private List<RankingBracketVO> availableBrackets;

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        public float PvpPointsDecay
        {
            get
            {
                // Reads a fixed balancing property's DefaultValue and casts it to float on each
                // get, with no caching.
                return (float)BalancingModel.GetPropertyItemVOById(101006012).DefaultValue;
            }
        }

        public RankingBracketVO GetBracket(int bracketId)
        {
            // Returns the first bracket with that id, or null when none matches.
            return AvailableBrackets.FirstOrDefault(bracket => bracket.Id == bracketId);
        }

        public RankingBracketVO GetBracketForLevel(int level)
        {
            // Only Step brackets count, with inclusive bounds. A Step bracket for levels 10 to 19
            // matches both 10 and 19. Brackets of other types never match, and the first match in
            // list order wins.
            return AvailableBrackets.FirstOrDefault(
                bracket => bracket.Type == RankingBracketVO.BracketType.Step && bracket.MinPlayerLevel <= level && level <= bracket.MaxPlayerLevel);
        }

        public void Init()
        {
            Init(BalancingModel);
        }

        public void Init(BalancingModel balancingModel)
        {
            availableBrackets = new List<RankingBracketVO>();

            // Each level bracket item under this id mask becomes a RankingBracketVO. Its min and
            // max level ids are resolved to player level items, and a missing item gives level 0.
            var brackets = balancingModel.GetItemsByIdMask<ILevelbracketItemNodeVO>(100000025);
            foreach (var bracket in brackets)
            {
                var minLevel = balancingModel.GetItemVO<IPlayerlevelItemNodeVO>(bracket.MinPlayerLevelId);
                var maxLevel = balancingModel.GetItemVO<IPlayerlevelItemNodeVO>(bracket.MaxPlayerLevelId);

                RankingBracketVO newBracket = new RankingBracketVO()
                {
                    Id = bracket.Id,
                    Type = GetBracketType(bracket.Type),
                    Name = bracket.Name,
                    MinPlayerLevel = minLevel != null ? minLevel.Level : 0,
                    MaxPlayerLevel = maxLevel != null ? maxLevel.Level : 0,
                    MaxHighscoreCount = bracket.VisibleInHighscore
                };

                availableBrackets.Add(newBracket);
            }
        }

        private RankingBracketVO.BracketType GetBracketType(string type)
        {
            // Only the exact lowercase strings "all" and "step" map to a type. Anything else,
            // including null, becomes Invalid.
            switch (type)
            {
                case "all":
                    return RankingBracketVO.BracketType.All;
                case "step":
                    return RankingBracketVO.BracketType.Step;
            }

            return RankingBracketVO.BracketType.Invalid;
        }
    }
}
