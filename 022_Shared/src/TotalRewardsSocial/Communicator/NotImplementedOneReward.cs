/*
 * Implements IOneReward with nothing behind it: status 1 with zero points, every operation
 * returning TaskUtils.CompletedTask without using its arguments, and a popup close that does
 * nothing.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;

namespace BRITEVEX.Shared.TotalRewardsSocial.Communicator
{
	public class NotImplementedOneReward : IOneReward
	{
		public int StatusId {
			get {
				return 1;
			}
		}

		public double StatusPoints {
			get {
				return 0.0;
			}
		}

		public double LevelUpStatusPoints {
			get {
				return 0.0;
			}
		}

		/// <summary>
		/// Starts with an empty handler and is never raised by this class.
		/// </summary>
		public event Action<int, int> StatusChanged = delegate
		{
		};

		public Task Initialize(string oneRewardUrl, string appKey, string userId, string sessionId, string currency, System.Threading.CancellationToken token) {
			return TaskUtils.CompletedTask;
		}

		public Task Update(System.Threading.CancellationToken token) {
			return TaskUtils.CompletedTask;
		}

		public Task ShowPopup(System.Threading.CancellationToken token) {
			return TaskUtils.CompletedTask;
		}

		public void ClosePopup() {
		}
	}
}
