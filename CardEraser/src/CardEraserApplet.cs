using System.ComponentModel;
using System.Reflection;
using ELBETO.RibbonApp;

namespace Garderio.Workbench
{
    /// <summary>
    /// The CardEraser applet: nothing in the program says what it does, so it has only its name and icon.
    /// </summary>
    public class CardEraserApplet : RibbonAppletForm
    {
        public CardEraserApplet()
        {
            new ComponentResourceManager(typeof(CardEraserApplet)).ApplyResources(this, "$this");
        }

        public override string AssemblyName
        {
            get
            {
                if (!DesignMode)
                    return Assembly.GetExecutingAssembly().GetName().Name;

                return string.Empty;
            }
        }
    }
}
