/*
 * Keeps one shared, change-notifying record of the selected debrief tab, reached only through
 * Current.
 */
using System.ComponentModel;
using PropertyChanged;
namespace TeamReporter.App.Shared.Services
{
    public class MenuManager: INotifyPropertyChanged 
    {
        public static MenuManager Current { get; } = new MenuManager();


        public int CurrentDebriefTab { get; set; } = 0;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private so that Current stays the sole instance.
        /// </summary>
        private MenuManager() {}
    }
}
