using System;

namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// One status line of a card test.
    /// </summary>
    public class ECardTestEventArgs : EventArgs
    {
        public ECardTestEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
