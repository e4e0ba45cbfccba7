namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
	using com.elroria.actionRTS.balancing.gen.enums;
	using com.elroria.actionRTS.contexts.gameplay.enums;
	using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
	using com.elroria.actionRTS.contexts.main.enums;
	using com.elroria.actionRTS.contexts.main.model.inbox;
	using com.elroria.actionRTS.contexts.main.model.inbox.impl;
	using com.elroria.actionRTS.contexts.main.model.sagaMap;
	using com.elroria.actionRTS.contexts.main.services;
	using com.elroria.actionRTS.localization.vos;
	using Gen.Com.Elroria.Rts.Mailbox;
	using Gen.Com.Elroria.Rts.Xml.Object;
	using ggLog;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Builds inbox message models from server headers and battle logs, and answers list queries
	/// over the shared InboxMessageListModel.
	/// </summary>
	public class InboxService : IInboxService
	{
		[Inject]
		public InboxMessageListModel InboxMessageListModel { get; set; }

		[Inject]
		public IRewardService RewardService { get; set; }

		[Inject]
		public ISagaMapService SagaMapService { get; set; }

		[Inject]
		public IServerTimeService ServerTimeService { get; set; }

		/// <summary>
		/// Updates the messages in the inbox list.
		/// </summary>
		/// <param name="messageHeaders">The messages to update.</param>
		public void UpdateMessages(List<DataIMessageHeaderViewNetwork> messageHeaders)
		{
			// A null list is ignored rather than clearing the inbox; messages not in the list are
			// left untouched.
			if (messageHeaders == null)
			{
				return;
			}

			for (int i = 0; i < messageHeaders.Count; i++)
			{
				DataIMessageHeaderViewNetwork message = messageHeaders[i];
				this.AddOrUpdateMessage(message);
			}
		}

		/// <summary>
		/// Adds the message, or update it if it already exists in the inbox list.
		/// </summary>
		/// <param name="message">The message to add.</param>
		public void AddOrUpdateMessage(DataIMessageHeaderViewNetwork message)
		{
			// Null headers are skipped so a partial server list can still be applied.
			if (message == null)
			{
				return;
			}

			// A fresh model is built each time, so an update replaces the stored header fields,
			// and IsFetched starts false again.
			InboxMessageModel inboxMessageModel = this.CreateMessageModel(message);
			this.InboxMessageListModel.AddOrUpdateMessage(inboxMessageModel);
		}

		/// <summary>
		/// Updates a message with additional data.
		/// </summary>
		/// <param name="messageId">Id of the message to update.</param>
		/// <param name="battleLogView">The new message data.</param>
		public void UpdateMessage(int messageId, DataIBattleLogViewNetwork battleLogView)
		{
			InboxMessageModel message = this.InboxMessageListModel.GetMessage(messageId);
			// The battle log can only enrich a header already added through AddOrUpdateMessage.
			if (message == null)
			{
				GGLog.LogError("Couldn't update message, none found for message id " + messageId, LogMessageType.Network);
				return;
			}
			BattleLogMessageParams messageParams;
			// The cast assumes Params was built as BattleLogMessageParams;
			// PveBattleLogMessageParams passes only if it derives from it, and a message of
			// another type would throw here.
			if (message.Params != null)
			{
				messageParams = (BattleLogMessageParams)message.Params;
			}
			else
			{
				message.Params = messageParams = new BattleLogMessageParams();
			}

			// Fetching the full battle log counts as reading it.
			message.IsRead = true;
			message.IsFetched = true;

			TextLocalizeVO textLocalizeVO = new TextLocalizeVO();
			// PvE logs use one fixed text; PvP text depends on side and outcome, with the other
			// player's name inserted.
			if (message.Type == InboxMessageType.PveBattleLog)
			{
				textLocalizeVO.TextId = "social_messages_info_battleReward_saga";
			}
			else
			{
				if (messageParams.IsAttacker)
				{
					textLocalizeVO.TextId = messageParams.WasAttackSuccessful ? "social_messages_info_battleReward_versus" : "social_messages_info_battleReward_versusLost";
					textLocalizeVO.Replacements = new Hashtable { { "{PLAYERNAME}", battleLogView.DefenderName } };
				}
				else
				{
					textLocalizeVO.TextId = "social_messages_info_defense_versus";
					textLocalizeVO.Replacements = new Hashtable { { "{ENEMYNAME}", battleLogView.AttackerName } };
				}
			}
			// -1 marks that no replay can be opened for this battle.
			messageParams.ServerBattleId = battleLogView.ReplayAvailable ? battleLogView.BattleId : -1;
			message.Text = textLocalizeVO;

			// Rewards and lootboxes are replaced, not appended, so a second fetch does not
			// duplicate them.
			messageParams.Rewards = new List<RewardVO>();
			for (int i = 0; i < battleLogView.RewardedItems.Count; i++)
			{
				DataCfgRewardNetwork rewardedItem = battleLogView.RewardedItems[i];
				messageParams.Rewards.Add(this.RewardService.CreateReward(rewardedItem.XmlId, rewardedItem.Amount, RewardType.Default));
			}

			messageParams.Lootboxes = new List<ILootboxModel>();
		}

		/// <summary>
		/// Removes the message from the inbox list.
		/// </summary>
		/// <param name="messageId">Id of the message to remove.</param>
		public void RemoveMessage(int messageId)
		{
			this.InboxMessageListModel.RemoveMessage(messageId);
		}

		/// <summary>
		/// Gets a message identified by its message id.
		/// </summary>
		/// <param name="messageId">The id of the message to get.</param>
		/// <returns>Returns the message. In case no message found return null.</returns>
		public IInboxMessageModel GetMessage(int messageId)
		{
			return this.InboxMessageListModel.GetMessage(messageId);
		}

		/// <summary>
		/// Gets all messages from the inbox list.
		/// </summary>
		/// <returns>Returns a list of messages, may be empty.</returns>
		public List<IInboxMessageModel> GetAllMessages()
		{
			// The copy lets callers change the returned list without touching the stored model.
			var messages = new List<IInboxMessageModel>();
			var inboxMessages = this.InboxMessageListModel.GetAllMessages();
			for (int i = 0; i < inboxMessages.Count; i++)
			{
				InboxMessageModel messageModel = inboxMessages[i];
				messages.Add(messageModel);
			}

			return messages;
		}

		/// <summary>
		/// Gets all received (non-sent) messages from the inbox list.
		/// </summary>
		/// <returns>Returns a list of messages, may be empty.</returns>
		public List<IInboxMessageModel> GetInboxMessages()
		{
			// Every message lands in exactly one of this list or GetSentMessages, split by IsSent.
			var messages = new List<IInboxMessageModel>();
			var inboxMessages = this.InboxMessageListModel.GetAllMessages();
			for (int i = 0; i < inboxMessages.Count; i++)
			{
				InboxMessageModel messageModel = inboxMessages[i];
				if (!messageModel.IsSent)
				{
					messages.Add(messageModel);
				}
			}

			return messages;
		}

		/// <summary>
		/// Gets all sent messages from the inbox list.
		/// </summary>
		/// <returns>Returns a list of messages, may be empty.</returns>
		public List<IInboxMessageModel> GetSentMessages()
		{
			var messages = new List<IInboxMessageModel>();
			var inboxMessages = this.InboxMessageListModel.GetAllMessages();
			for (int i = 0; i < inboxMessages.Count; i++)
			{
				InboxMessageModel messageModel = inboxMessages[i];
				if (messageModel.IsSent)
				{
					messages.Add(messageModel);
				}
			}

			return messages;
		}

		/// <summary>
		/// Gets all unread messages from the inbox list.
		/// </summary>
		/// <returns>Returns a list of messages, may be empty.</returns>
		public List<IInboxMessageModel> GetUnreadMessages()
		{
			var messages = new List<IInboxMessageModel>();
			var inboxMessages = this.InboxMessageListModel.GetAllMessages();
			for (int i = 0; i < inboxMessages.Count; i++)
			{
				InboxMessageModel messageModel = inboxMessages[i];
				if (!messageModel.IsRead)
				{
					messages.Add(messageModel);
				}
			}

			return messages;
		}

		/// <summary>
		/// Maps a network header to a model; a sender id of zero or below is shown as the system
		/// sender instead of a player name.
		/// </summary>
		private InboxMessageModel CreateMessageModel(DataIMessageHeaderViewNetwork message)
		{
			InboxMessageModel inboxMessageModel = new InboxMessageModel
													{
														Id = message.MessageId,
														Type = this.GetMessageType(message),
														Date = this.GetDate(message),
														SenderId = message.FromPlayerId,
														Sender = new TextLocalizeVO { TextId = message.FromPlayerId <= 0 ? "social_messages_senderRecipient_system" : message.FromPlayerName },
														IsRead = message.IsRead,
														IsFetched = false
													};

			// The subject string sent from the server may carry params separated by '#':
			// param_1#param_2#...#param_n
			// Split it and parse the params and the subject text from it.
			string[] messageSplit = message.Subject.Split(new char[] { '#' });
			// Params must be set before the subject, since the subject text is built from them.
			inboxMessageModel.Params = this.GetParams(inboxMessageModel.Type, messageSplit);
			// The raw unsplit subject is passed on; it is only used as a text id for types other
			// than battle logs.
			inboxMessageModel.Subject = this.GetSubject(inboxMessageModel.Type, message.Subject, inboxMessageModel.Params);

			return inboxMessageModel;
		}

		/// <summary>
		/// Returns null for message types other than the two battle log kinds, so callers must not
		/// assume Params is set.
		/// </summary>
		private IInboxMessageParams GetParams(InboxMessageType messageType, IList<string> messageParams)
		{
			switch (messageType)
			{
				case InboxMessageType.PveBattleLog:
					// Missing or unparsable fields fall back to defaults: level id 0, NORMAL
					// difficulty for PvE, and false for both PvP flags.
					int sagamapLevelId = 0;
					if (messageParams.Count > 0)
					{
						// For "12#hard" the level id is 12 and the difficulty is HARD; any unknown
						// difficulty word stays NORMAL.
						int.TryParse(messageParams[0], out sagamapLevelId);
					}

					BattleDifficulty difficulty = BattleDifficulty.NORMAL;
					if (messageParams.Count > 1)
					{
						switch (messageParams[1].ToLower())
						{
							case "normal": difficulty = BattleDifficulty.NORMAL; break;
							case "hard": difficulty = BattleDifficulty.HARD; break;
						}
					}

					// PvE logs are always treated as a successful attack by the player.
					return new PveBattleLogMessageParams
					{
						SagamapLevelId = sagamapLevelId,
						Difficulty = difficulty,
						IsAttacker = true,
						WasAttackSuccessful = true
					};

				case InboxMessageType.PvpBattleLog:
					bool isAttacker = false;
					if (messageParams.Count > 0)
					{
						// bool.TryParse accepts "true" or "false" in any case; any other text
						// leaves the flag false.
						bool.TryParse(messageParams[0], out isAttacker);
					}

					bool wasAttackSuccessful = false;
					if (messageParams.Count > 1)
					{
						bool.TryParse(messageParams[1], out wasAttackSuccessful);
					}

					return new BattleLogMessageParams
					{
						IsAttacker = isAttacker,
						WasAttackSuccessful = wasAttackSuccessful
					};

				default:
					return null;
			}
		}

		/// <summary>
		/// Gets the date of the message, and parse it as a <see cref="DateTime"/> structure.
		/// </summary>
		/// <param name="message">Message to parse date from.</param>
		/// <returns>Returns the date of the message as <see cref="DateTime"/> structure.</returns>
		private DateTime GetDate(DataIMessageHeaderViewNetwork message)
		{
			// The header carries a server timestamp, which becomes an age in seconds and then a
			// local time. For example, 90 seconds ago gives now minus 1:30.
			int secondsAgo = this.ServerTimeService.ConvertToTimeDifference(message.Timestamp);
			return DateTime.Now.Subtract(new TimeSpan(0, 0, secondsAgo));
		}

		/// <summary>
		/// Gets the type of the specified message.
		/// </summary>
		/// <param name="message">The message to parse type from.</param>
		/// <returns>Returns the message type.</returns>
		private InboxMessageType GetMessageType(DataIMessageHeaderViewNetwork message)
		{
			// Any server type other than the two battle logs maps to None and gets no params.
			switch (message.MessageType.Value)
			{
				case DataMessageTypeNetwork.DataMessageTypeType.BATTLELOG_PVE: return InboxMessageType.PveBattleLog;
				case DataMessageTypeNetwork.DataMessageTypeType.BATTLELOG_PVP: return InboxMessageType.PvpBattleLog;
				default: return InboxMessageType.None;
			}
		}

		private TextLocalizeVO GetSubject(InboxMessageType messageType, string subject, IInboxMessageParams messageParams)
		{
			switch (messageType)
			{
				case InboxMessageType.PveBattleLog: return this.GetBattleLogSubject((PveBattleLogMessageParams)messageParams);
				case InboxMessageType.PvpBattleLog: return this.GetPvpBattleLogSubject((BattleLogMessageParams)messageParams);
				default: return new TextLocalizeVO { TextId = subject };
			}
		}

		/// <summary>
		/// A level number is added only if the saga level is known; otherwise the text has no level
		/// replacements.
		/// </summary>
		private TextLocalizeVO GetBattleLogSubject(PveBattleLogMessageParams messageParams)
		{
			TextLocalizeVO textLocalizeVO = new TextLocalizeVO { TextId = "social_messages_subject_noSubject", Replacements = new Hashtable() };
			textLocalizeVO.TextId = "social_messages_subject_battleReward_saga";
			SagaMapLevelModel sagaMapLevel = this.SagaMapService.GetSagaMapLevel(messageParams.SagamapLevelId);
			if (sagaMapLevel != null)
			{
				textLocalizeVO.Replacements.Add("{SAGAMAPLEVEL}", sagaMapLevel.LevelNumber);
				textLocalizeVO.Replacements.Add("{SUBLEVEL}", sagaMapLevel.SubLevelNumber);
				// A sub level of 0 means the level has no sub level, so the shorter text id is
				// kept.
				if (sagaMapLevel.SubLevelNumber != 0)
				{
					textLocalizeVO.TextId += "_subLevel";
				}
			}
			// A difficulty value of 0 is taken as normal; any other value is shown as hard.
			textLocalizeVO.Replacements.Add("{DIFFICULTY}", (int)messageParams.Difficulty == 0 ? "generic_difficulty_normal" : "generic_difficulty_hard");
			return textLocalizeVO;
		}

		private TextLocalizeVO GetPvpBattleLogSubject(BattleLogMessageParams messageParams)
		{
			TextLocalizeVO textLocalizeVO = new TextLocalizeVO { TextId = "social_messages_subject_noSubject", Replacements = new Hashtable() };
			if (messageParams.IsAttacker)
			{
				textLocalizeVO.TextId = "social_messages_subject_battleReward_versus";
			}
			else
			{
				// From the defender's side a successful attack is a defeat, hence the swapped ids.
				textLocalizeVO.TextId = messageParams.WasAttackSuccessful ? "social_messages_subject_defense_defeat" : "social_messages_subject_defense_success";
			}
			return textLocalizeVO;
		}
	}
}
