/*
 * Resolves a single System.Memory assembly name, matched as the exact full string including
 * version and token, by loading System.Memory.dll from the INSTALLDIR directory; every other name
 * gets null.
 */
using QuadaVia.SecondChance.BrandingNS;
using System;
using System.IO;
using System.Reflection;

namespace Shared
{
    public class AssemblyBindingRedirect
    {
        public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name == "System.Memory, Version=4.0.1.0, Culture=neutral, PublicKeyToken=cc7b13ffcd2ddd51")
            {
                return Assembly.LoadFrom(Path.Combine(new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.INSTALLDIR), "System.Memory.dll"));
            }

            return null;
        }
    }
}
