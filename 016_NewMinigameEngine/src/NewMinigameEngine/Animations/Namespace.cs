namespace NewMinigameEngine.Animations { }
