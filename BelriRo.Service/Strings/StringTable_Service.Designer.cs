namespace BelriRo.Service.Strings {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringTable_Service {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringTable_Service() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelriRo.Service.Strings.StringTable_Service", typeof(StringTable_Service).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Error_InvalidSection {
            get {
                return ResourceManager.GetString("Error_InvalidSection", resourceCulture);
            }
        }
        
        internal static string TipInfo_InvalidSection {
            get {
                return ResourceManager.GetString("TipInfo_InvalidSection", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateSection {
            get {
                return ResourceManager.GetString("Error_DuplicateSection", resourceCulture);
            }
        }
        
        internal static string TipInfo_DuplicateSection {
            get {
                return ResourceManager.GetString("TipInfo_DuplicateSection", resourceCulture);
            }
        }
        
        internal static string Error_InvalidKey {
            get {
                return ResourceManager.GetString("Error_InvalidKey", resourceCulture);
            }
        }
        
        internal static string TipInfo_InvalidKey {
            get {
                return ResourceManager.GetString("TipInfo_InvalidKey", resourceCulture);
            }
        }
        
        internal static string Error_DuplicateKey {
            get {
                return ResourceManager.GetString("Error_DuplicateKey", resourceCulture);
            }
        }
        
        internal static string TipInfo_DuplicateKey {
            get {
                return ResourceManager.GetString("TipInfo_DuplicateKey", resourceCulture);
            }
        }
        
        internal static string Error_ProxyFileNotFound {
            get {
                return ResourceManager.GetString("Error_ProxyFileNotFound", resourceCulture);
            }
        }
        
        internal static string Error_FileNotFound {
            get {
                return ResourceManager.GetString("Error_FileNotFound", resourceCulture);
            }
        }
        
        internal static string TipInfo_DefaultSetup {
            get {
                return ResourceManager.GetString("TipInfo_DefaultSetup", resourceCulture);
            }
        }
        
        internal static string Error_InvalidIPAddress {
            get {
                return ResourceManager.GetString("Error_InvalidIPAddress", resourceCulture);
            }
        }
        
        internal static string Error_SpecKeyDES {
            get {
                return ResourceManager.GetString("Error_SpecKeyDES", resourceCulture);
            }
        }
        
        internal static string Error_Internal {
            get {
                return ResourceManager.GetString("Error_Internal", resourceCulture);
            }
        }
        
        internal static string TipInfo_ErrorCode {
            get {
                return ResourceManager.GetString("TipInfo_ErrorCode", resourceCulture);
            }
        }
    }
}
