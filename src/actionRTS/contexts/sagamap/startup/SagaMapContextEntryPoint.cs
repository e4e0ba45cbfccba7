/*
 * A Unity component that creates the saga map context in Awake and starts it in Start, exposing
 * itself through the static Instance while it is alive. OnDestroy clears Instance after the base
 * cleanup.
 */
using strange.extensions.context.impl;

namespace com.elroria.actionRTS.contexts.sagamap.startup
{
  public class SagaMapContextEntryPoint : ContextView
  {
    
    private SagaMapContext sagaMapContext;
    


    public static SagaMapContextEntryPoint Instance { get; private set; }
    
    
    public SagaMapContextEntryPoint() 
    {
    
    }
    
    public void Awake()
    {
      Instance = this;
      // The inherited context field is set here so that Start can start it, since Unity runs Awake
      // before Start.
      sagaMapContext = new SagaMapContext(this, true);
      context = sagaMapContext;
    }
    
    public void Start()
    {
      context.Start();
    }
    
    protected override void OnDestroy()
    {
      base.OnDestroy();
      Instance = null;
    }
    
  }
}
