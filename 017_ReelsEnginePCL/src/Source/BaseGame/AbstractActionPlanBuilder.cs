/*
 * Declares an empty abstract base class whose constructor only subclasses can call.
 */
namespace ReelsEngine.BaseGame
{
    public abstract class AbstractActionPlanBuilder
    {
        protected AbstractActionPlanBuilder()
        {

        }
    }
}
