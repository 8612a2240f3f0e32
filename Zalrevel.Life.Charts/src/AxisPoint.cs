/*
 * A single bindable instant on an axis. AxisData draws it when its Position is in view and
 * includes it when finding the data's earliest and latest time.
 */
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;
using Zalrevel.Life.Charts.Helpers;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    public class AxisPoint : BindableObject, IAxisPoint
    {
        /// <summary>
        /// Position can be any DateTime, including MinValue or MaxValue, which the span lookups do
        /// not exclude for points.
        /// </summary>
        public AxisPoint(System.DateTime position)
        {
            Position = position;
        }

        public static readonly BindableProperty PositionProperty = BindableProperty.Create(
            nameof(Position), typeof(System.DateTime), typeof(AxisPoint));

        public System.DateTime Position
        {
            get => this.GetValue<System.DateTime>(PositionProperty);
            set => SetValue(PositionProperty, value);
        }
    }
}
