/*
 * Extension methods let any ILoggableObject log through Logger. Each builds a line from the
 * object's string form plus either the message or, when the message is blank, the calling member's
 * name. It then forwards that line with a flag that defaults to "NoFlag".
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace Zalrevel.Helpers.Logging {
    public static class LoggableObjectExtensions {
        private static string BuildString(ILoggableObject loggableObject, string message, string callerFunction) {
            var sb = new StringBuilder();
            sb.Append($"{loggableObject}");
            // Example: an object printing "Cart" with message "saved" gives "Cart : saved". With
            // an empty or whitespace message from a method Checkout, it gives "Cart > Checkout",
            // where CallerMemberName supplies the name.
            sb.Append(!string.IsNullOrWhiteSpace(message) ? $" : {message}" : $" > {callerFunction}");

            return sb.ToString();
        }


        public static void Trace(this ILoggableObject loggableObject, string message = "", string flag = "NoFlag",
            [CallerMemberName] string callerFunction = "") {
            Logger.Trace(BuildString(loggableObject, message, callerFunction), flag);
        }

        public static void Info(this ILoggableObject loggableObject, string message = "", string flag = "NoFlag",
            [CallerMemberName] string callerFunction = "") {
            Logger.Info(BuildString(loggableObject, message, callerFunction), flag);
        }

        public static void Warn(this ILoggableObject loggableObject, string message = "", string flag = "NoFlag", Exception exception = null,
            [CallerMemberName] string callerFunction = "") {
            Logger.Warn(BuildString(loggableObject, message, callerFunction), flag, exception);
        }

        /// <summary>
        /// Unlike the other levels, this overload has no default message.
        /// </summary>
        public static void Error(this ILoggableObject loggableObject, string message, string flag = "NoFlag", Exception exception = null,
            [CallerMemberName] string callerFunction = "") {
            Logger.Error(BuildString(loggableObject, message, callerFunction), flag, exception);
        }

        public static void Error(this ILoggableObject loggableObject, Exception exception, string flag = "NoFlag",
            [CallerMemberName] string callerFunction = "") {
            // The exception's Message becomes the text, so the caller name shows only when that
            // message is blank. The exception must not be null, since its Message is read here.
            Logger.Error(BuildString(loggableObject, exception.Message, callerFunction), flag, exception);
        }
    }
}
