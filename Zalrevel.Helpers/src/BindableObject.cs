using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Helpers
{
    /// <summary>
    /// Keeps property values by property name and raises PropertyChanged when a value changes.
    /// </summary>
    public abstract class BindableObject : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns defaultValue until the property has been set.
        /// </summary>
        protected T GetValue<T>(T defaultValue = default, [CallerMemberName] string propertyName = null)
        {
            lock (_values)
                return _values.TryGetValue(propertyName, out var value) ? (T)value : defaultValue;
        }

        /// <summary>
        /// True, and PropertyChanged raised, only when the stored value changed.
        /// </summary>
        protected bool SetValue<T>(T value, [CallerMemberName] string propertyName = null)
        {
            lock (_values)
            {
                if (_values.TryGetValue(propertyName, out var oldValue) && EqualityComparer<T>.Default.Equals((T)oldValue, value))
                    return false;

                _values[propertyName] = value;
            }

            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Completes once the named property reads the given value (at once if it already does).
        /// A timeout of -1 waits without limit; otherwise a TimeoutException is thrown when the
        /// value is not reached within timeout milliseconds.
        /// </summary>
        protected async Task WaitForPropertyToBeOfValue<T>(string propertyName, T value, int timeout = -1, string logCategory = "NoFlag")
        {
            var property = GetType().GetProperty(propertyName);
            bool HasValue() => EqualityComparer<T>.Default.Equals((T)property.GetValue(this), value);

            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == propertyName && HasValue()) tcs.TrySetResult(true);
            }

            PropertyChanged += OnPropertyChanged;
            try
            {
                if (HasValue()) return;
                Logger.Trace($"{this} : waiting for {propertyName} to be {value}", logCategory);
                await (timeout == -1 ? tcs.Task : tcs.Task.WithTimeoutInMs(timeout));
            }
            finally
            {
                PropertyChanged -= OnPropertyChanged;
            }
        }
    }
}
