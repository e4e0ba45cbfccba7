using System;
using System.IO;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.notifications.model.localData;
using com.elroria.ggLog;
using SQLite4Unity3d;
using UnityEngine;

namespace com.elroria.actionRTS.sqlite
{
    /// <summary>
    /// The player's local database (user.db in the persistent data folder) and its one shared
    /// connection. Statements commit on their own; Commit ends a transaction a caller began. Opening
    /// creates missing tables and columns, and the schema version is kept in PRAGMA user_version
    /// as major * 10000 + minor * 100 + revision.
    /// </summary>
    public static class SQLiteUtils
    {
        public const string DatabaseFileName = "user.db";

        /// <summary>
        /// The schema version this client writes (the last migration step is 1.4.1 to 1.4.2).
        /// </summary>
        public static readonly DatabaseVersion CurrentVersion = new DatabaseVersion { majorVersion = 1, minorVersion = 4, revNumber = 2 };

        private static SQLiteConnection connection;

        public static string DatabasePath { get; private set; }

        /// <summary>
        /// Chooses the database file; call before OpenConnection. A path may be given (tests,
        /// tools), else the persistent data folder is used.
        /// </summary>
        public static void Init(string databasePath = null)
        {
            CloseConnection();
            DatabasePath = databasePath ?? Path.Combine(Application.persistentDataPath, DatabaseFileName);
            string folder = Path.GetDirectoryName(DatabasePath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        /// <summary>
        /// Opens (or creates) the database and brings its tables up to the current version.
        /// </summary>
        public static void OpenConnection()
        {
            if (connection != null)
            {
                return;
            }
            if (DatabasePath == null)
            {
                Init();
            }
            connection = new SQLiteConnection(DatabasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
            Upgrade(connection);
        }

        /// <summary>
        /// The shared connection, opened on first use.
        /// </summary>
        public static SQLiteConnection Connection()
        {
            if (connection == null)
            {
                OpenConnection();
            }
            return connection;
        }

        /// <summary>
        /// Commits a transaction begun on the connection; without one every write is already
        /// stored.
        /// </summary>
        public static void Commit()
        {
            if (connection != null && connection.IsInTransaction)
            {
                connection.Commit();
            }
        }

        public static void CloseConnection()
        {
            if (connection == null)
            {
                return;
            }
            Commit();
            connection.Close();
            connection = null;
        }

        public static DatabaseVersion UserVersion()
        {
            return Decode(Connection().ExecuteScalar<int>("PRAGMA user_version"));
        }

        /// <summary>
        /// The database file's bytes for a cloud save; null when it cannot be read.
        /// </summary>
        public static byte[] GetUserDatabaseForSaving()
        {
            try
            {
                Commit();
                using (FileStream stream = new FileStream(DatabasePath ?? "", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (MemoryStream copy = new MemoryStream())
                {
                    stream.CopyTo(copy);
                    return copy.ToArray();
                }
            }
            catch (Exception e)
            {
                GGLog.LogError("Could not read the user database: " + e.Message, LogMessageType.Database);
                return null;
            }
        }

        /// <summary>
        /// Replaces the database with a cloud save and reopens it. Data that is not an SQLite
        /// database, or that cannot be opened, is refused and the old database kept.
        /// </summary>
        public static bool OverwriteUserDatabaseFromSave(byte[] data)
        {
            if (data == null || data.Length < 16 || System.Text.Encoding.ASCII.GetString(data, 0, 15) != "SQLite format 3")
            {
                GGLog.LogError("Saved data is not an SQLite database", LogMessageType.Database);
                return false;
            }
            if (DatabasePath == null)
            {
                Init();
            }
            string path = DatabasePath;
            string candidate = path + ".restore";
            try
            {
                File.WriteAllBytes(candidate, data);
                using (SQLiteConnection check = new SQLiteConnection(candidate))
                {
                    Upgrade(check);
                }
                CloseConnection();
                File.Copy(candidate, path, true);
                OpenConnection();
                return true;
            }
            catch (Exception e)
            {
                GGLog.LogError("Could not restore the user database: " + e.Message, LogMessageType.Database);
                if (connection == null)
                {
                    OpenConnection();
                }
                return false;
            }
            finally
            {
                if (File.Exists(candidate))
                {
                    File.Delete(candidate);
                }
            }
        }

        /// <summary>
        /// Creates every table, adding columns a table lacks, and stamps the current version. Older
        /// versions differ only by missing tables and columns, which this adds.
        /// </summary>
        private static void Upgrade(SQLiteConnection conn)
        {
            int stored = conn.ExecuteScalar<int>("PRAGMA user_version");
            int current = Encode(CurrentVersion);
            conn.CreateTable<PlayerLocalData>();
            conn.CreateTable<UnitLocalData>();
            conn.CreateTable<SagaMapLocalData>();
            conn.CreateTable<TutorialLocalData>();
            conn.CreateTable<TeachingLocalData>();
            conn.CreateTable<AchievementsLocalData>();
            conn.CreateTable<DefenseStorageItemLocalData>();
            conn.CreateTable<WorldAssignmentLocalData>();
            conn.CreateTable<BattleLogLocalData>();
            conn.CreateTable<BattleActionLogLocalData>();
            conn.CreateTable<BattleEntityLogLocalData>();
            conn.CreateTable<LocalNotificationLocalData>();
            if (stored != current)
            {
                if (stored > current)
                {
                    GGLog.LogWarning("User database " + Decode(stored) + " is newer than " + CurrentVersion, LogMessageType.Database);
                }
                // PRAGMA takes no bound parameters; the value is a number computed here.
                conn.Execute("PRAGMA user_version = " + Math.Max(stored, current));
            }
        }

        private static int Encode(DatabaseVersion v)
        {
            return v.majorVersion * 10000 + v.minorVersion * 100 + v.revNumber;
        }

        private static DatabaseVersion Decode(int value)
        {
            return new DatabaseVersion { majorVersion = value / 10000, minorVersion = value / 100 % 100, revNumber = value % 100 };
        }
    }
}
