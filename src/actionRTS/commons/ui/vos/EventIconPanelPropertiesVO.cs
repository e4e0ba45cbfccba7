/*
 * Carries the prime days, prime time and private offer chest models for the event icon panel; each
 * stays null until assigned.
 */
using com.elroria.actionRTS.contexts.main.model.PrimeDays;
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.privateoffers.model;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class EventIconPanelPropertiesVO : IScreenPropertiesVO {
		public IPrimeDaysModel PrimeDaysModel {
			get;
			set;
		}

		public IPrimeTimeModel PrimeTimeModel {
			get;
			set;
		}

		public IPrivateOfferChestModel PrivateOfferChestModel {
			get;
			set;
		}
		
		public EventIconPanelPropertiesVO() {
		}
	}	
}
