using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.sqlite;
using com.elroria.gameEntity.model;
using Xunit;

namespace Game.Tests {
    [Collection("game")]
    public class StartupTests {
        private readonly GameFixture game;
        public StartupTests(GameFixture game) { this.game = game; }

        [Fact]
        public void FirstStartRegistersSyncsAndKeepsTheLoginOnTheDevice() {
            Assert.True(game.Started);
            Assert.Equal(1, game.PlayersAtStart);
            SQLiteUtils.CloseConnection();
            SQLiteUtils.OpenConnection();
            PlayerLocalData login = game.Get<IPlayerDAO>().GetPlayerLoginInfo();
            Assert.True(login.PlayerId > 0);
            Assert.False(string.IsNullOrEmpty(login.Password));
        }

        [Fact]
        public void ShippedItemsAreInTheBalancingModel() {
            Assert.True(game.Started);
            IBuildingItemNodeVO headquarter = game.Get<BalancingModel>().GetItemVO<IBuildingItemNodeVO>(104001001);
            Assert.Equal("headquarter", headquarter.Name);
        }
    }
}
