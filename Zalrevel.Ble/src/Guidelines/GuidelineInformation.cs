using Zalrevel.Ble.ServiceDefinitions.Guideline;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.Guidelines
{
    /// <summary>
    /// Bindable container tying a guideline set's status, description and details together. Each of
    /// the three is set as a whole and raises its own change notice.
    /// </summary>
    public class GuidelineInformation : BindableObject
    {
        /// <summary>
        /// The current data and status.
        /// </summary>
        public GuidelinesStatus Status
        {
            get => GetValue<GuidelinesStatus>();
            internal set => SetValue(value);
        }

        /// <summary>
        /// The informative description of the guidelines (human readable)
        /// </summary>
        public GuidelinesDescription Description
        {
            get => GetValue<GuidelinesDescription>();
            internal set => SetValue(value);
        }

        /// <summary>
        /// The guideline details.
        /// </summary>
        public GuidelineDetails Details
        {
            // Replacing Details swaps the whole object. Bindings to its inner values need the new
            // instance.
            get => GetValue<GuidelineDetails>();
            internal set => SetValue(value);
        }

        /// <summary>
        /// Returns a human-readable string representing this.
        /// <br/>
        /// <b>{Number}, {Organization}, {Flag}</b>
        /// </summary>
        public override string ToString()
        {
            // Throws NullReferenceException if Description or Status has not been set yet.
            return $"{Description.Number}, {Description.Organization}, {Status.Flag}";
        }
    }
}
