/*
 * Connects an IPaginator to back and next buttons. Button clicks move the paginator, and every
 * change of its current item raises SwitchClicked with the new item. Each change also chooses,
 * through the supplied callbacks, which buttons to show. That button state is set once in the
 * constructor and again after every change.
 */
using System;
using Evtero.Scene.V3.Widgets;

namespace SYDENOR.Common.Utils
{
	public class PaginatorComponent<T>
	{
		private readonly IPaginator<T> _paginator;

		private readonly Action _showBackBtn;

		private readonly Action _showNextBtn;

		private readonly Action _showAllBtns;

		public event Action<T> SwitchClicked;

		public PaginatorComponent(IPaginator<T> paginator, ButtonNode arrowBack, ButtonNode arrowNext, Action showBackBtn, Action showNextBtn, Action showAllBtns)
		{
			// The empty handler lets SwitchClicked be invoked without a null check.
			SwitchClicked = delegate
			{
			};
			_paginator = paginator;
			_showBackBtn = showBackBtn;
			_showNextBtn = showNextBtn;
			_showAllBtns = showAllBtns;
			_paginator.CurrentChanged += OnCurrentChanged;
			arrowNext.Clicked += MoveForward;
			arrowBack.Clicked += MoveBackwards;
			UpdateArrowState();
		}

		private void OnCurrentChanged()
		{
			SwitchClicked(_paginator.Current);
			UpdateArrowState();
		}

		public T CurrentViewModel => _paginator.Current;

		private void UpdateArrowState()
		{
			// At the last item only the back callback runs, at the first item only the next
			// callback, and in between the callback for both.
			if (!_paginator.CanMoveForward)
			{
				_showBackBtn();
			}
			else if (!_paginator.CanMoveBackwards)
			{
				_showNextBtn();
			}
			else
			{
				_showAllBtns();
			}
		}

		private void MoveForward()
		{
			// The guard makes clicks at either end do nothing, since ListPaginator throws on a
			// move it can't make.
			if (_paginator.CanMoveForward)
			{
				_paginator.MoveForward();
			}
		}

		private void MoveBackwards()
		{
			if (_paginator.CanMoveBackwards)
			{
				_paginator.MoveBackwards();
			}
		}
	}
}
