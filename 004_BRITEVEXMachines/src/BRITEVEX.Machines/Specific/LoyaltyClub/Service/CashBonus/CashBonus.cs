namespace BRITEVEX.Machines.Specific.LoyaltyClub.Service.CashBonus { }
