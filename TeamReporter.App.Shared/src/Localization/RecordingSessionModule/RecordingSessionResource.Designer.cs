namespace TeamReporter.App.Shared.Localization.RecordingSessionModule {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class RecordingSessionResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RecordingSessionResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TeamReporter.App.Shared.Localization.RecordingSessionModule.RecordingSessionResource", typeof(RecordingSessionResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CompressionRateLabel {
            get {
                return ResourceManager.GetString("CompressionRateLabel", resourceCulture);
            }
        }
        
        internal static string CompressionsLabel {
            get {
                return ResourceManager.GetString("CompressionsLabel", resourceCulture);
            }
        }
        
        internal static string HandPlacementLabel {
            get {
                return ResourceManager.GetString("HandPlacementLabel", resourceCulture);
            }
        }
        
        internal static string NoPerformancePopupButton {
            get {
                return ResourceManager.GetString("NoPerformancePopupButton", resourceCulture);
            }
        }
        
        internal static string NoPerformancePopupDescription {
            get {
                return ResourceManager.GetString("NoPerformancePopupDescription", resourceCulture);
            }
        }
        
        internal static string NoPerformancePopupTitle {
            get {
                return ResourceManager.GetString("NoPerformancePopupTitle", resourceCulture);
            }
        }
        
        internal static string SessionIsOverPopupButton {
            get {
                return ResourceManager.GetString("SessionIsOverPopupButton", resourceCulture);
            }
        }
        
        internal static string SessionIsOverPopupDescription {
            get {
                return ResourceManager.GetString("SessionIsOverPopupDescription", resourceCulture);
            }
        }
        
        internal static string SessionIsOverPopupTitle {
            get {
                return ResourceManager.GetString("SessionIsOverPopupTitle", resourceCulture);
            }
        }
        
        internal static string ShockLinkLabel {
            get {
                return ResourceManager.GetString("ShockLinkLabel", resourceCulture);
            }
        }
        
        internal static string VentilationsLabel {
            get {
                return ResourceManager.GetString("VentilationsLabel", resourceCulture);
            }
        }
    }
}
