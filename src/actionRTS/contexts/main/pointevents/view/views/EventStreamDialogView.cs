using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.views
{
    /// <summary>
    /// Builds the event stream list by cloning one of three hidden row templates for each event,
    /// chosen by type id, and parenting the clone under the scroll content. The mediator supplies
    /// the close and row-click callbacks through SetCallbacks. The click delegate is stored in a
    /// field and handed to each new row, so SetCallbacks must run before Init for the rows to
    /// report clicks.
    /// </summary>
    public class EventStreamDialogView : DialogScreenView
    {
        [SerializeField] protected Button CloseButton;
        [SerializeField] protected EventInfoView AlliancePointEventTemplate;
        [SerializeField] protected EventInfoView DailyPointEventTemplate;
        [SerializeField] protected EventInfoView WeeklyPointEventTemplate;
        [SerializeField] protected ScrollRect ScrollRect;

        private UnityAction<int> OnEventClick;

        protected override void Awake()
        {
            base.Awake();
            // The templates stay in the hierarchy only as prototypes; hiding them keeps them out
            // of the visible list, and each clone is activated on its own.
            AlliancePointEventTemplate.gameObject.SetActive(false);
            DailyPointEventTemplate.gameObject.SetActive(false);
            WeeklyPointEventTemplate.gameObject.SetActive(false);
        }

        public void Init(EventStreamDialogPropertiesVO properties)
        {
            // Rows are appended without removing earlier ones, and null entries are skipped.
            for (int i = 0; i < properties.EventInfoViewList.Count; i++)
            {
                var eventInfo = properties.EventInfoViewList[i];
                if (eventInfo == null) continue;

                EventInfoView template = null;
                // Only these three type ids have a template; any other id leaves template null and
                // produces no row.
                switch (eventInfo.TypeId)
                {
                    case 130000003:
                        template = Instantiate(AlliancePointEventTemplate);
                        break;
                    case 130000001:
                        template = Instantiate(DailyPointEventTemplate);
                        break;
                    case 130000002:
                        template = Instantiate(WeeklyPointEventTemplate);
                        break;
                }

                if (template != null)
                {
                    // Passing false keeps the clone's local layout values instead of keeping its
                    // world position when it moves under the content.
                    template.transform.SetParent(ScrollRect.content, false);
                    template.gameObject.SetActive(true);

                    template.Init(eventInfo);
                    // The current value of OnEventClick is passed here, so a later SetCallbacks
                    // does not update rows that already exist.
                    template.SetCallback(OnEventClick);
                }
            }
        }

        public void SetCallbacks(UnityAction onClose, UnityAction<int> onEventClick)
        {
            OnEventClick = onEventClick;
            // Each call adds another close listener rather than replacing the previous one.
            CloseButton.onClick.AddListener(onClose);
        }
    }
}
