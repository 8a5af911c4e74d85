/*
 * Keeps a view's gems balance label in step with the second-currency balance service, and opens
 * the gems page when the label is tapped. On initialization it writes the current Gems balance. It
 * then subscribes to the view's click event and the service's balance-changed event. Disposal
 * removes both handlers, so neither source keeps calling this presenter afterwards. Balances
 * arrive as doubles and are cut to whole numbers before being formatted for display.
 */
#region using

using System.Threading.Tasks;
using Core.Utils;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.SecondCurrency.API.Enum;
using BRITEVEX.Viper.Extensions.GemsBalance.View;

#endregion

namespace BRITEVEX.Viper.Extensions.GemsBalance.Presenter
{
	public class GemsBalancePresenter: PresenterBase
	{
		private readonly IGemsBalanceView _gemsBalanceView;

		private readonly ISecondCurrencyBalanceService _balanceService;

		private readonly ICommandFactory _commandFactory;

		private readonly ControllerBase _controller;

		#region .ctor

		public GemsBalancePresenter( IGemsBalanceView gemsBalanceView, ISecondCurrencyBalanceService balanceService, ICommandFactory commandFactory, ControllerBase controller )
		{
			_gemsBalanceView = gemsBalanceView;
			_balanceService = balanceService;
			_commandFactory = commandFactory;
			_controller = controller;
		}

		#endregion

		protected override Task OnInitialize()
		{
			var gemsBalance = _balanceService.GetCurrencyBalance( CurrencyId.Gems );

			SetGemsBalance( gemsBalance );

			_gemsBalanceView.BalanceClick += OnGemsBalanceClicked;

			_balanceService.OnBalanceChanged += OnGemsBalanceChanged;

			return TaskUtils.CompletedTask;
		}

		protected override void OnDispose()
		{
			_gemsBalanceView.BalanceClick -= OnGemsBalanceClicked;

			_balanceService.OnBalanceChanged -= OnGemsBalanceChanged;
		}

		private void SetGemsBalance( double balance )
		{
			// The cast truncates toward zero: 1234.9 becomes 1234 and -0.7 becomes 0 before
			// formatting.
			var balanceStr = ( ( long ) balance ).ToCommaSeparatedString();
			_gemsBalanceView.SetBalance( balanceStr );
		}

		#region EventsHandling

		private void OnGemsBalanceChanged( double balance, CurrencyId currencyId, BalanceUpdateType balanceUpdateType )
		{
			// The event carries a currency id, so changes to currencies other than Gems are
			// ignored here.
			if ( currencyId == CurrencyId.Gems )
			{
				SetGemsBalance( balance );
			}
		}

		private void OnGemsBalanceClicked()
		{
			// Without a controller to run the command against, taps do nothing.
			if ( _controller == null )
			{
				return;
			}

			// The command is fetched from the factory on each tap and tagged with the
			// balance-button transaction source.
			_commandFactory.Get< IOpenGemsPageCommand >().Execute( _controller, TransactionSourceType.SecondCurrencyBalanceButton, "" );
		}

		#endregion
	}
}
