/*
 * Builds the world-assignment web service URL. It combines a fixed target system id, the build
 * version, the environment's network id and the current language code with the device's UTC offset
 * in hours, with any daylight saving shift taken out.
 */
using System;
using com.elroria.assetbundle.locale.model;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.environment.environments;
using com.elroria.network.worldassignment.controller.commands;
using System.Globalization;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class GetServerInstancesCommand : AWebserviceRequestCommand
	{
	    private const byte TARGETSYSTEM_ACTIONRTS = 29;

		[Inject]
		public ILocaleModel LocaleModel { private get; set; }

		[Inject]
        public IUserPrefsService UserPrefsService { protected get; set; }

        public override string GetEndPointURL()
		{
		    // Invariant culture keeps a dot as the decimal separator, so an offset of 5.5 hours is
		    // sent as "5.5" whatever the device locale.
		    string timezoneOffsetToUtc = GetTimezoneOffsetWithoutDaylightSavingTimeInHours ().ToString (CultureInfo.InvariantCulture);
		    return this.urlComposer.GetWorldAssignmentByDeviceLanguageAndTimezoneURL(TARGETSYSTEM_ACTIONRTS, BuildVersion, Environment.NetworkId.ToString (), LocaleModel.CurrentLanguageCode, timezoneOffsetToUtc);
		}

        private float GetTimezoneOffsetWithoutDaylightSavingTimeInHours ()
		{
			DateTime now = DateTime.Now;
            TimeZone localTimeZone = TimeZone.CurrentTimeZone;
            TimeSpan utcOffset = localTimeZone.GetUtcOffset (now);
		    DaylightTime daylightChangesForCurrentYear = localTimeZone.GetDaylightChanges (now.Year);

		    float offsetInHours = utcOffset.Hours + utcOffset.Minutes / 60f;
		    
            bool isDaylightSavingTime = localTimeZone.IsDaylightSavingTime (now);
		    if (isDaylightSavingTime)
		    {
		        // Example: a zone at UTC+2 in summer with a one-hour daylight delta gives 2 - 1 =
		        // 1, its standard offset.
		        offsetInHours -= daylightChangesForCurrentYear.Delta.Hours + daylightChangesForCurrentYear.Delta.Minutes / 60f;
		    }
            
            return offsetInHours;
		}
	}
}
