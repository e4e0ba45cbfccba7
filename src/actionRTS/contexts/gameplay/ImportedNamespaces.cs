// Declares gameplay namespaces that game files import (using directives) but that hold no class
// any of them still needs; without a declaration those using directives would not compile.

namespace com.elroria.actionRTS.contexts.gameplay.configurations.vos { }
namespace com.elroria.actionRTS.contexts.gameplay.controller.tick.signals { }
namespace com.elroria.actionRTS.contexts.gameplay.controller.vos { }
namespace com.elroria.actionRTS.contexts.gameplay.enums.weapons { }
namespace com.elroria.actionRTS.contexts.gameplay.events { }
namespace com.elroria.actionRTS.contexts.gameplay.model.common { }
namespace com.elroria.actionRTS.contexts.gameplay.model.impl { }
namespace com.elroria.actionRTS.contexts.gameplay.model.traits { }
namespace com.elroria.actionRTS.contexts.gameplay.model.vos { }
namespace com.elroria.actionRTS.contexts.gameplay.model.worldmap.impl { }
namespace com.elroria.actionRTS.contexts.gameplay.shared.managers { }
namespace com.elroria.actionRTS.contexts.gameplay.signals.vo { }
namespace com.elroria.actionRTS.contexts.gameplay.utils { }
namespace com.elroria.actionRTS.contexts.gameplay.view.database { }
namespace com.elroria.actionRTS.contexts.gameplay.view.events.vo.setup { }
namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.vos { }
namespace com.elroria.actionRTS.contexts.gameplay.view.settings { }
namespace com.elroria.actionRTS.contexts.gameplay.view.util.animation { }
namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.manager { }
