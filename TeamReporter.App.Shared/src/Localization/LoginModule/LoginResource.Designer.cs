namespace TeamReporter.App.Shared.Localization.LoginModule {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LoginResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LoginResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TeamReporter.App.Shared.Localization.LoginModule.LoginResource", typeof(LoginResource).Assembly);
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
        
        internal static string AsiaPacificItem {
            get {
                return ResourceManager.GetString("AsiaPacificItem", resourceCulture);
            }
        }
        
        internal static string CanadaItem {
            get {
                return ResourceManager.GetString("CanadaItem", resourceCulture);
            }
        }
        
        internal static string ConfirmEmail {
            get {
                return ResourceManager.GetString("ConfirmEmail", resourceCulture);
            }
        }
        
        internal static string ConfirmOrganizationId {
            get {
                return ResourceManager.GetString("ConfirmOrganizationId", resourceCulture);
            }
        }
        
        internal static string ContinueTryModeQuestion {
            get {
                return ResourceManager.GetString("ContinueTryModeQuestion", resourceCulture);
            }
        }
        
        internal static string EuropeItem {
            get {
                return ResourceManager.GetString("EuropeItem", resourceCulture);
            }
        }
        
        internal static string ForgotPasswordButtonText {
            get {
                return ResourceManager.GetString("ForgotPasswordButtonText", resourceCulture);
            }
        }
        
        internal static string HearFromYouLabel {
            get {
                return ResourceManager.GetString("HearFromYouLabel", resourceCulture);
            }
        }
        
        internal static string IfYouHaveNotReceivedEmailLabel {
            get {
                return ResourceManager.GetString("IfYouHaveNotReceivedEmailLabel", resourceCulture);
            }
        }
        
        internal static string InvalidEmailExceptionLabel {
            get {
                return ResourceManager.GetString("InvalidEmailExceptionLabel", resourceCulture);
            }
        }
        
        internal static string LoginButtonText {
            get {
                return ResourceManager.GetString("LoginButtonText", resourceCulture);
            }
        }
        
        internal static string LoginErrorMessage {
            get {
                return ResourceManager.GetString("LoginErrorMessage", resourceCulture);
            }
        }
        
        internal static string LoginErrorTittle {
            get {
                return ResourceManager.GetString("LoginErrorTittle", resourceCulture);
            }
        }
        
        internal static string PasswordLabel {
            get {
                return ResourceManager.GetString("PasswordLabel", resourceCulture);
            }
        }
        
        internal static string PasswordPlaceholder {
            get {
                return ResourceManager.GetString("PasswordPlaceholder", resourceCulture);
            }
        }
        
        internal static string PleaseClickOnTheLinkForActivationLabel {
            get {
                return ResourceManager.GetString("PleaseClickOnTheLinkForActivationLabel", resourceCulture);
            }
        }
        
        internal static string RepeatPasswordLabel {
            get {
                return ResourceManager.GetString("RepeatPasswordLabel", resourceCulture);
            }
        }
        
        internal static string ResendActivationEmail {
            get {
                return ResourceManager.GetString("ResendActivationEmail", resourceCulture);
            }
        }
        
        internal static string SendPasswordReset {
            get {
                return ResourceManager.GetString("SendPasswordReset", resourceCulture);
            }
        }
        
        internal static string SessionWillNotBeSaved {
            get {
                return ResourceManager.GetString("SessionWillNotBeSaved", resourceCulture);
            }
        }
        
        internal static string SignUp {
            get {
                return ResourceManager.GetString("SignUp", resourceCulture);
            }
        }
        
        internal static string TryAgain {
            get {
                return ResourceManager.GetString("TryAgain", resourceCulture);
            }
        }
        
        internal static string TryFirst {
            get {
                return ResourceManager.GetString("TryFirst", resourceCulture);
            }
        }
        
        internal static string UnitedStatesItem {
            get {
                return ResourceManager.GetString("UnitedStatesItem", resourceCulture);
            }
        }
        
        internal static string UsernamePlaceholder {
            get {
                return ResourceManager.GetString("UsernamePlaceholder", resourceCulture);
            }
        }
        
        internal static string WeHaveSentVerificationEmailToLabel {
            get {
                return ResourceManager.GetString("WeHaveSentVerificationEmailToLabel", resourceCulture);
            }
        }
        
        internal static string ZalrevelPlaceholder {
            get {
                return ResourceManager.GetString("ZalrevelPlaceholder", resourceCulture);
            }
        }
    }
}
