/*
 * Initializes the SQLite utilities and then opens their connection, in that order, synchronously.
 */
using com.elroria.actionRTS.sqlite;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class SQLiteInitCommand : Command
	{
		public override void Execute()
		{
			SQLiteUtils.Init();
			SQLiteUtils.OpenConnection();
		}
	}
}
