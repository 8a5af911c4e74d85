/*
 * An immutable pair of a dense component number and its name; ToString gives name#number, for
 * example pos#2.
 */
namespace Evtero.Entities
{
    public sealed class Index
    {
        internal Index(int value, string name)
        {
            Value = value;
            Name = name;
        }

        public int Value { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name + "#" + Value;
        }
    }
}
