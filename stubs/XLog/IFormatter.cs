// Stand-in for XLog's IFormatter (XLog logging library): turns an entry into a line of text.
namespace XLog
{
    public interface IFormatter
    {
        string Format(Entry entry);
    }
}
