// Stand-in for the DevExpress WinForms controls (see README): not the vendor's library.
using System.Reflection;

[assembly: AssemblyTitle("DevExpress stand-in")]
[assembly: AssemblyVersion("1.0.0.0")]
