using System.Threading;
using System.Threading.Tasks;

namespace TeamReporter.App.Shared.Services
{
    public interface IAlertDialogService
    {
        /// <summary>
        /// Completes with true when accept is chosen and false when cancel is chosen.
        /// </summary>
        Task<bool> ConfirmAsync(string title, string message, string accept, string cancel,
            CancellationToken? cancellationToken = default(CancellationToken?));

        /// <summary>
        /// Asks to confirm a removal; true when the removal is confirmed.
        /// </summary>
        Task<bool> RemoveAlertAsync(string title, string message, CancellationToken? cancellationToken = default(CancellationToken?));

        Task AlertAsync(string title, string message, string accept);

        void Toast(string message);
    }
}
