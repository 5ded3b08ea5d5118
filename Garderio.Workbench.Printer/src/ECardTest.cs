 
/*
 * Declares a callback signature whose handlers receive an ECardTestEventArgs argument.
 */
namespace Garderio.Workbench.Printer
{
    public delegate void ECardTestEventHandler(ECardTestEventArgs e);
}
