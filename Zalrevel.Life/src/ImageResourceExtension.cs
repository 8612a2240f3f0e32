/*
 * Turns a XAML markup value that names an embedded resource into an image source. Source is either
 * a bare logical name, looked up in this class's own assembly, or "assembly:name", where the
 * assembly is found by simple name among those already loaded in the current AppDomain. Each
 * failure logs a warning and returns null instead of throwing.
 */
using System;
using System.Linq;

using System.Reflection;

using Zalrevel.Helpers.Logging;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalrevel.Life
{
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }
        
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;
            
            var assembly       = GetType().Assembly;
            var resourceLogicalName = Source ?? "";
            
            if (Source.Contains(":"))
            {
                var split = Source.Split(':');
                // Example: "Zalrevel.Life:img.png" splits into two parts and passes, while "a:b:c"
                // gives three parts and is rejected.
                if (split.Length != 2)
                {
                    Logger.Warn($"Too many components in '{Source}'. Should be in format 'assembly:resourceLogicalName'");
                    return null;
                }
                //Get the needed assembly
                assembly = GetAssemblyFromName(split[0]);
                resourceLogicalName = split[1];
            }
            
            // Null here only when the "assembly:" prefix named an assembly that is not loaded.
            if (assembly == null)
            {
                Logger.Warn($"Can't find target assembly");
                return null;
            }

            // Catches input such as "Zalrevel.Life:", whose empty second part would otherwise
            // reach the manifest lookup.
            if (string.IsNullOrWhiteSpace(resourceLogicalName))
            {
                Logger.Warn($"Wrong ResourceName '{resourceLogicalName}'");
                return null;
            }
            
            //Make sure the named resource is not absent
            if (!assembly.GetManifestResourceNames().Contains(resourceLogicalName))
            {
                Logger.Warn($"Can't find '{resourceLogicalName}' in assembly {assembly.FullName}");
                 return null;
            } 

            // The manifest stream is opened only when the image source invokes this factory, not
            // when the markup is evaluated.
            return ImageSource.FromStream(() => assembly.GetManifestResourceStream(resourceLogicalName));
        }

        //Retrieve the real assembly by searching current AppDomain
        //ASSUMPTION: Assembly MUST be loaded
        private Assembly GetAssemblyFromName(string name) 
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Names are compared ignoring case, and the first loaded match is returned.
                if(assembly.GetName().Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    return assembly;
            }
            return null;
        }  

    }
}
