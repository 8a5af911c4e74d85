// Imported (using NewMinigameEngine.Views.Rows) by MiniGame306's FinishPopup without using any type of it.
namespace NewMinigameEngine.Views.Rows { }
