/*
 * Tracks the current page of a horizontally paged scroll view and runs callbacks when the page
 * changes. In each tuple, Item1 activates a page and Item2 deactivates it. The constructor
 * activates page 0, so the list must hold at least one entry. UpdateSize sets the page width to
 * the viewport width.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Info
{
	public class InfoPagingScrollBar : IScrollBar
	{
		readonly List<Tuple<Action, Action>> _toggle;
		int _scrollSize = 0;
		int _currentPage = 0;

		public int CurrentPage
		{
			get { return _currentPage; }
		}

		public InfoPagingScrollBar(List<Tuple<Action, Action>> toggle)
		{
			_toggle = toggle;
			_toggle[_currentPage].Item1();
		}

		public void UpdateSize(Size viewPortSize, Size contentSize)
		{
			_scrollSize = viewPortSize.Width;
		}

		public void UpdatePosition(Vector2D contentPosition)
		{
			var nextPage = GetPage(contentPosition);
			if (nextPage != _currentPage)
			{
				_toggle[_currentPage].Item2();
				_currentPage = nextPage;
				_toggle[_currentPage].Item1();
			}
		}

		/// <summary>
		/// With width 300, X = -480 gives 1.6 and rounds up to page 2, while X = -420 gives 1.4 and
		/// stays on page 1; the result is capped at the last page.
		/// </summary>
		public int GetPage(Vector2D contentPosition)
		{
			int dsp = (int)Math.Max(0.0f, -contentPosition.X);
			float clamp = ((float)dsp) / _scrollSize;
			int round = (int)clamp;
			int page = (int)Math.Min(round + (((clamp - round) > 0.5f) ? 1 : 0), _toggle.Count - 1);
			return page;
		}

		public Vector2D GetPageOffset(int page)
		{
			return new Vector2D(_scrollSize * page, 0);
		}

		void IScrollBar.Show()
		{

		}

		void IScrollBar.Hide()
		{

		}
	}
}
