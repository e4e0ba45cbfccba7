/*
 * One row in an inbox list, reused from a pool. It shows a message's subject, sender, date and
 * read state, and reports clicks and checkbox changes to the owning tab. The tab reads IsRead,
 * IsSelected and MessageId back to count unread rows, collect checked rows and key its dictionary.
 */
using com.elroria.actionRTS.contexts.main.model.inbox;
using com.elroria.actionRTS.localization.view.views;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class InboxMessageInfoView : MonoBehaviourBase
    {
        [SerializeField]
        protected Image Background;

        [SerializeField]
        protected Sprite ReadBackgroundSprite;

        [SerializeField]
        protected Sprite UnreadBackgroundSprite;

        [SerializeField]
        protected Toggle CheckBox;

        [SerializeField]
        protected TextLocalizer Subject;

        [SerializeField]
        protected TextLocalizer Sender;

        [SerializeField]
        protected DateLocalizer Date;

        [SerializeField]
        protected Image Icon;

        /// <summary>
        /// Looked up on the same object in Awake; when it is null, row clicks are never wired.
        /// </summary>
        private Button button;

        public bool IsRead { get; private set; }

        public bool IsSelected { get; private set; }

        public int MessageId { get; private set; }

        public override void Awake()
        {
            base.Awake();
            this.button = this.GetComponent<Button>();
        }

        public void SetCallbacks(UnityAction<InboxMessageInfoView> onClick, UnityAction<InboxMessageInfoView> onSelect)
        {
            if (this.button != null)
            {
                // Listeners are cleared before adding new ones, so a pooled row reused for another
                // message does not fire its old handlers.
                this.button.onClick.RemoveAllListeners();
                this.button.onClick.AddListener(() =>
                                                 {
                                                     if (onClick != null)
                                                     {
                                                         onClick(this);
                                                     }
                                                 });
            }

            this.CheckBox.onValueChanged.RemoveAllListeners();
            this.CheckBox.onValueChanged.AddListener(
                                                      isSelected =>
                                                       {
                                                           // The flag is updated before onSelect runs, so a
                                                           // handler that calls GetSelectedMessages already
                                                           // sees the new selection.
                                                           this.IsSelected = isSelected;
                                                           if (onSelect != null)
                                                           {
                                                               onSelect(this);
                                                           }
                                                       });
        }

        public void SetProperties(IInboxMessageModel message)
        {
            this.MessageId = message.Id;
            
            this.IsRead = message.IsRead;
            // The read state is cached here because the tab counts unread rows from IsRead, not
            // from the model.
            this.Background.sprite = this.IsRead ? this.ReadBackgroundSprite : this.UnreadBackgroundSprite;
            
            this.IsSelected = false;
            // Resets a reused row to unchecked. Setting a Toggle's isOn to a different value
            // raises onValueChanged, so a previously checked row also notifies onSelect.
            this.CheckBox.isOn = this.IsSelected;

            this.Subject.LoadFromVO(message.Subject);
            this.Sender.LoadFromVO(message.Sender);
            this.Date.SetTime(message.Date);
        }
    }
}
