// Stand-in for Xamarin.Essentials.Email: prints the message the mail composer would open with.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"[email] would compose to {string.Join(", ", message.To)}: {message.Subject}");
            Console.WriteLine(message.Body);
            return Task.CompletedTask;
        }
    }
}
