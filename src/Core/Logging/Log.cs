/*
 * Declares three delegate types, each taking one string message: error, warning, debug.
 */
using System;

namespace Core.Logging
{
    public delegate void OnError(String msg);
    public delegate void OnWarn(String msg);
    public delegate void OnDebug(String msg);
}
