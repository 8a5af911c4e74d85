// Stand-in for XLog's ConsoleTarget (XLog logging library): writes each line to standard output.
using System;

namespace XLog
{
    public class ConsoleTarget : Target
    {
        public ConsoleTarget(IFormatter formatter = null)
            : base(formatter)
        {
        }

        public override void Write(string content)
        {
            Console.WriteLine(content);
        }
    }
}
