namespace TeamReporter.App.Shared.Localization.ProfileModule {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ProfileResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProfileResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TeamReporter.App.Shared.Localization.ProfileModule.ProfileResource", typeof(ProfileResource).Assembly);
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
        
        internal static string AdjustTrainingSettingsLabel {
            get {
                return ResourceManager.GetString("AdjustTrainingSettingsLabel", resourceCulture);
            }
        }
        
        internal static string AdultLabel {
            get {
                return ResourceManager.GetString("AdultLabel", resourceCulture);
            }
        }
        
        internal static string BabyLabel {
            get {
                return ResourceManager.GetString("BabyLabel", resourceCulture);
            }
        }
        
        internal static string ChangePasswordLabel {
            get {
                return ResourceManager.GetString("ChangePasswordLabel", resourceCulture);
            }
        }
        
        internal static string ChildLabel {
            get {
                return ResourceManager.GetString("ChildLabel", resourceCulture);
            }
        }
        
        internal static string CompressionDepthLabel {
            get {
                return ResourceManager.GetString("CompressionDepthLabel", resourceCulture);
            }
        }
        
        internal static string EmailLabel {
            get {
                return ResourceManager.GetString("EmailLabel", resourceCulture);
            }
        }
        
        internal static string FeedbackEditorPlaceholder {
            get {
                return ResourceManager.GetString("FeedbackEditorPlaceholder", resourceCulture);
            }
        }
        
        internal static string FeedbackLetUsKnowDescription {
            get {
                return ResourceManager.GetString("FeedbackLetUsKnowDescription", resourceCulture);
            }
        }
        
        internal static string FeedbackLetUsKnowTittle {
            get {
                return ResourceManager.GetString("FeedbackLetUsKnowTittle", resourceCulture);
            }
        }
        
        internal static string FirstNameLabel {
            get {
                return ResourceManager.GetString("FirstNameLabel", resourceCulture);
            }
        }
        
        internal static string FirstNamePlaceholder {
            get {
                return ResourceManager.GetString("FirstNamePlaceholder", resourceCulture);
            }
        }
        
        internal static string HelpAbstract1 {
            get {
                return ResourceManager.GetString("HelpAbstract1", resourceCulture);
            }
        }
        
        internal static string HelpAbstract2 {
            get {
                return ResourceManager.GetString("HelpAbstract2", resourceCulture);
            }
        }
        
        internal static string HelpAbstract3 {
            get {
                return ResourceManager.GetString("HelpAbstract3", resourceCulture);
            }
        }
        
        internal static string HelpGoToZalrevelServiceLinkText {
            get {
                return ResourceManager.GetString("HelpGoToZalrevelServiceLinkText", resourceCulture);
            }
        }
        
        internal static string HelpLabel {
            get {
                return ResourceManager.GetString("HelpLabel", resourceCulture);
            }
        }
        
        internal static string HelpTittle1 {
            get {
                return ResourceManager.GetString("HelpTittle1", resourceCulture);
            }
        }
        
        internal static string HelpTittle2 {
            get {
                return ResourceManager.GetString("HelpTittle2", resourceCulture);
            }
        }
        
        internal static string HelpTittle3 {
            get {
                return ResourceManager.GetString("HelpTittle3", resourceCulture);
            }
        }
        
        internal static string HelpToMakeAwesomeLabel {
            get {
                return ResourceManager.GetString("HelpToMakeAwesomeLabel", resourceCulture);
            }
        }
        
        internal static string In {
            get {
                return ResourceManager.GetString("In", resourceCulture);
            }
        }
        
        internal static string LastNameLabel {
            get {
                return ResourceManager.GetString("LastNameLabel", resourceCulture);
            }
        }
        
        internal static string LastNamePlaceholder {
            get {
                return ResourceManager.GetString("LastNamePlaceholder", resourceCulture);
            }
        }
        
        internal static string LogoutLabel {
            get {
                return ResourceManager.GetString("LogoutLabel", resourceCulture);
            }
        }
        
        internal static string Mm {
            get {
                return ResourceManager.GetString("Mm", resourceCulture);
            }
        }
        
        internal static string NameLabel {
            get {
                return ResourceManager.GetString("NameLabel", resourceCulture);
            }
        }
        
        internal static string NewPasswordLabel {
            get {
                return ResourceManager.GetString("NewPasswordLabel", resourceCulture);
            }
        }
        
        internal static string OldPasswordLabel {
            get {
                return ResourceManager.GetString("OldPasswordLabel", resourceCulture);
            }
        }
        
        internal static string RepeatPasswordLabel {
            get {
                return ResourceManager.GetString("RepeatPasswordLabel", resourceCulture);
            }
        }
        
        internal static string ResetButtonText {
            get {
                return ResourceManager.GetString("ResetButtonText", resourceCulture);
            }
        }
        
        internal static string SaveButtonText {
            get {
                return ResourceManager.GetString("SaveButtonText", resourceCulture);
            }
        }
        
        internal static string SaveText {
            get {
                return ResourceManager.GetString("SaveText", resourceCulture);
            }
        }
        
        internal static string SendText {
            get {
                return ResourceManager.GetString("SendText", resourceCulture);
            }
        }
        
        internal static string SettingsLabel {
            get {
                return ResourceManager.GetString("SettingsLabel", resourceCulture);
            }
        }
        
        internal static string TermsAndConditionsLabel {
            get {
                return ResourceManager.GetString("TermsAndConditionsLabel", resourceCulture);
            }
        }
        
        internal static string Tittle {
            get {
                return ResourceManager.GetString("Tittle", resourceCulture);
            }
        }
        
        internal static string TooDeepCompressionsDescription {
            get {
                return ResourceManager.GetString("TooDeepCompressionsDescription", resourceCulture);
            }
        }
        
        internal static string TooDeepCompressionsLabel {
            get {
                return ResourceManager.GetString("TooDeepCompressionsLabel", resourceCulture);
            }
        }
        
        internal static string Units {
            get {
                return ResourceManager.GetString("Units", resourceCulture);
            }
        }
        
        internal static string VentilationVolumeLabel {
            get {
                return ResourceManager.GetString("VentilationVolumeLabel", resourceCulture);
            }
        }
        
        internal static string VersionLabel {
            get {
                return ResourceManager.GetString("VersionLabel", resourceCulture);
            }
        }
    }
}
