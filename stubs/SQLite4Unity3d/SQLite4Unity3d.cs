// Stand-in for the SQLite4Unity3d plugin: its namespace names, handed on to the sqlite-net-pcl
// package (namespace SQLite), which does the actual work.
//
// sqlite-net matches [PrimaryKey], [AutoIncrement] and [Column] by exact attribute type, so
// subclasses of them are not seen. Those three names and [Indexed] are therefore global aliases of
// sqlite-net's own attributes (they resolve ahead of `using SQLite4Unity3d;`). [Table] and [Ignore]
// are looked up with inheritance and are subclasses below.
global using PrimaryKeyAttribute = SQLite.PrimaryKeyAttribute;
global using AutoIncrementAttribute = SQLite.AutoIncrementAttribute;
global using ColumnAttribute = SQLite.ColumnAttribute;
global using IndexedAttribute = SQLite.IndexedAttribute;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SQLite4Unity3d
{
    /// <summary>sqlite3_open_v2 flags (same numeric values as the C API and sqlite-net).</summary>
    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadOnly = 1,
        ReadWrite = 2,
        Create = 4,
        NoMutex = 0x8000,
        FullMutex = 0x10000,
        SharedCache = 0x20000,
        PrivateCache = 0x40000
    }

    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath, bool storeDateTimeAsTicks = false)
            : base(databasePath, storeDateTimeAsTicks)
        {
        }

        public SQLiteConnection(string databasePath, SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks = false)
            : base(databasePath, (SQLite.SQLiteOpenFlags)(int)openFlags, storeDateTimeAsTicks)
        {
        }
    }

    /// <summary>
    /// Holds a sqlite-net query under this namespace's name; sqlite-net's own queries convert to it
    /// implicitly, so `TableQuery&lt;T&gt; q = db.Table&lt;T&gt;().Where(...)` compiles. SQL is still built and
    /// run by sqlite-net.
    /// </summary>
    public class TableQuery<T> : IEnumerable<T>
    {
        public SQLite.TableQuery<T> Query { get; private set; }

        public TableQuery(SQLite.TableQuery<T> query)
        {
            Query = query;
        }

        public static implicit operator TableQuery<T>(SQLite.TableQuery<T> query)
        {
            return query == null ? null : new TableQuery<T>(query);
        }

        public int Count()
        {
            return Query.Count();
        }

        public T ElementAt(int index)
        {
            return Query.ElementAt(index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Query.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    // Attributes that sqlite-net looks up with inheritance.

    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : SQLite.TableAttribute
    {
        public TableAttribute(string name) : base(name)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : SQLite.IgnoreAttribute
    {
    }
}
