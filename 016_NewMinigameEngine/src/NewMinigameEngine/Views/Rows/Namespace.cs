namespace NewMinigameEngine.Views.Rows { }
