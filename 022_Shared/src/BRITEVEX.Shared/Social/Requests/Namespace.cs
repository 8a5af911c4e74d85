namespace BRITEVEX.Shared.Social.Requests { }
