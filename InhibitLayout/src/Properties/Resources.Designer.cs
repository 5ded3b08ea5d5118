namespace Garderio.Workbench.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Garderio.Workbench.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to save the changes to the inhibit layout?.
        /// </summary>
        internal static string strSaveChangesQuestion {
            get { return ResourceManager.GetString("strSaveChangesQuestion", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Changes.
        /// </summary>
        internal static string strSaveChanges {
            get { return ResourceManager.GetString("strSaveChanges", resourceCulture); }
        }
        
        internal static System.Drawing.Bitmap Save {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Save", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap InhibitPanel {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("InhibitPanel", resourceCulture))); }
        }
    }
}
