/*
 * A signal carrying one StartBattleResult, dispatched by StartBattleCommand to report whether a
 * battle start succeeded or why it did not.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.sagamap.enums;

namespace com.elroria.actionRTS.contexts.sagamap.controller.signals
{
  public class StartBattleConfirmSignal : Signal<StartBattleResult>
  {
    
    public StartBattleConfirmSignal() 
    {
    
    }
    
  }
  
}
