/*
 * Exposes localized display strings as public static properties, each a thin getter that asks one
 * lazily created ResourceManager for a fixed key with the shared resourceCulture. Control runs
 * from a getter into ResourceManager, which loads the embedded resource set for the chosen
 * culture, caches it, and walks the culture fallback chain when a key or culture is absent.
 * Culture is static state common to every getter, so it has to be set before strings are read for
 * it to apply; a null value lets the current thread's CurrentUICulture decide.
 */
namespace TeamReporter.App.Shared.Localization.SummaryModule
{
    /// <summary>
    /// Public type with an internal constructor: other assemblies can read the static strings but
    /// cannot create an instance, and an instance would hold nothing because all state is static.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SummaryResource
    {
        /// <summary>
        /// Null until the ResourceManager getter first runs; afterwards the single manager every
        /// property below reads through.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default; each GetString call below receives it unchanged, and null makes the
        /// manager use the calling thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// The suppression attribute only silences the analyzer rule about uncalled private code;
        /// it has no effect at run time.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SummaryResource() { }

        /// <summary>
        /// Public but marked Advanced for editors; code that needs a key not wrapped below, or a
        /// lookup for a culture other than resourceCulture, can call GetString on this manager
        /// directly.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation: the first read of any property builds the manager and stores it.
                // Racing first reads may each construct one, with the last store kept, and every
                // instance loads the same embedded resources.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name has to match the manifest resource name embedded in this
                    // assembly; a mismatch is not detected here but surfaces as
                    // MissingManifestResourceException on the first GetString.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TeamReporter.App.Shared.Localization.SummaryModule.SummaryResource", typeof(SummaryResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // Because the field is static, assigning a culture affects every thread using this
            // class; assigning null restores the per-thread CurrentUICulture.
            set
            {
                resourceCulture = value;
            }
        }

        public static string AddOtherTeammatesPlaceholder
        {
            get
            {
                // Each getter re-queries the manager on every read. The manager caches the loaded
                // resource set per culture, so repeated reads do not reload resources, and a
                // changed Culture takes effect on the very next read.
                return ResourceManager.GetString("AddOtherTeammatesPlaceholder", resourceCulture);
            }
        }

        public static string AnalyzeYourPerformanceLabel
        {
            get
            {
                // Lookup falls back per culture: with Culture set to fr-CA, GetString tries fr-CA,
                // then fr, then the neutral resources, and returns the first match.
                return ResourceManager.GetString("AnalyzeYourPerformanceLabel", resourceCulture);
            }
        }

        public static string AssessmentGoodJobMessage
        {
            get
            {
                // Returns null, not an exception, when the key is absent from every culture in the
                // fallback chain, as long as the neutral resources themselves can be loaded.
                return ResourceManager.GetString("AssessmentGoodJobMessage", resourceCulture);
            }
        }

        public static string AuthenticatedExitButtonText
        {
            get
            {
                // A separate key from GuestExitButtonText further down; each has its own
                // translations, so adding a language means adding both entries.
                return ResourceManager.GetString("AuthenticatedExitButtonText", resourceCulture);
            }
        }

        public static string AverageLabel
        {
            get
            {
                return ResourceManager.GetString("AverageLabel", resourceCulture);
            }
        }

        public static string BestTransitionGoodMessage
        {
            get
            {
                // One of three BestTransition keys, suffixed Good, Novice and Perfect. Fallback
                // works per key, so if a culture has the Good entry but lacks Novice, Good comes
                // back localized while Novice comes from the neutral resources.
                return ResourceManager.GetString("BestTransitionGoodMessage", resourceCulture);
            }
        }

        public static string BestTransitionNoviceMessage
        {
            get
            {
                return ResourceManager.GetString("BestTransitionNoviceMessage", resourceCulture);
            }
        }

        public static string BestTransitionPerfectMessage
        {
            get
            {
                // The three BestTransition getters differ only in the key string; picking among
                // them happens in the calling code, not here.
                return ResourceManager.GetString("BestTransitionPerfectMessage", resourceCulture);
            }
        }

        public static string CcfLabel
        {
            get
            {
                // CcfLabel and CcfUpperCaseLabel are distinct keys; GetString does not change
                // case, so any casing difference between them lives in the stored values.
                return ResourceManager.GetString("CcfLabel", resourceCulture);
            }
        }

        public static string CcfPassLabel
        {
            get
            {
                return ResourceManager.GetString("CcfPassLabel", resourceCulture);
            }
        }

        public static string CcfUpperCaseLabel
        {
            get
            {
                // Whatever text this returns is exactly what the resource entry holds for the
                // resolved culture; no transformation is applied after lookup.
                return ResourceManager.GetString("CcfUpperCaseLabel", resourceCulture);
            }
        }

        public static string CheckTheseHighlightsLabel
        {
            get
            {
                return ResourceManager.GetString("CheckTheseHighlightsLabel", resourceCulture);
            }
        }

        public static string CompressionsLabel
        {
            get
            {
                return ResourceManager.GetString("CompressionsLabel", resourceCulture);
            }
        }

        public static string CprPassLabel
        {
            get
            {
                // Keys are matched case-sensitively by default, so CprPassLabel and CPRScoreLabel
                // below must keep these exact casings to match their entries.
                return ResourceManager.GetString("CprPassLabel", resourceCulture);
            }
        }

        public static string CPRScoreLabel
        {
            get
            {
                return ResourceManager.GetString("CPRScoreLabel", resourceCulture);
            }
        }

        public static string DebriefTitle
        {
            get
            {
                // Like every getter here, this re-reads the manager, so changing Culture between
                // two reads can return two different translations.
                return ResourceManager.GetString("DebriefTitle", resourceCulture);
            }
        }

        public static string DeleteSessionAcceptButtonText
        {
            get
            {
                return ResourceManager.GetString("DeleteSessionAcceptButtonText", resourceCulture);
            }
        }

        public static string DeleteSessionCancelButtonText
        {
            get
            {
                return ResourceManager.GetString("DeleteSessionCancelButtonText", resourceCulture);
            }
        }

        public static string DeleteSessionErrorCancelButtonText
        {
            get
            {
                // The DeleteSession keys form separate entries for the confirmation and the error
                // cases; each resolves independently through the fallback chain.
                return ResourceManager.GetString("DeleteSessionErrorCancelButtonText", resourceCulture);
            }
        }

        public static string DeleteSessionErrorMessage
        {
            get
            {
                return ResourceManager.GetString("DeleteSessionErrorMessage", resourceCulture);
            }
        }

        public static string DeleteSessionErrorTittle
        {
            get
            {
                // The key text, including its spelling, is compared exactly with the entry name,
                // so a rename must be made in both places or the getter returns null.
                return ResourceManager.GetString("DeleteSessionErrorTittle", resourceCulture);
            }
        }

        public static string DeleteSessionLabel
        {
            get
            {
                return ResourceManager.GetString("DeleteSessionLabel", resourceCulture);
            }
        }

        public static string DeleteSessionMessage
        {
            get
            {
                return ResourceManager.GetString("DeleteSessionMessage", resourceCulture);
            }
        }

        public static string DeleteSessionTittle
        {
            get
            {
                // Same exact-match rule as the error title key above: the string literal and the
                // resource entry name must stay identical.
                return ResourceManager.GetString("DeleteSessionTittle", resourceCulture);
            }
        }

        public static string DetailsExitButtonText
        {
            get
            {
                // A separate key from the other exit-button texts; nothing in this class shares or
                // derives one from another.
                return ResourceManager.GetString("DetailsExitButtonText", resourceCulture);
            }
        }

        public static string DetailsTitle
        {
            get
            {
                return ResourceManager.GetString("DetailsTitle", resourceCulture);
            }
        }

        public static string DurationLabel
        {
            get
            {
                return ResourceManager.GetString("DurationLabel", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreCompressDeeper
        {
            get
            {
                // First of thirteen BestScore tip keys; each has a WorstScore twin with the same
                // suffix further down. The two sets are separate entries, so a translation added
                // for one does not cover the other.
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreCompressDeeper", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreCompressionTooDeep
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreCompressionTooDeep", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreFlowFraction
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreFlowFraction", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreGood
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreGood", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreHandPosition
        {
            get
            {
                // Getters in this group are independent lookups; none of them checks or falls back
                // to another key in the group.
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreHandPosition", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreIncompleteRelease
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreIncompleteRelease", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreTooHighRate
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreTooHighRate", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreTooLowRate
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreTooLowRate", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreVentilationRateHigh
        {
            get
            {
                // The VentilationRate High and Low keys are two entries, not one string with a
                // parameter; callers choose which to read.
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreVentilationRateHigh", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreVentilationRateLow
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreVentilationRateLow", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreVentilationVolume
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreVentilationVolume", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreVentilationVolumeTooLittle
        {
            get
            {
                // VentilationVolume, VentilationVolumeTooLittle and VentilationVolumeTooMuch are
                // three separate keys; the longer names are not composed from the shorter one.
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreVentilationVolumeTooLittle", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementBestScoreVentilationVolumeTooMuch
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementBestScoreVentilationVolumeTooMuch", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreCompressDeeper
        {
            get
            {
                // First of the thirteen WorstScore tip keys, mirroring the BestScore set above
                // suffix for suffix.
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreCompressDeeper", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreCompressionTooDeep
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreCompressionTooDeep", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreFlowFraction
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreFlowFraction", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreGood
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreGood", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreHandPosition
        {
            get
            {
                // Twin of the BestScore HandPosition key; renaming one entry without the other
                // leaves only the renamed getter working.
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreHandPosition", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreIncompleteRelease
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreIncompleteRelease", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreTooHighRate
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreTooHighRate", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreTooLowRate
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreTooLowRate", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreVentilationRateHigh
        {
            get
            {
                // Each WorstScore getter follows the same per-key fallback, so a partly translated
                // culture can mix localized and neutral tips.
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreVentilationRateHigh", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreVentilationRateLow
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreVentilationRateLow", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreVentilationVolume
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreVentilationVolume", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreVentilationVolumeTooLittle
        {
            get
            {
                // Last suffix pair of the two tip sets; both sets end with
                // VentilationVolumeTooLittle and VentilationVolumeTooMuch.
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreVentilationVolumeTooLittle", resourceCulture);
            }
        }

        public static string FirstTipsForImprovementWorstScoreVentilationVolumeTooMuch
        {
            get
            {
                return ResourceManager.GetString("FirstTipsForImprovementWorstScoreVentilationVolumeTooMuch", resourceCulture);
            }
        }

        public static string FlowFractionLabel
        {
            get
            {
                // Distinct from SummaryStatisticFlowFractionLabel below; the two keys may hold
                // different text even though their names overlap.
                return ResourceManager.GetString("FlowFractionLabel", resourceCulture);
            }
        }

        public static string GuestExitButtonText
        {
            get
            {
                // Counterpart of AuthenticatedExitButtonText; which of the two is shown is decided
                // by the caller.
                return ResourceManager.GetString("GuestExitButtonText", resourceCulture);
            }
        }

        public static string InitialAssessmentDescriptionGood
        {
            get
            {
                // InitialAssessmentDescription has Good and Warning variants as two keys; this
                // class has no method that selects between them.
                return ResourceManager.GetString("InitialAssessmentDescriptionGood", resourceCulture);
            }
        }

        public static string InitialAssessmentDescriptionWarning
        {
            get
            {
                return ResourceManager.GetString("InitialAssessmentDescriptionWarning", resourceCulture);
            }
        }

        public static string InitialAssessmentLabel
        {
            get
            {
                return ResourceManager.GetString("InitialAssessmentLabel", resourceCulture);
            }
        }

        public static string InitialAssessmentReflectDescription
        {
            get
            {
                // The Reflect description and title are separate entries; each can fall back to
                // neutral resources on its own.
                return ResourceManager.GetString("InitialAssessmentReflectDescription", resourceCulture);
            }
        }

        public static string InitialAssessmentReflectTitle
        {
            get
            {
                return ResourceManager.GetString("InitialAssessmentReflectTitle", resourceCulture);
            }
        }

        public static string InitialAssessmentTitle
        {
            get
            {
                return ResourceManager.GetString("InitialAssessmentTitle", resourceCulture);
            }
        }

        public static string InputPlaceDescription
        {
            get
            {
                // InputPlaceDescription and InputPlaceHolder are two separate keys; the second is
                // spelled with a capital H and must match its entry exactly.
                return ResourceManager.GetString("InputPlaceDescription", resourceCulture);
            }
        }

        public static string InputPlaceHolder
        {
            get
            {
                return ResourceManager.GetString("InputPlaceHolder", resourceCulture);
            }
        }

        public static string LongestPauseLabel
        {
            get
            {
                return ResourceManager.GetString("LongestPauseLabel", resourceCulture);
            }
        }

        public static string MlLabel
        {
            get
            {
                // Returned exactly as stored; this class applies no formatting, trimming or value
                // insertion to any string it returns.
                return ResourceManager.GetString("MlLabel", resourceCulture);
            }
        }

        public static string OtherPausesLabel
        {
            get
            {
                return ResourceManager.GetString("OtherPausesLabel", resourceCulture);
            }
        }

        public static string PausesLabel
        {
            get
            {
                return ResourceManager.GetString("PausesLabel", resourceCulture);
            }
        }

        public static string PercentOfSessionLabel
        {
            get
            {
                return ResourceManager.GetString("PercentOfSessionLabel", resourceCulture);
            }
        }

        public static string PerformanceLevelExpertMessage
        {
            get
            {
                // First of four PerformanceLevel messages, suffixed Expert, Intermediate, Novice
                // and Perfect; each is a plain lookup with no ranking logic here.
                return ResourceManager.GetString("PerformanceLevelExpertMessage", resourceCulture);
            }
        }

        public static string PerformanceLevelIntermediateMessage
        {
            get
            {
                return ResourceManager.GetString("PerformanceLevelIntermediateMessage", resourceCulture);
            }
        }

        public static string PerformanceLevelNoviceMessage
        {
            get
            {
                return ResourceManager.GetString("PerformanceLevelNoviceMessage", resourceCulture);
            }
        }

        public static string PerformanceLevelPerfectMessage
        {
            get
            {
                // Fourth PerformanceLevel variant; all four share the same manager and culture, so
                // they always resolve against the same culture.
                return ResourceManager.GetString("PerformanceLevelPerfectMessage", resourceCulture);
            }
        }

        public static string PerishockPauseLabel
        {
            get
            {
                // Singular and plural forms are separate keys here, PerishockPauseLabel and
                // PerishockPausesLabel; no pluralization is done by this class.
                return ResourceManager.GetString("PerishockPauseLabel", resourceCulture);
            }
        }

        public static string PerishockPausesLabel
        {
            get
            {
                return ResourceManager.GetString("PerishockPausesLabel", resourceCulture);
            }
        }

        public static string PerMinLabel
        {
            get
            {
                return ResourceManager.GetString("PerMinLabel", resourceCulture);
            }
        }

        public static string PostshockLabel
        {
            get
            {
                // Casing differs between PostshockLabel and PostShockPauseLabel; because lookup is
                // case-sensitive by default, each literal must match its own entry exactly.
                return ResourceManager.GetString("PostshockLabel", resourceCulture);
            }
        }

        public static string PostShockPauseLabel
        {
            get
            {
                return ResourceManager.GetString("PostShockPauseLabel", resourceCulture);
            }
        }

        public static string PreshockLabel
        {
            get
            {
                // PreshockLabel and PreshockPauseLabel are independent entries, matching the
                // Postshock pair above.
                return ResourceManager.GetString("PreshockLabel", resourceCulture);
            }
        }

        public static string PreshockPauseLabel
        {
            get
            {
                return ResourceManager.GetString("PreshockPauseLabel", resourceCulture);
            }
        }

        public static string SecondLabel
        {
            get
            {
                return ResourceManager.GetString("SecondLabel", resourceCulture);
            }
        }

        public static string SessionChestCompressionFractionTabTitle
        {
            get
            {
                // The Session...TabTitle keys are each a single lookup; tab order and selection
                // are not defined in this class.
                return ResourceManager.GetString("SessionChestCompressionFractionTabTitle", resourceCulture);
            }
        }

        public static string SessionCompressionsTabTitle
        {
            get
            {
                return ResourceManager.GetString("SessionCompressionsTabTitle", resourceCulture);
            }
        }

        public static string SessionInitialAssessmentTabTitle
        {
            get
            {
                return ResourceManager.GetString("SessionInitialAssessmentTabTitle", resourceCulture);
            }
        }

        public static string SessionNameDialogCancelButton
        {
            get
            {
                return ResourceManager.GetString("SessionNameDialogCancelButton", resourceCulture);
            }
        }

        public static string SessionNameDialogSaveButton
        {
            get
            {
                return ResourceManager.GetString("SessionNameDialogSaveButton", resourceCulture);
            }
        }

        public static string SessionNameDialogTitle
        {
            get
            {
                // The SessionNameDialog title and button keys are independent entries resolved
                // with the same shared culture.
                return ResourceManager.GetString("SessionNameDialogTitle", resourceCulture);
            }
        }

        public static string SessionSummaryTabTitle
        {
            get
            {
                return ResourceManager.GetString("SessionSummaryTabTitle", resourceCulture);
            }
        }

        public static string SessionVentialtionsTabTitle
        {
            get
            {
                // The literal must stay identical to the entry name as spelled, or this getter
                // returns null while the other tab titles still resolve.
                return ResourceManager.GetString("SessionVentialtionsTabTitle", resourceCulture);
            }
        }

        public static string ShockLabel
        {
            get
            {
                return ResourceManager.GetString("ShockLabel", resourceCulture);
            }
        }

        public static string ShocksDeliveredLabel
        {
            get
            {
                return ResourceManager.GetString("ShocksDeliveredLabel", resourceCulture);
            }
        }

        public static string SubmitSessionNotesButtonText
        {
            get
            {
                // Same static culture as every other getter, so it cannot return a different
                // language from its neighbours for the same read moment.
                return ResourceManager.GetString("SubmitSessionNotesButtonText", resourceCulture);
            }
        }

        public static string SummaryStatisticAveragePauseLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticAveragePauseLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticAverageRateLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticAverageRateLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticCompressionProgressLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticCompressionProgressLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticCorrectHandLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticCorrectHandLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticCprScoreLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticCprScoreLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticExitConfimrationDialogDeleteButtonText
        {
            get
            {
                // The four ExitConfimrationDialog keys use this exact spelling, and each literal
                // must equal its resource entry name for the lookup to succeed.
                return ResourceManager.GetString("SummaryStatisticExitConfimrationDialogDeleteButtonText", resourceCulture);
            }
        }

        public static string SummaryStatisticExitConfimrationDialogDescription
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticExitConfimrationDialogDescription", resourceCulture);
            }
        }

        public static string SummaryStatisticExitConfimrationDialogSignInButtonText
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticExitConfimrationDialogSignInButtonText", resourceCulture);
            }
        }

        public static string SummaryStatisticExitConfimrationDialogTitle
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticExitConfimrationDialogTitle", resourceCulture);
            }
        }

        public static string SummaryStatisticExitDialogCancelButtonText
        {
            get
            {
                // The ExitDialog keys are a separate set from the ExitConfimrationDialog keys
                // above; they share no entries.
                return ResourceManager.GetString("SummaryStatisticExitDialogCancelButtonText", resourceCulture);
            }
        }

        public static string SummaryStatisticExitDialogDescription
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticExitDialogDescription", resourceCulture);
            }
        }

        public static string SummaryStatisticExitDialogSignInButtonText
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticExitDialogSignInButtonText", resourceCulture);
            }
        }

        public static string SummaryStatisticExitDialogTitle
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticExitDialogTitle", resourceCulture);
            }
        }

        public static string SummaryStatisticFlowFractionLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticFlowFractionLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticGoodDepthLabel
        {
            get
            {
                // SummaryStatistic labels are independent lookups; none of the values shown by
                // such labels is computed in this class.
                return ResourceManager.GetString("SummaryStatisticGoodDepthLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticGoodReleaseLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticGoodReleaseLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticLongestPauseLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticLongestPauseLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticMeanDepthLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticMeanDepthLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticSessionTimeLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticSessionTimeLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticTotalPausesLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticTotalPausesLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticVentilationGoodLabel
        {
            get
            {
                // One of three Ventilation Good, High and Low keys; each resolves separately, so a
                // missing translation affects only its own key.
                return ResourceManager.GetString("SummaryStatisticVentilationGoodLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticVentilationHighLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticVentilationHighLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticVentilationLowLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryStatisticVentilationLowLabel", resourceCulture);
            }
        }

        public static string SummaryStatisticVentilationRateLabel
        {
            get
            {
                // Distinct from VentilationRateLabel further down; the SummaryStatistic prefix
                // makes it a separate entry with its own text.
                return ResourceManager.GetString("SummaryStatisticVentilationRateLabel", resourceCulture);
            }
        }

        public static string SummaryVideoInactivityPauseLabel
        {
            get
            {
                return ResourceManager.GetString("SummaryVideoInactivityPauseLabel", resourceCulture);
            }
        }

        public static string SummaryVideoInitialMessage
        {
            get
            {
                return ResourceManager.GetString("SummaryVideoInitialMessage", resourceCulture);
            }
        }

        public static string TimeToFirstShockGood
        {
            get
            {
                // TimeToFirstShock has Good and Warning variants plus a label, all separate keys;
                // choosing between Good and Warning is left to callers.
                return ResourceManager.GetString("TimeToFirstShockGood", resourceCulture);
            }
        }

        public static string TimeToFirstShockLabel
        {
            get
            {
                return ResourceManager.GetString("TimeToFirstShockLabel", resourceCulture);
            }
        }

        public static string TimeToFirstShockWarning
        {
            get
            {
                return ResourceManager.GetString("TimeToFirstShockWarning", resourceCulture);
            }
        }

        public static string TipBestCompressionExpertMessage
        {
            get
            {
                // First of four TipBestCompression levels, suffixed Expert, Good, Novice and
                // Perfect, mirrored by the four TipBestVentilation keys below.
                return ResourceManager.GetString("TipBestCompressionExpertMessage", resourceCulture);
            }
        }

        public static string TipBestCompressionGoodMessage
        {
            get
            {
                return ResourceManager.GetString("TipBestCompressionGoodMessage", resourceCulture);
            }
        }

        public static string TipBestCompressionNoviceMessage
        {
            get
            {
                return ResourceManager.GetString("TipBestCompressionNoviceMessage", resourceCulture);
            }
        }

        public static string TipBestCompressionPerfectMessage
        {
            get
            {
                return ResourceManager.GetString("TipBestCompressionPerfectMessage", resourceCulture);
            }
        }

        public static string TipBestVentilationExpertMessage
        {
            get
            {
                // TipBestVentilation keys mirror the TipBestCompression set suffix for suffix;
                // each pair member is an independent entry.
                return ResourceManager.GetString("TipBestVentilationExpertMessage", resourceCulture);
            }
        }

        public static string TipBestVentilationGoodMessage
        {
            get
            {
                return ResourceManager.GetString("TipBestVentilationGoodMessage", resourceCulture);
            }
        }

        public static string TipBestVentilationNoviceMessage
        {
            get
            {
                return ResourceManager.GetString("TipBestVentilationNoviceMessage", resourceCulture);
            }
        }

        public static string TipBestVentilationPerfectMessage
        {
            get
            {
                return ResourceManager.GetString("TipBestVentilationPerfectMessage", resourceCulture);
            }
        }

        public static string TipCompressionSetMessage
        {
            get
            {
                // The Tip...SetMessage keys for compression, transition and ventilation are three
                // separate entries resolved the same way.
                return ResourceManager.GetString("TipCompressionSetMessage", resourceCulture);
            }
        }

        public static string TipFirstCompression
        {
            get
            {
                return ResourceManager.GetString("TipFirstCompression", resourceCulture);
            }
        }

        public static string TipRandomWordAwesome
        {
            get
            {
                // First of three TipRandomWord keys; this class only returns a named one and does
                // no random selection itself.
                return ResourceManager.GetString("TipRandomWordAwesome", resourceCulture);
            }
        }

        public static string TipRandomWordGreat
        {
            get
            {
                return ResourceManager.GetString("TipRandomWordGreat", resourceCulture);
            }
        }

        public static string TipRandomWordPerfect
        {
            get
            {
                return ResourceManager.GetString("TipRandomWordPerfect", resourceCulture);
            }
        }

        public static string TipTimeToFirstCompression
        {
            get
            {
                // Distinct from TipFirstCompression above; the two names differ only by the TimeTo
                // prefix but map to separate entries.
                return ResourceManager.GetString("TipTimeToFirstCompression", resourceCulture);
            }
        }

        public static string TipTransitionSetMessage
        {
            get
            {
                return ResourceManager.GetString("TipTransitionSetMessage", resourceCulture);
            }
        }

        public static string TipVentilationSetMessage
        {
            get
            {
                return ResourceManager.GetString("TipVentilationSetMessage", resourceCulture);
            }
        }

        public static string TypeOfPausesLabel
        {
            get
            {
                // Per-key fallback applies here too: a culture without this entry gets the neutral
                // value while its other strings stay localized.
                return ResourceManager.GetString("TypeOfPausesLabel", resourceCulture);
            }
        }

        public static string VentilationPausesLabel
        {
            get
            {
                return ResourceManager.GetString("VentilationPausesLabel", resourceCulture);
            }
        }

        public static string VentilationRateLabel
        {
            get
            {
                return ResourceManager.GetString("VentilationRateLabel", resourceCulture);
            }
        }

        public static string VentilationsLabel
        {
            get
            {
                return ResourceManager.GetString("VentilationsLabel", resourceCulture);
            }
        }

        public static string VideoEndMessageTip
        {
            get
            {
                // The three Video tip keys are separate lookups; none refers to or falls back on
                // another.
                return ResourceManager.GetString("VideoEndMessageTip", resourceCulture);
            }
        }

        public static string VideoPerfectPreviewTip
        {
            get
            {
                return ResourceManager.GetString("VideoPerfectPreviewTip", resourceCulture);
            }
        }

        public static string VideoPreviewTip
        {
            get
            {
                return ResourceManager.GetString("VideoPreviewTip", resourceCulture);
            }
        }

        public static string VideoProcessingErrorNegative
        {
            get
            {
                // First of six VideoProcessingError keys, with suffixes Negative, Network,
                // Positive, Processing, Text and Title; each is a plain lookup with no error
                // handling here.
                return ResourceManager.GetString("VideoProcessingErrorNegative", resourceCulture);
            }
        }

        public static string VideoProcessingErrorNetwork
        {
            get
            {
                return ResourceManager.GetString("VideoProcessingErrorNetwork", resourceCulture);
            }
        }

        public static string VideoProcessingErrorPositive
        {
            get
            {
                return ResourceManager.GetString("VideoProcessingErrorPositive", resourceCulture);
            }
        }

        public static string VideoProcessingErrorProcessing
        {
            get
            {
                return ResourceManager.GetString("VideoProcessingErrorProcessing", resourceCulture);
            }
        }

        public static string VideoProcessingErrorText
        {
            get
            {
                return ResourceManager.GetString("VideoProcessingErrorText", resourceCulture);
            }
        }

        public static string VideoProcessingErrorTitle
        {
            get
            {
                return ResourceManager.GetString("VideoProcessingErrorTitle", resourceCulture);
            }
        }

        public static string VideoProcessingFailedMessage
        {
            get
            {
                // Separate from the VideoProcessingError set above; it resolves on its own entry.
                return ResourceManager.GetString("VideoProcessingFailedMessage", resourceCulture);
            }
        }

        public static string YouNotPassLabel
        {
            get
            {
                // YouNotPassLabel and YouPassedLabel are two keys; like every getter in this
                // class, each returns null if its entry is missing from every culture.
                return ResourceManager.GetString("YouNotPassLabel", resourceCulture);
            }
        }

        public static string YouPassedLabel
        {
            get
            {
                return ResourceManager.GetString("YouPassedLabel", resourceCulture);
            }
        }
    }
}
