// Imported (using BRITEVEX.Etc) by MiniGame314's MiniGame without using any type of it.
namespace BRITEVEX.Etc { }
