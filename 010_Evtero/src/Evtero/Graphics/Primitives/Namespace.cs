// Evtero.Graphics.Primitives: the win-line data builders and BaseActionPlanBuilder import it but take no type from it. Declared so those imports resolve.
namespace Evtero.Graphics.Primitives { }
