/*
 * Plain fields for paging: start page, last page and a boundary reset flag.
 */
namespace com.elroria.actionRTS.commons.ui.vos
{
    public class PageFlipPropertiesVO
    {
        public int InitialPage;
        public int MaxPage;
        public bool ResetWhenExceedBoundary;
    }
}
