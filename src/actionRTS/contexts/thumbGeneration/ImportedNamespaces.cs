// Declares a namespace that a thumbnail generation file imports (using directive) but that holds
// no class it still needs; without a declaration that using directive would not compile.

namespace com.elroria.actionRTS.assetbundle.signals { }
