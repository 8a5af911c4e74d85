/*
 * Holds four public Int32 constants for the ezXml namespace.
 */
using System;

namespace ezXml
{
  public class NativeConstants
  {
    public const Int32 EZXML_BUFSIZE = 1024;
    public const Int32 EZXML_NAMEM   = 128;
    public const Int32 EZXML_TXTM    = 64;
    public const Int32 EZXML_DUP     = 32;
  }
}
