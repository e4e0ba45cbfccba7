/*
 * A parameterless signal type for the saga map context's init step, declaring nothing beyond
 * Signal.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.sagamap.startup.signals
{
  public class SagaMapContextInitSignal : Signal
  {
    
    public SagaMapContextInitSignal() 
    {
    
    }
    
  }
  
}
