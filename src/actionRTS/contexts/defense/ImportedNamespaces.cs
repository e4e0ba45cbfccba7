// Declares namespaces that defense files import (using directives) but that hold no class any of
// them still needs; without a declaration those using directives would not compile.

namespace com.elroria.actionRTS.commons.enums { }
namespace com.elroria.actionRTS.contexts.basemanagement.model.configurations { }
namespace com.elroria.actionRTS.contexts.common.shared { }
namespace com.elroria.actionRTS.contexts.defense.controller.signals.tick { }
namespace com.elroria.actionRTS.contexts.defense.model.impl { }
namespace com.elroria.actionRTS.contexts.main.controller.commands.tick { }
namespace com.elroria.actionRTS.contexts.main.healthbars.mediators { }
namespace com.elroria.actionRTS.contexts.main.healthbars.view.signals.logic { }
namespace com.elroria.actionRTS.contexts.main.healthbars.view.signals.ui { }
namespace com.elroria.actionRTS.contexts.main.model.input { }
namespace com.elroria.actionRTS.contexts.main.model.useritem.vos { }
namespace com.elroria.actionRTS.contexts.main.shared.managers { }
namespace com.elroria.actionRTS.contexts.main.view.mediators { }
namespace com.elroria.actionRTS.localization.impl { }
namespace com.elroria.actionRTS.Scripts.view.mediators { }
namespace com.elroria.actionRTS.scripts.view.views { }
namespace com.elroria.actionRTS.ui.widget { }
