/*
 * Sends the screen log only when the gamer-settings flag HasSentScreenInfo is false, and then sets
 * the flag so later runs skip the send.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Analytics;

namespace BRITEVEX.Arena.Load.Extenders
{
	public class ScreenInfoExtender : TaskResultNodeBase
	{
		private readonly IGamerSettings _gamerSettings;
		private readonly IScreenLogSender _screenLogSender;

		public ScreenInfoExtender(IGamerSettings gamerSettings, 
			                      IScreenLogSender screenLogSender)
		{
			_gamerSettings = gamerSettings;
			_screenLogSender = screenLogSender;
		}

		public override Task Execute()
		{
            SendLogOnce();

			return Task.FromResult(Task.CompletedTask);
		}
        
		private void SendLogOnce()
		{
			if (!_gamerSettings.HasSentScreenInfo.Value)
			{
				_screenLogSender.Send();
				// The flag is set only after Send returns. If Send throws, the flag stays false
				// and the next run tries again.
				_gamerSettings.HasSentScreenInfo.Value = true;	
			}
		}
	}
}
