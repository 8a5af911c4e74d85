/*
 * Shows one debug line that describes the messaging connection: the constructor registers a line
 * whose content comes from CreateLine, and Dispose removes it. CreateLine shows a disabled service
 * in warning color; otherwise it shows the protocol name, WS or WSS, the state and the latency,
 * colored by state.
 */
using Messaging;
using SYDENOR.Common.DebugInfo;
using BRITEVEX.Messaging;

namespace BRITEVEX.Arena.Dev
{
	public class DebugMessagingService : IDebugService
	{
	    private const string WebSocketsProtocol = "WS";
        private const string WebSocketsSecuredProtocol = "WSS";
	    private readonly IRenvatraMessagingService _messagingService;
	    private readonly IDebugDisplay _debugDisplay;
	    private readonly CustomDebugLine _debugLine;
        
        public DebugMessagingService(IRenvatraMessagingService messagingService, IDebugDisplay debugDisplay)
	    {
            _messagingService = messagingService;
	        _debugDisplay = debugDisplay;
	        _debugLine = new CustomDebugLine(55,
	            CreateLine, 1);
            _debugDisplay.AddLine(_debugLine);
        }

	    private LineWithColor CreateLine(float dt, DebugColors debugColors)
	    {
            // Checked first, so a disabled service shows no state, protocol or latency.
            if (!_messagingService.IsEnabled) return new LineWithColor("Messaging [Disabled]", debugColors.WarningColor);
	        Evtero.Color stateDebugColor;
	        // Connected is info; Connecting, Disconnecting, Disconnected and
	        // TechnicalDisconnection are warning; ConnectionFailed, Uninitialized and any other
	        // state are critical.
	        switch (_messagingService.State)
	        {
                case MessagingState.Connected:
	            {
                    stateDebugColor = debugColors.InfoColor;
	                break;
	            }
                case MessagingState.ConnectionFailed:
                case MessagingState.Uninitialized:
	            {
                    stateDebugColor = debugColors.CriticalColor;
	                break;
	            }
	            case MessagingState.Connecting:
	            case MessagingState.Disconnecting:
	            case MessagingState.Disconnected:
                case MessagingState.TechnicalDisconnection:
	            {
	                stateDebugColor = debugColors.WarningColor;
	                break;
	            }
	            default:
	            {
	                stateDebugColor = debugColors.CriticalColor;
	                break;
	            }
	        }

	        var latency = _messagingService.Latency;
	        var protocol = _messagingService.IsSecureConnection ? WebSocketsSecuredProtocol : WebSocketsProtocol;
           
            // Without a latency value the latency bracket is left out; otherwise milliseconds are
            // truncated, so 42.9 ms shows 42 and anything under 1 ms shows --.
            if (latency != null)
	        {
	            var latencyInMilliseconds = (int)latency.Value.TotalMilliseconds;
	            var latencyStr = latencyInMilliseconds > 0 ? latencyInMilliseconds.ToString() : "--";
	            // Example text: Messaging [name][WSS][Connected][42 ms], where name is the
	            // service's ProtocolName.
	            return new LineWithColor($"Messaging [{_messagingService.ProtocolName}][{protocol}][{_messagingService.State.ToString()}][{latencyStr} ms]",
	                stateDebugColor);
	        }

	        return new LineWithColor($"Messaging [{_messagingService.ProtocolName}][{protocol}][{_messagingService.State.ToString()}]", stateDebugColor);
	    }

	    public void Dispose()
		{
            _debugDisplay.RemoveLine(_debugLine);
		}
	}
}
