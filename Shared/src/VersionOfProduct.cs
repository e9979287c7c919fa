using System;
using System.Reflection;

namespace Shared
{
    /// <summary>
    /// Version of the running product: the assembly version that the build stamps on every part.
    /// </summary>
    public class VersionOfProduct
    {
        public Version GetVersionOfProduct()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
