/*
 * A startup command that opens the saga map's standing UI in a fixed order. It opens the HUD
 * panel, the resources panel, the main menu panel, two foreground panels for floating numbers and
 * popovers, and the event icon panel.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;

namespace com.elroria.actionRTS.contexts.sagamap.startup.commands
{
  public class InitSagaMapUICommand : Command
  {
    [Inject]
    public OpenPanelSignal OpenPanelSignal
    { 
      get;
      set;
    }
    [Inject]
    public OpenEventIconPanelSignal OpenEventIconPanelSignal
    {
      get;
      set;
    }
    [Inject]
    public OpenResourcesPanelSignal OpenResourcesPanelSignal
    { 
      get;
      set;
    }
    [Inject]
    public OpenMainMenuPanelSignal OpenMainMenuPanelSignal 
    { 
      get;
      set;
    }

    public InitSagaMapUICommand()
    {

    }

    public override void Execute()
    {
      // The HUD panel goes on the HUD layer, while the floating numbers and popover panels go on
      // the Foreground layer.
      OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("SagaMapHudPanel", "Default"), PanelLayerType.HUD, null));
      // The resources and event icon panels open through their own signals, each with a new value
      // object.
      OpenResourcesPanelSignal.Dispatch(new ResourcePanelVO());
      OpenMainMenuPanelSignal.Dispatch();
      OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("FloatingNumbersPanel", "Default"), PanelLayerType.Foreground, null));
      OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("PopoverPanel", "Default"), PanelLayerType.Foreground, null));
      OpenEventIconPanelSignal.Dispatch(new EventIconPanelVO());
    }
  }
}
