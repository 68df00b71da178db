using System;

namespace DrataZa.RestAPIs
{
    /// <summary>
    /// Controls whether a properties in models are writable via IPC
    /// </summary>
    public class IpcWritableAttribute : Attribute
    {
    }
}
