using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    /** 
     * The properties view object for the StatInfoDialog.
     */
    public class StatInfoPropertiesVO : IScreenPropertiesVO
    {
        /** @see StatInfoPropertiesVO.__constructor **/
        public StatInfoPropertiesVO()
        {
            // -1 marks id, value and bonus as unset.
            Id = -1;
            IsPercentageValue = false;
            Value = -1d;
            Bonus = -1d;
        }
        
        /** 
         * The static stat bonus.
         */
        public double Bonus { get; set; }
        
        /**
         * The stat Id.
         */
        public int Id { get; set; }
        
        /**
         * A flag which indicates if the value is a percentage-value or not.
         */
        public bool IsPercentageValue { get; set; }
        
        /** 
         * The "value" of the stat.
         */
        public double Value { get; set; }
    }
}
