/*
 * A startup command that asks for the saga map data by dispatching GetSagaMapInfoSignal with no
 * arguments.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.view.signals;

namespace com.elroria.actionRTS.contexts.sagamap.startup.commands
{
  public class InitSagaMapModelCommand : Command
  {
    [Inject]
    public GetSagaMapInfoSignal GetSagaMapInfoSignal
    { 
      get;
      set;
    }

    public InitSagaMapModelCommand()
    {

    }

    public override void Execute()
    {
      GetSagaMapInfoSignal.Dispatch();
    }
  }
}
