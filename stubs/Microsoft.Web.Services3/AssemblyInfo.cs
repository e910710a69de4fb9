// Stand-in for Microsoft WSE 3.0 (Microsoft.Web.Services3.dll): assembly identity.
using System.Reflection;

[assembly: AssemblyTitle("Microsoft.Web.Services3 (stand-in)")]
[assembly: AssemblyVersion("3.0.0.0")]
