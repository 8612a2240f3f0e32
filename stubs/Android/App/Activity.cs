// Stand-in of Android.App.Activity (Mono.Android): an activity is a context; receivers are registered
// through the Context members it inherits.
using Android.Content;

namespace Android.App
{
    public class Activity : Context
    {
    }
}
