namespace TeamReporter.App.Shared.Localization.PrebriefModule {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PrebriefResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PrebriefResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TeamReporter.App.Shared.Localization.PrebriefModule.PrebriefResource", typeof(PrebriefResource).Assembly);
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
        
        internal static string AssessmentLabel {
            get {
                return ResourceManager.GetString("AssessmentLabel", resourceCulture);
            }
        }
        
        internal static string AtLeastLabel {
            get {
                return ResourceManager.GetString("AtLeastLabel", resourceCulture);
            }
        }
        
        internal static string BreathesPerCompressionsLabel {
            get {
                return ResourceManager.GetString("BreathesPerCompressionsLabel", resourceCulture);
            }
        }
        
        internal static string CenterOfChestLabel {
            get {
                return ResourceManager.GetString("CenterOfChestLabel", resourceCulture);
            }
        }
        
        internal static string ChestCompressionFractionLabel {
            get {
                return ResourceManager.GetString("ChestCompressionFractionLabel", resourceCulture);
            }
        }
        
        internal static string CompleteInLessThenTenSecondsLabel {
            get {
                return ResourceManager.GetString("CompleteInLessThenTenSecondsLabel", resourceCulture);
            }
        }
        
        internal static string CompleteRecoilLabel {
            get {
                return ResourceManager.GetString("CompleteRecoilLabel", resourceCulture);
            }
        }
        
        internal static string CompressionsLabel {
            get {
                return ResourceManager.GetString("CompressionsLabel", resourceCulture);
            }
        }
        
        internal static string CompressionsPerMinuteLabel {
            get {
                return ResourceManager.GetString("CompressionsPerMinuteLabel", resourceCulture);
            }
        }
        
        internal static string ContinueButtonText {
            get {
                return ResourceManager.GetString("ContinueButtonText", resourceCulture);
            }
        }
        
        internal static string ExpectationsDescriptionLabel {
            get {
                return ResourceManager.GetString("ExpectationsDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string ExpectationsLabel {
            get {
                return ResourceManager.GetString("ExpectationsLabel", resourceCulture);
            }
        }
        
        internal static string GradingDescriptionLabel {
            get {
                return ResourceManager.GetString("GradingDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string GradingLabel {
            get {
                return ResourceManager.GetString("GradingLabel", resourceCulture);
            }
        }
        
        internal static string InchesLabel {
            get {
                return ResourceManager.GetString("InchesLabel", resourceCulture);
            }
        }
        
        internal static string InitialAssessmentLabel {
            get {
                return ResourceManager.GetString("InitialAssessmentLabel", resourceCulture);
            }
        }
        
        internal static string MlPerBreathLabel {
            get {
                return ResourceManager.GetString("MlPerBreathLabel", resourceCulture);
            }
        }
        
        internal static string PerformanceGoalsLabel {
            get {
                return ResourceManager.GetString("PerformanceGoalsLabel", resourceCulture);
            }
        }
        
        internal static string PrerequisiteTrainingDescriptionLabel {
            get {
                return ResourceManager.GetString("PrerequisiteTrainingDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string PrerequisiteTrainingLabel {
            get {
                return ResourceManager.GetString("PrerequisiteTrainingLabel", resourceCulture);
            }
        }
        
        internal static string ToPassThisSessionLabel {
            get {
                return ResourceManager.GetString("ToPassThisSessionLabel", resourceCulture);
            }
        }
        
        internal static string VentilationLabel {
            get {
                return ResourceManager.GetString("VentilationLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeToHPCPRDescriptionLabel {
            get {
                return ResourceManager.GetString("WelcomeToHPCPRDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeToHPCPRLabel {
            get {
                return ResourceManager.GetString("WelcomeToHPCPRLabel", resourceCulture);
            }
        }
    }
}
