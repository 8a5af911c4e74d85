namespace ReelsEngine.BaseGame.SlotMachines.Models { }
