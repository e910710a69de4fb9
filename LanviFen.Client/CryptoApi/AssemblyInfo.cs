using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Plugin.CryptoApi")]
[assembly: AssemblyVersion("1.1.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("Solsatro")]
[assembly: AssemblyProduct("Client")]
[assembly: AssemblyCopyright("Copyright © Solsatro 2009")]

[assembly: ComVisible(false)]
[assembly: CLSCompliant(true)]
