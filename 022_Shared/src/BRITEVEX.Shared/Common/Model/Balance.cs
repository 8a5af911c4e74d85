/*
 * Keeps a shown balance that trails the real server balance by a pending delta, recomputed as real
 * minus delta. Silent methods move the real balance and delta without raising Changed, and
 * DecreaseDelta, SetRealBalance and UpdateBalance later recompute the shown value and raise
 * Changed with the old and new values. The assert helpers only log, so bad input still changes
 * state.
 */
using System;
using System.Diagnostics;
using Core;
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Balance;
using XLog;

namespace BRITEVEX.Shared.Common.Model
{
	public class Balance : IBalance
	{
		private static readonly Logger Log = LogManager.Default.GetLogger( "Balance" );

		private double _displayBalance;
		private double _realBalance;
		private double _delta;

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

		/// <summary>
		/// Example: with delta 20, a real balance of 100 gives shown 80 and Changed(old, 80).
		/// </summary>
		public void SetRealBalance( double realBalance )
		{
			Log.Debug( $"SetRealBalance (double realBalance = {realBalance:F2}). {PrintState()}" );
			var prevDisplayBalance = _displayBalance;
			_realBalance = realBalance;
			_displayBalance = _realBalance - _delta;
			AssertDisplayBalanceNotNegative();
			Changed( prevDisplayBalance, _displayBalance );
		}

		/// <summary>
		/// Subtracts from both real and shown balances, so the pending delta stays as is; this path
		/// does not check the shown balance for negatives.
		/// </summary>
		public void DecreaseBalance( double delta )
		{
			Log.Debug( $"DecreaseBalance(double delta = {delta:F2}). {PrintState()}" );
			AssertDeltaMoreThanZero( delta );
			var prevDisplayBalance = _displayBalance;
			_realBalance -= delta;
			_displayBalance -= delta;
			Changed( prevDisplayBalance, _displayBalance );
		}

		/// <summary>
		/// Adds to any pending delta rather than replacing it and leaves the shown balance alone.
		/// Example: shown 100, a call with 150 and 50 gives real 150, delta 50, and shown still
		/// 100.
		/// </summary>
		public void SetRealBalanceSilent( double realBalance, double delta )
		{
			Log.Debug( $"SetRealBalanceSilent(double realBalance = {realBalance:F2}, double delta = {delta:F2}). {PrintState()}" );
			AssertDeltaMoreThanZero( delta );
			_realBalance = realBalance;
			_delta += delta;
		}

		/// <summary>
		/// Moves only the real balance, so shown stops equalling real minus delta until a
		/// recomputing method runs.
		/// </summary>
		public void SetRealBalanceSilent( double realBalance )
		{
			Log.Debug( $"SetRealBalanceSilent(double realBalance = {realBalance:F2}). {PrintState()}" );
			_realBalance = realBalance;
		}

		/// <summary>
		/// Lowering both by the same amount leaves real minus delta unchanged.
		/// </summary>
		public void DecreaseRealBalanceAndDeltaSilent( double delta )
		{
			Log.Debug( $"DecreaseRealBalanceAndDeltaSilent(double delta = {delta:F2}). {PrintState()}" );
			AssertDeltaMoreThanZero( delta );
			AssertDecreasedDeltaNotNegative( delta );
			_realBalance -= delta;
			_delta -= delta;
		}

		/// <summary>
		/// The old value for Changed is computed as real minus delta rather than read from the
		/// field. Example: real 150, delta 50, DecreaseDelta(20) gives delta 30, shown 120, and
		/// Changed(100, 120).
		/// </summary>
		public void DecreaseDelta( double delta )
		{
			Log.Debug( $"DecreaseDelta(double delta = {delta:F2}). {PrintState()}" );
			AssertDeltaMoreThanZero( delta );
			AssertDecreasedDeltaNotNegative( delta );
			var prevDisplayBalance = _realBalance - _delta;
			_delta -= delta;
			_displayBalance = _realBalance - _delta;
			AssertDisplayBalanceNotNegative();
			Changed( prevDisplayBalance, _displayBalance );
		}

		/// <summary>
		/// A leftover delta only warns, breaking into an attached debugger, and the shown balance
		/// is still recomputed with it.
		/// </summary>
		public void UpdateBalance()
		{
			Log.Debug( $"UpdateBalance(). {PrintState()}" );
			AssertCurrentDeltaIsZero( "UpdateBalance: _delta > 0.0" );
			var prevDisplayBalance = _displayBalance;
			_displayBalance = _realBalance - _delta;
			AssertDisplayBalanceNotNegative();
			Changed( prevDisplayBalance, _displayBalance );
		}

		/// <summary>
		/// The shown balance jumps to the real balance with no Changed event.
		/// </summary>
		public void ResetDeltaSilent()
		{
			Log.Debug( $"ResetDeltaSilent(). {PrintState()}" );
			_delta = 0.0;
			_displayBalance = _realBalance - _delta;
			AssertDisplayBalanceNotNegative();
		}

		[Obsolete( "Use SetRealBalance instead" )]
		public void SetBalanceInMachinesCheat( double balance )
		{
			Log.Debug( $"SetBalanceInMachinesCheat(double balance = {balance:F2})" );
			SetRealBalance( balance );
		}

		#endregion

		#region Events

		/// <summary>
		/// Empty default handlers let the methods raise the events without a null check.
		/// </summary>
		public event Action<double, double> Changed = ( b, c ) => { };
		public event Action Updated = () => { };

		#endregion

		#region Assets

		/// <summary>
		/// Logs when delta is zero within IsInsignificant tolerance or negative.
		/// </summary>
		private void AssertDeltaMoreThanZero( double delta )
		{
			if( delta.IsInsignificant() || delta < 0.0 )
			{
				var message = $"delta = {delta} <= 0.0";
				Log.Error( message );
			}
		}

		private void AssertDecreasedDeltaNotNegative( double delta )
		{
			var assertResult = _delta - delta;
			if( !assertResult.IsInsignificant() && assertResult < 0.0 )
			{
				var message = $"_delta - delta = {_delta - delta} < 0.0";
				Log.Error( message );
			}
		}

		private void AssertCurrentDeltaIsZero( string assertFailMessage )
		{
			if( !_delta.IsInsignificant() )
			{
				if( Debugger.IsAttached )
					Debugger.Break();
				Log.Warn( assertFailMessage );
			}
		}

		private void AssertDisplayBalanceNotNegative()
		{
			if( !_displayBalance.IsInsignificant() && _displayBalance < 0.0 )
			{
				var message = $"DisplayBalance = {_displayBalance} < 0.0";
				Log.Error( message );
			}
		}

		private string PrintState()
		{
			return $"Delta = {_delta:F2}, RealBalance = {_realBalance:F2}, DisplayBalance = {_displayBalance:F2}";
		}

		[Conditional( "DEBUG" )]
		void Throw( string message )
		{
			if( Debugger.IsAttached )
				Debugger.Break();
			throw new BalanceDesyncException( message );
		}

		[Conditional( "DEV_BUILD" )]
		void OnUpdated()
		{
			Updated();
		}

		#endregion
	}
}
