namespace Garderio.Workbench.Properties {
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Garderio.Workbench.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AppletName {
            get {
                return ResourceManager.GetString("AppletName", resourceCulture);
            }
        }
        
        internal static string ErrorPreviewingFile {
            get {
                return ResourceManager.GetString("ErrorPreviewingFile", resourceCulture);
            }
        }
        
        internal static string NoPreviewImage {
            get {
                return ResourceManager.GetString("NoPreviewImage", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Open_Folder {
            get {
                object obj = ResourceManager.GetObject("Open Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string OpenFileDialogFilter {
            get {
                return ResourceManager.GetString("OpenFileDialogFilter", resourceCulture);
            }
        }
        
        internal static string PageXofY {
            get {
                return ResourceManager.GetString("PageXofY", resourceCulture);
            }
        }
        
        internal static string PrintViewer {
            get {
                return ResourceManager.GetString("PrintViewer", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap prn_viewer {
            get {
                object obj = ResourceManager.GetObject("prn_viewer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
