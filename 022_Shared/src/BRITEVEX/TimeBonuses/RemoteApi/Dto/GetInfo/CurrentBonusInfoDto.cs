// The server's current-bonus part of the time bonuses' info is the first commit's
// BRITEVEX.Bonuses.API.Models.TimeBonus.CurrentBonusInfoDto (bonusTypeId, extra, ready).
global using CurrentBonusInfoDto = BRITEVEX.Bonuses.API.Models.TimeBonus.CurrentBonusInfoDto;
