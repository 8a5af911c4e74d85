namespace NewMinigameEngine.Slot { }
