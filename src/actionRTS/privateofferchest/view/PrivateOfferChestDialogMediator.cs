/*
 * Declares PrivateOfferChestDialogMediator, a class with no members, in the chest view namespace.
 */
namespace com.elroria.actionRTS.privateofferchest.view
{
    public class PrivateOfferChestDialogMediator 
    {
    }
}
