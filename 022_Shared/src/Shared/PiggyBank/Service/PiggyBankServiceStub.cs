/*
 * Implements IPiggyBankService with fixed answers and no persisted state. Every "shown" flag
 * reports true and the bank never reports full. Nothing in this class raises GoalReached or
 * FullStateChanged. Initialization and refresh calls finish at once. Asking for a payment token
 * always throws InvalidOperationException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.PiggyBank.Service
{
	public class PiggyBankServiceStub : IPiggyBankService
	{
		/// <summary>
		/// Starting from an empty delegate lets these be invoked without a null check even when
		/// nobody has subscribed.
		/// </summary>
		public event Action<double> GoalReached = delegate { };
		public event Action<bool> FullStateChanged = delegate { };

		public bool IsPiggyBankPopupShown
		{
			get { return true; }
		}

		public bool IsPiggyBankInfoTooltipShown
		{
			get { return true; }
		}

		public bool IsPiggyBankCapTooltipShown
		{
			get { return true; }
		}

		public bool IsPiggyBankFull
		{
			get { return false; }
		}

		public void Initialize()
		{
		}

		public Task CompleteInitialize()
		{
			return TaskUtils.CompletedTask;
		}

		public Task MarkPiggyBankPopupShown(IViewContext viewContext, CancellationToken stopToken)
		{
			return TaskUtils.CompletedTask;
		}

		public void MarkPiggyBankInfoTooltipShown()
		{
		}

		public void MarkPiggyBankCapTooltipShown()
		{
		}

		public Task RefreshPiggyBank()
		{
			return TaskUtils.CompletedTask;
		}

		public Task<string> GetPiggyBankPaymentToken()
		{
			throw new InvalidOperationException();
		}
	}
}
