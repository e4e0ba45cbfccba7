/*
 * Pages through a 1-based range from 1 to a maximum, showing "current of max" and the next and
 * previous buttons. With reset enabled, stepping past either end wraps to the other end and both
 * buttons stay visible; otherwise the page stops at the end and that end's button hides. Button
 * presses raise PageChanged, SetCurrentPage does not, and Destroy removes the listeners that Init
 * added.
 */
using System;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class PageFlipView : MonoBehaviourBase
	{
		[SerializeField]
		protected Button NextPageButton;
		[SerializeField]
		protected Button PreviousPageButton;
		[SerializeField]
		protected NumberProgressLocalizer PageCounter;

		private int _maxPage;
		private int _currentPage;
		private bool _resetWhenExceedBoundary;

		public event Action<int> PageChanged; 

		public void Init(PageFlipPropertiesVO properties)
		{
			_maxPage = properties.MaxPage;
			_currentPage = properties.InitialPage;
			_resetWhenExceedBoundary = properties.ResetWhenExceedBoundary;

			NextPageButton.onClick.AddListener(OnNextPage);
			PreviousPageButton.onClick.AddListener(OnPreviousPage);
			UpdatePageFlipVisuals();
		}

		/// <summary>
		/// Sets the page without raising PageChanged and without bounds checks.
		/// </summary>
		public void SetCurrentPage(int currentPage)
		{
			_currentPage = currentPage;
			UpdatePageFlipVisuals();
		}

		protected void OnNextPage()
		{
			_currentPage++;
			if (_currentPage > _maxPage)
			{
				// With max 3 and reset on, next from 3 gives 4 and then 1; with reset off it stays
				// 3.
				_currentPage = _resetWhenExceedBoundary ? 1 : _maxPage;
			}

			UpdatePageFlipVisuals();
			OnPageChanged();
		}

		protected void OnPreviousPage()
		{
			_currentPage--;
			if (_currentPage < 1)
			{
				_currentPage = _resetWhenExceedBoundary ? _maxPage : 1;
			}

			UpdatePageFlipVisuals();
			OnPageChanged();
		}

		protected void UpdatePageFlipVisuals()
		{
			PageCounter.Value = _currentPage;
			PageCounter.MaxValue = _maxPage;
			NextPageButton.gameObject.SetActive(_resetWhenExceedBoundary || _currentPage < _maxPage);
			PreviousPageButton.gameObject.SetActive(_resetWhenExceedBoundary || _currentPage > 1);
		}

		private void OnPageChanged()
		{
			if (PageChanged!= null)
			{
				PageChanged(_currentPage);
			}
		}

		public void Destroy()
		{
			NextPageButton.onClick.RemoveListener(OnNextPage);
			PreviousPageButton.onClick.RemoveListener(OnPreviousPage);
		}
	}
}
