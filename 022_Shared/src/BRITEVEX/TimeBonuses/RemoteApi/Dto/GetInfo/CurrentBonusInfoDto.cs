global using CurrentBonusInfoDto = BRITEVEX.Bonuses.API.Models.TimeBonus.CurrentBonusInfoDto;
