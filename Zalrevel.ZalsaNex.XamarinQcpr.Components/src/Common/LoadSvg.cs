/*
 * Exposes the SVG resource name as a bindable, two-way Resource property. Setting it to a new
 * non-blank string calls the base LoadImage, which loads the picture and repaints.
 */
using Xamarin.Forms;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common
{
    public class LoadSvg : BaseSkiaSvgImage
    {
        public LoadSvg()
        {
        }

        public LoadSvg(string resource)
        {
            Resource = resource; 
        }

        public static readonly BindableProperty ResourceProperty =
            BindableProperty.Create("Resource", typeof(string), typeof(LoadSvg),
                propertyChanged: OnResourceImageChanged, defaultValue: "", defaultBindingMode: BindingMode.TwoWay);
        
        private static void OnResourceImageChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // Null, blank or non-string values are ignored, so the default value never starts a
            // load.
            if (oldvalue == newvalue || !(newvalue is string resouceId) || string.IsNullOrWhiteSpace(resouceId))
            {
                return;
            }
            
            ((LoadSvg) bindable).LoadImage(resouceId);
        }

        public string Resource
        {
            get => (string) GetValue(ResourceProperty);
            set => SetValue(ResourceProperty, value);
        }
    }
}
