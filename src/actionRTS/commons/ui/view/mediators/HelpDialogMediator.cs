/*
 * Dialog mediator for the help pages that passes the properties and a page-change callback to the
 * view. On each page change it shows that page. When the help was opened from a known trigger, it
 * also records the page view in the external log and through the dialog tracking signal. The
 * trigger is kept from the latest properties update.
 */
using UnityEngine;
using com.elroria.actionRTS.commons.ui.view.views;
using UnityEngine.UI;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.commons.ui.utils.enums;
using System;
using com.elroria.actionRTS.tracking.signals;
using com.elroria.actionRTS.contexts.main.utils.vos;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class HelpDialogMediator : DialogMediator<HelpDialogView, HelpDialogPropertiesVO>
    {
        [Inject]
        public TrackDialogSignal TrackDialogSignal { get; set; }

        /// <summary>
        /// Trigger from the last properties update; Undefined turns off tracking for page changes.
        /// </summary>
        private HelpDialogView.HelpTrigger _helpTrigger;

        protected override void OnDialogRegister()
        {
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(HelpDialogPropertiesVO newScreenProperties)
        {
            _helpTrigger = newScreenProperties.HelpTrigger;

            View.Init(newScreenProperties, OnPageChanged);
        }

        protected void OnPageChanged(int newPageId)
        {
            View.ShowHelpPage(newPageId);

            //tracking
            if (_helpTrigger != HelpDialogView.HelpTrigger.Undefined)
            {
                // The page id is read as a HelpDialogContent value, and Enum.GetName returns null
                // if no member has that value.
                string helpDialogContent = Enum.GetName(typeof(HelpDialogView.HelpDialogContent), newPageId);
                string helpDialogTrigger = Enum.GetName(typeof(HelpDialogView.HelpTrigger), _helpTrigger);

                //splunk
                var extLog = new com.elroria.externalLogging.vos.ExtLogVO("14000",
                                                                        "14001",
                                                                        "Player saw help page: " + helpDialogContent);
                extLog.LogData.AddField("helpDialogContent", helpDialogContent);
                extLog.LogData.AddField("helpDialogTrigger", helpDialogTrigger);
                com.elroria.ggLog.GGLog.LogToSplunk(extLog);

                // The same names go to dialog tracking, with the content as the dialog name and
                // the trigger as the trigger name.
                TrackDialogSignal.Dispatch(new DialogTrackingVO()
                {
                    DialogName = helpDialogContent,
                    DialogTriggerName = helpDialogTrigger
                });
            }
        }
    }
}
