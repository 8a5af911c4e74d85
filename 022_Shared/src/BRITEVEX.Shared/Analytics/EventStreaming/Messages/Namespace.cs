namespace BRITEVEX.Shared.Analytics.EventStreaming.Messages { }
