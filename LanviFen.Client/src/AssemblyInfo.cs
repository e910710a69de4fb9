using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

[assembly: AssemblyTitle("Client")]
[assembly: AssemblyVersion("1.1.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("Solsatro")]
[assembly: AssemblyProduct("Client")]
[assembly: AssemblyCopyright("Copyright © Solsatro 2009")]

[assembly: NeutralResourcesLanguage("nl")]
[assembly: ComVisible(false)]
[assembly: CLSCompliant(true)]

#if (SNK)

[assembly: AssemblyKeyFileAttribute("client.snk")]
[assembly: AssemblyDelaySign(false)]

#endif
