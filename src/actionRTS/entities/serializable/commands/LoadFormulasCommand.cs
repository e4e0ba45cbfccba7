using strange.extensions.command.impl;

namespace com.elroria.actionRTS.entities.serializable.commands
{
	/// <summary>
	/// Empty command, as long as there are no formulas in the game.
	/// </summary>
	public class LoadFormulasCommand: Command
	{
		/// <summary>
		/// Left empty so the command can still be bound.
		/// </summary>
		public override void Execute()
		{
		}
	}
}
