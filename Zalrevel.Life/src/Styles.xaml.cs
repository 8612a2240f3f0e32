/*
 * Defines a XAML resource dictionary, compiled at build time, whose entries are filled in when an
 * instance is constructed.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Zalrevel.Life.Converters;
using Zalrevel.Life.Converters.ByteArray;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalrevel.Life
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class Styles : ResourceDictionary
	{
		
		public Styles ()
		{
			// Loads the XAML-declared entries into this dictionary, so lookups find nothing until
			// this call returns.
			InitializeComponent ();
		}
	}
}
