/*
 * Pairs an outgoing SendCall with a Call event whose handler takes a path and a data string and
 * returns a string.
 */
using System;

namespace BRITEVEX.Contracts.Common
{
    public interface IAutomationAPI
    {
        event Func<string, string, string> Call; 
        string SendCall(string path, string data);
    }
}
