using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("12.4.1.0")]
