// Declares namespaces that base management files import (using directives) but that hold no class
// any of them still needs; without a declaration those using directives would not compile.

namespace com.elroria.actionRTS.commons.utils { }
namespace com.elroria.actionRTS.contexts.basemanagement.view.controls.viewport { }
namespace com.elroria.actionRTS.contexts.common.controller.commands { }
namespace com.elroria.actionRTS.data.vos { }
namespace com.elroria.actionRTS.modules.map.view.views { }
namespace com.elroria.framework { }
