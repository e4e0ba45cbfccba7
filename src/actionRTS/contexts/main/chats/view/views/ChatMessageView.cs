/*
 * Fills one chat row from a ChatMessageVO when Init is called. Null strings show as empty text.
 * The timestamp is turned from seconds on the realtimeSinceStartup clock into a UTC DateTime for
 * the localizer.
 */
using System;
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.chats.view.views
{
    /// <summary>
    /// One chat line: sender, rank label, text and time. Fields left empty in the prefab are skipped.
    /// </summary>
    public class ChatMessageView : MonoBehaviour
    {
        [SerializeField]
        protected Text SenderName;

        [SerializeField]
        protected Text SenderInfo;

        [SerializeField]
        protected Text MessageText;

        [SerializeField]
        protected DateLocalizer Timestamp;

        public ChatMessageVO Message { get; private set; }

        /// <summary>
        /// The message must not be null: each assigned field, and the timestamp, reads from it.
        /// </summary>
        public void Init(ChatMessageVO message)
        {
            Message = message;
            if (SenderName != null)
            {
                SenderName.text = message.SenderName ?? string.Empty;
            }
            if (SenderInfo != null)
            {
                SenderInfo.text = message.SenderInfo ?? string.Empty;
            }
            if (MessageText != null)
            {
                MessageText.text = message.Text ?? string.Empty;
            }
            // Worked example: Timestamp 100 with realtimeSinceStartup at 160 gives UtcNow minus 60
            // seconds, so the row shows a time one minute ago.
            if (Timestamp != null && Timestamp.TextObject != null)
            {
                // The message's time is on the realtimeSinceStartup clock (ServerTimeService.ConvertToLocalTime).
                Timestamp.SetTime(DateTime.UtcNow.AddSeconds(message.Timestamp - Time.realtimeSinceStartup));
            }
        }
    }
}
