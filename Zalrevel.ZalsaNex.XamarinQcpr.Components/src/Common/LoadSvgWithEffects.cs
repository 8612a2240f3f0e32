/*
 * Uses the same bindable Resource loading as LoadSvg. The constructor that takes a resource also
 * sets DrawMask, so the picture is painted with the base drop-shadow paint; the parameterless
 * constructor leaves DrawMask off.
 */
using Xamarin.Forms;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common
{
    public class LoadSvgWithEffects : BaseSkiaSvgImage
    {
        public LoadSvgWithEffects()
        {
        }

        public LoadSvgWithEffects(string resource)
        {
            Resource = resource;
            // Setting this after Resource still works, because LoadImage only requests a repaint
            // and the flag is read when the surface is painted.
            DrawMask = true;
        }

        public static readonly BindableProperty ResourceProperty =
            BindableProperty.Create("Resource", typeof(string), typeof(LoadSvg),
                propertyChanged: OnResourceImageChanged, defaultValue: "", defaultBindingMode: BindingMode.TwoWay);
        
        private static void OnResourceImageChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (oldvalue == newvalue || !(newvalue is string resouceId) || string.IsNullOrWhiteSpace(resouceId))
            {
                return;
            }
            
            ((LoadSvgWithEffects) bindable).LoadImage(resouceId);
        }

        public string Resource
        {
            get => (string) GetValue(ResourceProperty);
            set => SetValue(ResourceProperty, value);
        }
    }
}
