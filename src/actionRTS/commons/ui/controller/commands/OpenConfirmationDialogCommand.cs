/*
 * Turns an injected confirmation request into a foreground confirmation dialog, passing its title,
 * descriptions and buttons through unchanged.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenConfirmationDialogCommand : Command
    {
        public OpenConfirmationDialogCommand() : base()
        { }

        [Inject]
        public OpenConfirmationDialogVO Params { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        public override void Execute()
        {
            // The request's UniqueId becomes the screen's instance id, so requests with different
            // ids open as separate screens.
            OpenDialogSignal.Dispatch(
                new OpenDialogVO(
                    new ScreenIdentifier(
                        "ConfirmationDialog",
                        Params.UniqueId
                    ),
                    new ConfirmationDialogPropertiesVO(Params.Title, Params.Descriptions, Params.Buttons)
                ),
                DialogPriority.ForceForeground
            );
        }
    }
}
