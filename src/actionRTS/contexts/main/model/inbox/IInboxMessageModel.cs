/*
 * Read-only view of one inbox message: its id, type, date and sender id, the localized sender,
 * subject and body text, optional parameters, and read, fetched and sent flags.
 */
using System;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.contexts.main.model.inbox
{
	public interface IInboxMessageModel
	{
		int Id { get; }
		InboxMessageType Type { get; }
		DateTime Date { get; }
		int SenderId { get; }
		TextLocalizeVO Sender { get; }
		TextLocalizeVO Subject { get; }
		bool IsRead { get; }
		TextLocalizeVO Text { get; }
		IInboxMessageParams Params { get; }
		bool IsFetched { get; }
		bool IsSent { get; }
	}
}
