/*
 * Keeps a child grid at a fixed width-to-height ratio inside whatever space the view is given. The
 * constructor nests ChildGrid inside a private main grid. The public Children property sends added
 * views to ChildGrid. On each SizeChanged, ChildGrid's requested size is recomputed from the main
 * grid's current size and the stored ratio. SetComponentRatio only stores a new ratio, so it takes
 * effect at the next size change.
 */
using System;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Logging;
using Xamarin.Forms;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common
{
    /// <summary>
    /// Responsible to maintain ratio as per child requirements
    /// </summary>
    public class BaseGridView : Grid
    {
        private readonly Grid _mainGrid = new Grid();

        /// <summary>
        /// Hides Grid.Children so that views added by callers land in the clipped ChildGrid and not
        /// beside the main grid.
        /// </summary>
        public new IGridList<View> Children => ChildGrid.Children;

        public readonly Grid ChildGrid = new Grid();

        private double _componentRatio = 1.0f;

        public BaseGridView() : base()
        {
            SizeChanged += OnSizeChanged;
            ChildGrid.IsClippedToBounds = true;
            _mainGrid.Children.Add(ChildGrid);
            base.Children.Add(_mainGrid);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // E.g. a 400x200 main grid gives 2.0; with ratio 1.0 the first branch requests a
            // centred 200x200 child.
            var parentStackRatio = _mainGrid.Width / _mainGrid.Height;

            ChildGrid.HorizontalOptions = LayoutOptions.Center;
            ChildGrid.VerticalOptions = LayoutOptions.Center;

            if (parentStackRatio > _componentRatio)
            {
                ChildGrid.WidthRequest = _componentRatio * _mainGrid.Height;
                ChildGrid.HeightRequest = _mainGrid.Height;
            }
            else if (parentStackRatio < _componentRatio)
            {
                ChildGrid.WidthRequest = _mainGrid.Width;
                ChildGrid.HeightRequest = (1.0f / _componentRatio) * _mainGrid.Width;
            }
            else
            {
                ChildGrid.HeightRequest = _mainGrid.Height;
                ChildGrid.WidthRequest = _mainGrid.Width;
            }
        }

        public void SetComponentRatio(double stackWidthHeightRatio)
        {
            _componentRatio = stackWidthHeightRatio;
        }

        public double GetHeightValue()
        {
            return ChildGrid.Height;
        }
    }
}
