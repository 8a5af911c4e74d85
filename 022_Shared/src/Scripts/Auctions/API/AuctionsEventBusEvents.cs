using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BRITEVEX.Auctions.API
{
	/// <summary>
	/// Constants to be used when sending analytics events to evenbus
	/// </summary>
	[ExcludeFromCodeCoverage]
	[UsedImplicitly]
	public class AuctionsEventBusEvents
	{
		public const string Auctions = "Auctions";
		/// <summary>
		/// Provides meta-data for the event registration. The parameters are AuctionsLobbyIconParameters
		/// </summary>
		public const string OpenMainScreen = "OpenMainScreen";
		/// <summary>
		/// Initiates the flow triggering in C# the animation in the Unity shortcut icon
		/// </summary>
		public const string TriggerLobbyIconFlow = "TriggerLobbyIconFlow";
		/// <summary>
		/// Initiates the flow of the Unity shortcut icon becoming ready to receive it's users
		/// </summary>
		public const string ActivateLobbyIcon = "ActivateLobbyIcon";
		/// <summary>
		/// Initiates the flow of the Unity shortcut icon transitioning to non-interactive state (green)
		/// </summary>
		public const string DeactivateLobbyIcon = "DeactivateLobbyIcon";
		/// <summary>
		/// Open the player inventory of this Auction
		/// </summary>
		public const string ShowInventory = "ShowInventory";
		/// <summary>
		/// Open the info screen of this Auction
		/// </summary>
		public const string ShowInfoScreen = "ShowInfoScreen";
	}
}
