// Namespace that slot components import (with `using`) but from which none of the built code takes a type
// yet: declared so the import resolves. Its types are added beside this file as callers need them.
namespace NewMinigameEngine.Slot { }
