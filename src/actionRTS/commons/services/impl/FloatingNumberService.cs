/*
 * Buffers floating numbers first in, first out: ShowFloatingNumber enqueues and a consumer polls
 * GetNextFloatingNumberToBeDisplayed, which returns null once the queue is empty.
 */
using com.elroria.actionRTS.commons.ui.vos;
using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.services.impl
{
	public class FloatingNumberService : IFloatingNumberService
	{

		private Queue<FloatingNumberVO> floatingNumberDisplayQueue;


		public FloatingNumberService()
		{
			floatingNumberDisplayQueue = new Queue<FloatingNumberVO>();
		}

		public FloatingNumberVO GetNextFloatingNumberToBeDisplayed()
		{
			FloatingNumberVO floatingNumber = null;

			if (floatingNumberDisplayQueue.Count > 0)
			{
				floatingNumber = floatingNumberDisplayQueue.Dequeue();
			}

			return floatingNumber;
		}

		public void ShowFloatingNumber(FloatingNumberVO floatingNumber)
		{
			// Null values are dropped, so a null from the getter always means nothing is queued.
			if (floatingNumber != null)
			{
				floatingNumberDisplayQueue.Enqueue(floatingNumber);
			}
		}
	}
}
