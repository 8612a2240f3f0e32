/*
 * Declares the contract between a compression-stack controller and the view it drives. The
 * controller receives slider values, completed compressions, feedback and inactivity. The view
 * shows or hides individual targets, arrows and the slider, and moves the slider.
 * ICompressionComplete and IFeedback carry the data passed with those controller calls.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Model.Enums;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Abstractions
{
    public interface ICompressionStackViewController
    {
        void UpdateSliderPositionOnValueChange(double value);
        void OnCompressionComplete(ICompressionComplete compressionComplete);
        void UpdateOnQcprFeedback(IFeedback feedback);
        void OnInactivityReceived();
    }
    
    public interface ICompressionStackView
    {
        double ChildHeight { get; }
        double StartLimitInPercentage { get; }
        double BottomTargetLimitInPercentage { get; }
        void ActivateTopTarget(bool isVisible);
        void AchievedGoodReleaseTarget(bool isVisible);
        void AchievedBottomTarget(bool isVisible);
        void HistoricGoodReleaseTarget(bool isVisible);
        void HistoricBottomTarget(bool isVisible);
        void TopArrow(bool isVisible);
        void BottomArrow(bool isVisible);
        void TooDeepArrow(bool isVisible);
        void TooDeepBar(bool isVisible);
        void CompressionSliderVisibility(bool isVisible);
        void UpdateSliderPosition(double value);
        void HideAll();
    }

    public interface ICompressionComplete
    {
        /// <summary>
        /// CompressionComplete defaults this to 60.
        /// </summary>
        int MaxCompressionDepth { get; set; }
        bool IncompleteRelease { get; set; }
    }

    public interface IFeedback
    {
        CompressionStackFeedback CompressionStackFeedback { get; set; }
        int FeedbackLevel { get; set; }
    }
}
