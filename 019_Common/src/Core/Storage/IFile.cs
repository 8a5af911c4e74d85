/*
 * File abstraction covering existence, size, path, last write time, opening by mode and deletion.
 */
using System;
using System.IO;

namespace Core.Storage
{
    public interface IFile
    {
        bool Exists { get; }

        long Size { get; }

        string Path { get; }

        DateTime LastWriteTime { get; }

        Stream Open(XFileMode mode);

        void Delete();
    }
}
