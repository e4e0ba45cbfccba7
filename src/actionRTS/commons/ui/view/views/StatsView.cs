/*
 * Lists stat entries taken from a pool, one per StatInfoPropertiesVO, and hides itself when the
 * list is empty. Init hands back every view from the previous call before building the new list.
 * The private list tracks exactly the views taken from the pool, so Clear can return them one by
 * one.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.main.popovers.view.views;

using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class StatsView : MonoBehaviour
	{
		[SerializeField]
		protected GameObjectPool StatInfoPool;
		public PopoverTriggerView PopoverTrigger;

		private readonly List<StatInfoView> statInfoViews = new List<StatInfoView>();

		public void Init(List<StatInfoPropertiesVO> stats)
		{
			Clear();
			// stats must not be null, and an empty list deactivates this object.
			gameObject.SetActive(stats.Count > 0);

			for (int i = 0; i < stats.Count; i++)
			{
				AddStatInfo(stats[i]);
			}
		}

		protected void Awake()
		{
			this.StatInfoPool.Template.SetActive(false);
		}

		private void AddStatInfo(StatInfoPropertiesVO properties)
		{
			var statInfoView = this.StatInfoPool.Get<StatInfoView>();
			// A null result from the pool skips that entry, and nothing is tracked for it.
			if (statInfoView == null) 
			{
				return;
			}

			statInfoView.Init(properties);
			this.statInfoViews.Add(statInfoView);
		}

		private void Clear()
		{
			for (int i = 0; i < this.statInfoViews.Count; i++)
			{
				StatInfoPool.Return(this.statInfoViews[i].gameObject);
			}
			this.statInfoViews.Clear();
		}
	}
}
