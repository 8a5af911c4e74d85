// Stand-in for XLog's ILogStorage (XLog logging library): a target that keeps logs and hands back the last ones.
using System.Collections.Generic;

namespace XLog
{
    public interface ILogStorage
    {
        IEnumerable<byte[]> GetLastLogs(int count);
    }
}
