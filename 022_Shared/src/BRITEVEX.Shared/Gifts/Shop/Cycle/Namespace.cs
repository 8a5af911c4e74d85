namespace BRITEVEX.Shared.Gifts.Shop.Cycle { }
