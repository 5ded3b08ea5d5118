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
        ///   Looks up a localized string similar to Do you want to save the changes to the secure imaging layout?.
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
        
        /// <summary>
        ///   Looks up a localized string similar to Saving....
        /// </summary>
        internal static string strSaving {
            get { return ResourceManager.GetString("strSaving", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Secure ID entered is not valid..
        /// </summary>
        internal static string strInvalidSecureID {
            get { return ResourceManager.GetString("strInvalidSecureID", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Secure ID.
        /// </summary>
        internal static string strInvalidSecureIDHDR {
            get { return ResourceManager.GetString("strInvalidSecureIDHDR", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a Secure ID..
        /// </summary>
        internal static string strEnterValidSecureID {
            get { return ResourceManager.GetString("strEnterValidSecureID", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Secure ID.
        /// </summary>
        internal static string strNoSecureID {
            get { return ResourceManager.GetString("strNoSecureID", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string Error {
            get { return ResourceManager.GetString("Error", resourceCulture); }
        }
        
        internal static System.Drawing.Bitmap Save {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Save", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap Print {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Print", resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap secure_imaging {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("secure_imaging", resourceCulture))); }
        }
    }
}
