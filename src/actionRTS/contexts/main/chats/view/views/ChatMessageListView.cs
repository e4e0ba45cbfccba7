/*
 * Keeps the newest MaxEntries chat messages in entries and a row view for each one that could get
 * a row in rows, both in oldest-first order. SetEntries and UpdateEntries return all rows to their
 * pools and rebuild them from entries, while AddEntry appends one message and its row and drops
 * the oldest of each when the cap is passed. A row is taken from and returned to the pool chosen
 * by its message type, so GetPool must give the same answer at both ends.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.main.chats.view.enums;
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.chats.view.views
{
    /// <summary>
    /// The chat log, oldest message first. Each message type has its own row pool (own, other
    /// players', system); at most MaxEntries messages are kept.
    /// </summary>
    public class ChatMessageListView : MonoBehaviour
    {
        /// <summary>
        /// Cap shared by SetEntries, which keeps only the newest messages, and AddEntry, which
        /// drops the oldest one.
        /// </summary>
        [SerializeField]
        protected int MaxEntries = 100;

        [SerializeField]
        protected GameObjectPool OutgoingMessagePool;

        [SerializeField]
        protected GameObjectPool IncomingMessagePool;

        [SerializeField]
        protected GameObjectPool SystemMessagePool;

        [SerializeField]
        protected ScrollRect ScrollRect;

        private readonly List<ChatMessageVO> entries = new List<ChatMessageVO>();

        private readonly List<ChatMessageView> rows = new List<ChatMessageView>();

        /// <summary>
        /// Returns the live list, not a copy; changes made through it show only after the next
        /// UpdateEntries.
        /// </summary>
        public IList<ChatMessageVO> Entries
        {
            get { return entries; }
        }

        public void SetEntries(List<ChatMessageVO> messages)
        {
            entries.Clear();
            if (messages != null)
            {
                // With 250 messages and MaxEntries 100, start is 150, so indices 150 to 249 are
                // kept; with 40 messages, start is 0 and all are kept.
                int start = Mathf.Max(0, messages.Count - MaxEntries);
                for (int i = start; i < messages.Count; i++)
                {
                    entries.Add(messages[i]);
                }
            }
            UpdateEntries(true);
        }

        public void AddEntry(ChatMessageVO message)
        {
            if (message == null)
            {
                return;
            }

            entries.Add(message);
            // Each add grows the list by one, so a single removal keeps the count at the cap.
            if (entries.Count > MaxEntries)
            {
                entries.RemoveAt(0);
                if (rows.Count > 0)
                {
                    ReturnRow(rows[0]);
                    rows.RemoveAt(0);
                }
            }

            var row = CreateRow(message);
            if (row != null)
            {
                rows.Add(row);
            }
            ScrollToNewest();
        }

        /// <summary>
        /// Rebuilds every row from the kept messages; scrollToNewest moves the view to the last one.
        /// </summary>
        public void UpdateEntries(bool scrollToNewest)
        {
            // Every current row goes back to its pool before the list is cleared, since clearing
            // first would lose the references needed to return them.
            for (int i = 0; i < rows.Count; i++)
            {
                ReturnRow(rows[i]);
            }
            rows.Clear();

            for (int i = 0; i < entries.Count; i++)
            {
                var row = CreateRow(entries[i]);
                if (row != null)
                {
                    rows.Add(row);
                }
            }

            if (scrollToNewest)
            {
                ScrollToNewest();
            }
        }

        protected void Awake()
        {
            // Each assigned pool's template object is switched off at startup; unassigned pools or
            // templates are skipped.
            HideTemplate(OutgoingMessagePool);
            HideTemplate(IncomingMessagePool);
            HideTemplate(SystemMessagePool);
        }

        private static void HideTemplate(GameObjectPool pool)
        {
            if (pool != null && pool.Template != null)
            {
                pool.Template.SetActive(false);
            }
        }

        private GameObjectPool GetPool(ChatMessageType type)
        {
            switch (type)
            {
                case ChatMessageType.System:
                    return SystemMessagePool;
                case ChatMessageType.OutgoingMessage:
                    // Outgoing messages fall back to the incoming pool when no outgoing pool is
                    // set. System messages have no fallback, so with no system pool they get no
                    // row.
                    return OutgoingMessagePool ?? IncomingMessagePool;
                default:
                    return IncomingMessagePool;
            }
        }

        private ChatMessageView CreateRow(ChatMessageVO message)
        {
            var pool = GetPool(message.Type);
            // A message whose type has no pool gets no row, and callers skip adding null.
            if (pool == null)
            {
                return null;
            }

            var row = pool.Get<ChatMessageView>();
            if (row != null)
            {
                row.Init(message);
            }
            return row;
        }

        private void ReturnRow(ChatMessageView row)
        {
            // Without a message there is no type to pick a pool, so the row is left as it is.
            if (row == null || row.Message == null)
            {
                return;
            }

            var pool = GetPool(row.Message.Type);
            if (pool != null)
            {
                pool.Return(row.gameObject);
            }
        }

        private void ScrollToNewest()
        {
            if (ScrollRect != null)
            {
                // A normalized position of 0 is the bottom of the content, where the newest
                // message sits because the list is oldest first.
                ScrollRect.verticalNormalizedPosition = 0f;
            }
        }
    }
}
