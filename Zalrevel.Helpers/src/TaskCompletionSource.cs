/*
 * A non-generic completion source over object whose completion result is always null.
 */
using System.Threading.Tasks;

namespace Zalrevel.Helpers
{
    public class TaskCompletionSource : TaskCompletionSource<object>
    {
        public void SetCompleted() => SetResult(null);

        public void TrySetCompleted() => TrySetResult(null);
    }
}
