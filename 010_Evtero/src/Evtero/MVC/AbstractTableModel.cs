/*
 * Adds no members; it is an empty abstract subclass of the MVC AbstractModel.
 */
namespace Evtero.MVC
{
    public abstract class AbstractTableModel : AbstractModel
    {
    }
}
