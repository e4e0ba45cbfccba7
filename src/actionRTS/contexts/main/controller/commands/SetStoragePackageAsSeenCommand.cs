/*
 * Marks the inventory package identified by the injected PackageId as seen, through
 * IPlayerInventoryService.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class SetStoragePackageAsSeenCommand : Command
    {
        [Inject]
        public int PackageId { get; set; }

        [Inject]
        public IPlayerInventoryService PlayerInventoryService { get; set; }

        public override void Execute()
        {
            // The flag passed is always true, so this command never marks a package as unseen.
            PlayerInventoryService.SetPackageSeen(PackageId, true);
        }
    }
}
