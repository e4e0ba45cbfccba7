using System.IO;
using com.elroria.actionRTS.contexts.main.config;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.startup.commands;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.sqlite;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class LocalStorageTests {
        public class InitSignal : Signal { }

        [Fact]
        public void PlayerLoginInfoIsStoredInTheSQLiteFileAndReadAfterReopening() {
            Application.DataRoot = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
            TestContext context = new TestContext(c => {
                StrangeConfig.MapBindings<LocalDataConfig>(c);
                c.commandBinder.Bind<InitSignal>().To<SQLiteInitCommand>();
            });
            context.injectionBinder.GetInstance<InitSignal>().Dispatch();
            IPlayerDAO players = context.injectionBinder.GetInstance<IPlayerDAO>();
            players.SavePlayerLoginInfo(new PlayerLocalData { PlayerId = 42, Password = "secret" });
            players.SaveLastSeenLevelUp(3);

            SQLiteUtils.CloseConnection();
            Assert.True(File.Exists(SQLiteUtils.DatabasePath));
            context.injectionBinder.GetInstance<InitSignal>().Dispatch();
            PlayerLocalData read = players.GetPlayerLoginInfo();
            Assert.Equal(42, read.PlayerId);
            Assert.Equal("secret", read.Password);
            Assert.Equal(3, players.GetLastSeenLevelUp());
        }
    }
}
