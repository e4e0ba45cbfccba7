// Declares namespaces that saga map files import (using directives) but that hold no class any of
// them still needs; without a declaration those using directives would not compile.

namespace com.elroria.actionRTS.additionalTraining.strategies { }
namespace com.elroria.actionRTS.common.rotationMgmt.service { }
namespace com.elroria.actionRTS.contexts.main.model.retentionchests { }
namespace com.elroria.actionRTS.contexts.main.retentionchests.view.vos { }
namespace com.elroria.actionRTS.gameplay.view.signals { }
namespace com.elroria.actionRTS.configuration { }
