// Stand-in for XLog's Target (XLog logging library): where entries are written.
namespace XLog
{
    public abstract class Target
    {
        protected Target(IFormatter formatter)
        {
            Formatter = formatter;
        }

        public IFormatter Formatter { get; }

        public virtual void Write(Entry entry, IFormatter formatter)
        {
            IFormatter f = Formatter ?? formatter;
            Write(f != null ? f.Format(entry) : LevelNames.Format(entry));
        }

        public abstract void Write(string content);

        public virtual void Flush()
        {
        }
    }
}
