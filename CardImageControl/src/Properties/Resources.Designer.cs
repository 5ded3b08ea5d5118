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
        ///   Looks up a localized string similar to Text Item.
        /// </summary>
        internal static string TextItem {
            get { return ResourceManager.GetString("TextItem", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Files.
        /// </summary>
        internal static string ImageFiles {
            get { return ResourceManager.GetString("ImageFiles", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Files.
        /// </summary>
        internal static string AllFiles {
            get { return ResourceManager.GetString("AllFiles", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected file is not an image format that can be used as a logo..
        /// </summary>
        internal static string UnsupportedImageError {
            get { return ResourceManager.GetString("UnsupportedImageError", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Image.
        /// </summary>
        internal static string InvalidImage {
            get { return ResourceManager.GetString("InvalidImage", resourceCulture); }
        }
    }
}
