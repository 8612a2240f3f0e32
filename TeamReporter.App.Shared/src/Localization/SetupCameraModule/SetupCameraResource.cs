/*
 * Exposes localized strings as static properties, each reading one fixed key from an embedded
 * resource set through a single ResourceManager that is created on first use. Every property
 * passes the shared resourceCulture to GetString, so assigning Culture redirects all later
 * lookups, and leaving it null lets the calling thread's CurrentUICulture decide. The strings
 * themselves are not cached here; each read goes back to the manager.
 */
namespace TeamReporter.App.Shared.Localization.SetupCameraModule {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SetupCameraResource {
        
        /// <summary>
        /// Null until the ResourceManager getter first runs, then reused for the life of the
        /// process by every property below.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Shared by every property; null means each GetString call uses the current thread's
        /// CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal, so code outside the assembly cannot create instances; every member is static,
        /// so an instance would carry no state anyway.
        /// </summary>
        internal SetupCameraResource() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Builds the manager on first use only. If two threads both see null, each
                // constructs one and the later assignment is kept; both load the same embedded
                // resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the embedded resource's manifest name; if it does
                    // not, the first GetString throws MissingManifestResourceException rather than
                    // returning a string.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TeamReporter.App.Shared.Localization.SetupCameraModule.SetupCameraResource", typeof(SetupCameraResource).Assembly);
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
            // The field is static, so a value set here applies to every thread that reads these
            // properties until it is set back to null.
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AdviceLabel {
            get {
                // GetString walks the culture fallback chain, for example fr-CA, then fr, then the
                // neutral resources, and returns null if the key is in none of them.
                return ResourceManager.GetString("AdviceLabel", resourceCulture);
            }
        }
        
        internal static string AnalysingResultsLabel {
            get {
                return ResourceManager.GetString("AnalysingResultsLabel", resourceCulture);
            }
        }
        
        internal static string ChangeDirectionLabel {
            get {
                return ResourceManager.GetString("ChangeDirectionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is compared case-sensitively and letter for letter with the resource entry's
        /// name, so the two must be renamed together.
        /// </summary>
        internal static string DiscardHPCPRAssessmentDescription {
            get {
                return ResourceManager.GetString("DiscardHPCPRAssessmentDescription", resourceCulture);
            }
        }
        
        internal static string DiscardHPCPRAssessmentTitle {
            get {
                return ResourceManager.GetString("DiscardHPCPRAssessmentTitle", resourceCulture);
            }
        }
        
        internal static string DiscardSessionDialogCancelButton {
            get {
                return ResourceManager.GetString("DiscardSessionDialogCancelButton", resourceCulture);
            }
        }
        
        internal static string DiscardSessionDialogDescription {
            get {
                return ResourceManager.GetString("DiscardSessionDialogDescription", resourceCulture);
            }
        }
        
        internal static string DiscardSessionDialogDiscardButton {
            get {
                return ResourceManager.GetString("DiscardSessionDialogDiscardButton", resourceCulture);
            }
        }
        
        internal static string DiscardSessionDialogTitle {
            get {
                return ResourceManager.GetString("DiscardSessionDialogTitle", resourceCulture);
            }
        }
        
        internal static string ExitLabel {
            get {
                return ResourceManager.GetString("ExitLabel", resourceCulture);
            }
        }
        
        internal static string LostConnectionDescription {
            get {
                return ResourceManager.GetString("LostConnectionDescription", resourceCulture);
            }
        }
        
        internal static string LostConnectionEndSessionButton {
            get {
                return ResourceManager.GetString("LostConnectionEndSessionButton", resourceCulture);
            }
        }
        
        internal static string LostConnectionTitle {
            get {
                return ResourceManager.GetString("LostConnectionTitle", resourceCulture);
            }
        }
        
        internal static string PreparingSummaryVideoLabel {
            get {
                return ResourceManager.GetString("PreparingSummaryVideoLabel", resourceCulture);
            }
        }
        
        internal static string SessionDoneLabel {
            get {
                return ResourceManager.GetString("SessionDoneLabel", resourceCulture);
            }
        }
        
        internal static string StartingInLabel {
            get {
                return ResourceManager.GetString("StartingInLabel", resourceCulture);
            }
        }
        
        internal static string StartNowLabel {
            get {
                return ResourceManager.GetString("StartNowLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with every getter here, a key missing from all cultures yields null rather than an
        /// exception, so callers receive null.
        /// </summary>
        internal static string StayLabel {
            get {
                return ResourceManager.GetString("StayLabel", resourceCulture);
            }
        }
    }
}
