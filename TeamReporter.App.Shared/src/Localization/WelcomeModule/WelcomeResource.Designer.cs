namespace TeamReporter.App.Shared.Localization.WelcomeModule {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class WelcomeResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WelcomeResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TeamReporter.App.Shared.Localization.WelcomeModule.WelcomeResource", typeof(WelcomeResource).Assembly);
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
        
        internal static string FeedbackSubtitle {
            get {
                return ResourceManager.GetString("FeedbackSubtitle", resourceCulture);
            }
        }
        
        internal static string FeedbackTitle {
            get {
                return ResourceManager.GetString("FeedbackTitle", resourceCulture);
            }
        }
        
        internal static string FullVideoDescription {
            get {
                return ResourceManager.GetString("FullVideoDescription", resourceCulture);
            }
        }
        
        internal static string FullVideoSubtitle {
            get {
                return ResourceManager.GetString("FullVideoSubtitle", resourceCulture);
            }
        }
        
        internal static string FullVideoTitle {
            get {
                return ResourceManager.GetString("FullVideoTitle", resourceCulture);
            }
        }
        
        internal static string IntroBy {
            get {
                return ResourceManager.GetString("IntroBy", resourceCulture);
            }
        }
        
        internal static string IntroTitle {
            get {
                return ResourceManager.GetString("IntroTitle", resourceCulture);
            }
        }
        
        internal static string ManikinSubtitle {
            get {
                return ResourceManager.GetString("ManikinSubtitle", resourceCulture);
            }
        }
        
        internal static string ManikinTitle {
            get {
                return ResourceManager.GetString("ManikinTitle", resourceCulture);
            }
        }
        
        internal static string MoreContinueButtonText {
            get {
                return ResourceManager.GetString("MoreContinueButtonText", resourceCulture);
            }
        }
        
        internal static string MoreSubtitle {
            get {
                return ResourceManager.GetString("MoreSubtitle", resourceCulture);
            }
        }
        
        internal static string MoreTitle {
            get {
                return ResourceManager.GetString("MoreTitle", resourceCulture);
            }
        }
        
        internal static string MoreWishesLabel {
            get {
                return ResourceManager.GetString("MoreWishesLabel", resourceCulture);
            }
        }
        
        internal static string RythmsGetShocklink {
            get {
                return ResourceManager.GetString("RythmsGetShocklink", resourceCulture);
            }
        }
        
        internal static string RythmsGetShocklinkLink {
            get {
                return ResourceManager.GetString("RythmsGetShocklinkLink", resourceCulture);
            }
        }
        
        internal static string RythmsHold {
            get {
                return ResourceManager.GetString("RythmsHold", resourceCulture);
            }
        }
        
        internal static string RythmsSubtitle {
            get {
                return ResourceManager.GetString("RythmsSubtitle", resourceCulture);
            }
        }
        
        internal static string RythmsTap {
            get {
                return ResourceManager.GetString("RythmsTap", resourceCulture);
            }
        }
        
        internal static string RythmsTitle {
            get {
                return ResourceManager.GetString("RythmsTitle", resourceCulture);
            }
        }
        
        internal static string ShocklinkSubtitle {
            get {
                return ResourceManager.GetString("ShocklinkSubtitle", resourceCulture);
            }
        }
        
        internal static string ShocklinkTitle {
            get {
                return ResourceManager.GetString("ShocklinkTitle", resourceCulture);
            }
        }
        
        internal static string TeamTrainingSubtitle {
            get {
                return ResourceManager.GetString("TeamTrainingSubtitle", resourceCulture);
            }
        }
        
        internal static string TeamTrainingTitle {
            get {
                return ResourceManager.GetString("TeamTrainingTitle", resourceCulture);
            }
        }
        
        internal static string TimelineSubtitle {
            get {
                return ResourceManager.GetString("TimelineSubtitle", resourceCulture);
            }
        }
        
        internal static string TimelineTitle {
            get {
                return ResourceManager.GetString("TimelineTitle", resourceCulture);
            }
        }
        
        internal static string TrainingTipsSubtitle {
            get {
                return ResourceManager.GetString("TrainingTipsSubtitle", resourceCulture);
            }
        }
        
        internal static string TrainingTipsTitle {
            get {
                return ResourceManager.GetString("TrainingTipsTitle", resourceCulture);
            }
        }
    }
}
