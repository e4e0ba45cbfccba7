/*
 * Callback for a connection attempt that receives the resulting DallaBexState.
 */
namespace com.elroria.dallaBex
{ 
    public delegate void ConnectDelegate(DallaBexState s);
}
