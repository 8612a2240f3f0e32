/*
 * A bindable time span on an axis, set by From and To. AxisData filters it against the view and
 * scans it when finding the data's first and last time.
 */
using System;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;
using Zalrevel.Life.Charts.Helpers;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    public class AxisArea : BindableObject, IAxisArea
    {
        /// <summary>
        /// Both ends are stored as given, with no check on their order.
        /// </summary>
        public AxisArea(System.DateTime from, System.DateTime to)
        {
            From = from;
            To = to;
        }

        /// <summary>
        /// A From of DateTime.MinValue counts as open and is ignored by AxisData.GetFirstDataTime;
        /// a To of MaxValue is likewise ignored by GetLastDataTime.
        /// </summary>
        public static readonly BindableProperty FromProperty = BindableProperty.Create(
            nameof(From), typeof(System.DateTime), typeof(AxisArea));

        public System.DateTime From
        {
            get => this.GetValue<System.DateTime>(FromProperty);
            set => SetValue(FromProperty, value);
        }


        public static readonly BindableProperty ToProperty = BindableProperty.Create(
            nameof(To), typeof(System.DateTime),
            typeof(AxisArea));

        public System.DateTime To
        {
            get => this.GetValue<System.DateTime>(ToProperty);
            set => SetValue(ToProperty, value);
        }
    }
}
