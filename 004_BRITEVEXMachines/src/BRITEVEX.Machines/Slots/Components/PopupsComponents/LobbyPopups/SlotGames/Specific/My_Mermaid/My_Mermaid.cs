namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups.SlotGames.Specific.My_Mermaid { }
