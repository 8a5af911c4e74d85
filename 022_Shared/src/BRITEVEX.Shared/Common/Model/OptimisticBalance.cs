using System;
using System.Diagnostics;
using BRITEVEX.Contracts.Balance;

namespace BRITEVEX.Shared.Common.Model
{
	public class OptimisticBalance : IBalance
	{
		#region Fields

		private double _displayBalance;
		private double _realBalance;
		private double _delta;

		#endregion

		#region Property

		/// <summary>
		/// Баланс отображенный клиенту с учетом баланса с ответа конечного сервера + оптимистичного подсчета похожих в ходе раскладки на стадии сессии
		/// </summary>
		public double DisplayBalance
		{
			get { return _displayBalance; }
		}

		/// <summary>
		/// Серверный баланс обновлённый на момент последней синхронизации с ответа конечного сервера
		/// </summary>
		public double RealBalance
		{
			get { return _realBalance; }
		}

		/// <summary>
		/// Разница между DisplayBalance и RealBalance. Положительный delta говорит о том, что RealBalance больше чем DisplayBalance. Нужен для того, чтобы не слишком быстро увеличивать DisplayBalance до RealBalance.
		/// </summary>
		public double Delta
		{
			get { return _delta; }
		}

		#endregion

		#region Methods

		public void SetRealBalance( double realBalance )
		{
			var prevDisplayBalance = _displayBalance;
			_realBalance = realBalance;
			_displayBalance = realBalance;
			Changed( prevDisplayBalance, _displayBalance );
		}

		public void DecreaseBalance( double delta )
		{
			var prevDisplayBalance = _displayBalance;
			_realBalance -= delta;
			_displayBalance -= delta;
			Changed( prevDisplayBalance, _displayBalance );
		}

		public void SetRealBalanceSilent( double realBalance, double delta )
		{
			_realBalance = realBalance;
			_delta = delta;
		}

		public void SetRealBalanceSilent( double realBalance )
		{
			_realBalance = realBalance;
		}

		public void DecreaseRealBalanceAndDeltaSilent( double delta )
		{
			_realBalance -= delta;
			_delta -= delta;
		}

		public void DecreaseDelta( double delta )
		{
			var prevDisplayBalance = _displayBalance;
			_delta -= delta;
			_displayBalance += delta;
			Changed( prevDisplayBalance, _displayBalance );
		}

		public void UpdateBalance() { }

		public void ResetDeltaSilent()
		{
			_delta = 0.0;
		}

		#endregion

		#region Events

		public event Action<double, double> Changed = ( b, c ) => { };
		public event Action Updated = () => { };

		#endregion

		#region Assets

		[Conditional( "DEV_BUILD" )]
		private void OnUpdated() { }

		[Obsolete]
		public void SetBalanceInMachinesCheat( double balance )
		{
			SetRealBalance( balance );
		}

		#endregion
	}
}
