/*
 * Axis style that shows only hand-position areas. Every other part of the axis is hidden in
 * Initialize. The area renderer draws each HandPositionAreaModel as a horizontal line across the
 * middle of the axis, solid in the good colour or dashed in the warning colour.
 */
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;
using SkiaSharp;
using TeamReporter.App.Shared.Helpers;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts.Styles
{
    public class HandPositionAxisStyle : Zalrevel.Life.Charts.XamlAxisStyle
    {
        private readonly static float[] DashesSet = { 5, 5 };

        private const float DashesInterval = 20;
        private const float LineWidth = 4;

        public HandPositionAxisStyle()
        {
            Initialize();
        }

        #region User drawning
        /// <summary>
        /// Draws nothing when areas are hidden or the area is not a HandPositionAreaModel.
        /// </summary>
        protected override void DefaultAxisAreaRenderer(IAxisDrawingContext drawingContext, IAxisArea area)
        {
            if (!IsAreasVisible)
            {
                return;
            }

            var handPositionAreaModel = area as HandPositionAreaModel;
            if (handPositionAreaModel == null)
            {
                return;
            }

            using (var handPath = new SKPaint())
            {
                // Mapping From and To gives the line's horizontal span at the axis's vertical
                // midpoint.
                var startX = drawingContext.MapValueToCapPosition(handPositionAreaModel.From);
                var endX = drawingContext.MapValueToCapPosition(handPositionAreaModel.To);
                var centerY = drawingContext.DrawingRect.MidY;

                handPath.Style = SKPaintStyle.Stroke;
                handPath.StrokeWidth = LineWidth;

                if (handPositionAreaModel.IsGood)
                {
                    handPath.Color = SKColor.Parse(StyleHelper.GetColor("ColorGood").ToHex());
                }
                else
                {
                    handPath.Color = SKColor.Parse(StyleHelper.GetColor("ColorWarning").ToHex());
                    // Pattern of 5 on, 5 off, shifted by a dash phase of 20; good areas get no
                    // effect, so their line is solid.
                    handPath.PathEffect = SKPathEffect.CreateDash(DashesSet, DashesInterval);
                }
                drawingContext.Canvas.DrawLine(startX, centerY, endX, centerY, handPath);
            }
        }
        #endregion

        /// <summary>
        /// Hides points, scale labels, steps and the bar, and leaves only areas visible for the
        /// renderer.
        /// </summary>
        private void Initialize()
        {
            IsPointsVisible = false;
            IsScaleLabelVisible = false;
            IsScalePrimaryStepVisible = false;
            IsScaleSecondaryStepVisible = false;
            IsBarVisible = false;

            IsAreasVisible = true;
        }
    }
}
