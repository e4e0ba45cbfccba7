/*
 * Describes one inbox message: localized sender, subject and text, a date, read and fetched flags,
 * and type-specific data in Params.
 */
using System;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.contexts.main.model.inbox {
    public class InboxMessageModel : IInboxMessageModel {

        public InboxMessageModel() {
        }

        public int Id { get; set; }

        public InboxMessageType Type { get; set; }

        public DateTime Date { get; set; }

        public int SenderId { get; set; }

        public TextLocalizeVO Sender { get; set; }

        public TextLocalizeVO Subject { get; set; }

        public bool IsRead { get; set; }

        public TextLocalizeVO Text { get; set; }

        /// <summary>
        /// Can hold any IInboxMessageParams, such as BattleLogMessageParams.
        /// </summary>
        public IInboxMessageParams Params { get; set; }

        public bool IsFetched { get; set; }

        /// <summary>
        /// Always false; there is no setter.
        /// </summary>
        public bool IsSent { get { return false; } }
    }
}
