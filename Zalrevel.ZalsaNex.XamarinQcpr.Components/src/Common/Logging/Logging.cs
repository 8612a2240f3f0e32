/*
 * Extension methods that let any object, or a Type, write NLog messages prefixed with its type
 * name and the calling member. Every public method first calls Initialize. On the first call,
 * Initialize installs a configuration that routes all levels from Trace upward to a
 * DebuggerTarget; later calls return at once. Messages are built as TypeName.Member: message, and
 * each method skips building the message when its level is disabled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Logging
{
    public static class Logging { 
           
        private static readonly NLog.Logger Logger;

        static Logging()
        {
            // The named logger is used; the class logger is only a fallback for a null lookup.
            Logger = LogManager.GetLogger("Zalrevel.Qcpr.Life.Sample") ?? LogManager.GetCurrentClassLogger();
        }

        static bool _isInitialized;
        private static void Initialize()
        {
            if( _isInitialized )
                return;

            var config = new LoggingConfiguration();
            
            var consoleTarget = new DebuggerTarget { Name = "logconsole", Layout = "${message}${onexception:${newline}${exception:format=tostring}}" };
            // The "*" pattern matches every logger name.
            config.LoggingRules.Add( new LoggingRule("*", LogLevel.Trace, consoleTarget ) );
            
            LogManager.Configuration = config;

            // Must be set before the Info call below, because Info calls Initialize again and
            // would otherwise recurse without end.
            _isInitialized = true;
            
            Info( typeof( Logging ), "Initialized" );
        }
        
        /// <summary>
        /// The compiler fills callerFunction with the calling member's name, so callers normally
        /// omit it.
        /// </summary>
        public static void Trace<T>( this T caller, string message = "", [CallerMemberName] string callerFunction = "" )
        {
            Initialize();
            if ( !Logger.IsTraceEnabled )
                return;

            Logger.Trace( BuildMessage( caller, message, callerFunction ) );
        }

        public static void Info<T>( this T caller, string message, [CallerMemberName] string callerFunction = "" )
        {
            Initialize();
            if ( !Logger.IsInfoEnabled )
                return;

            Logger.Info( BuildMessage( caller, message, callerFunction ) );
        }
        
        public static void Warn<T>( this T caller, string message, Exception exception = null, [CallerMemberName] string callerFunction = "" )
        {
            Initialize();
            if ( !Logger.IsWarnEnabled )
                return;

            Logger.Warn( exception,  BuildMessage( caller, message, callerFunction ) );
        }
        
        public static void Error<T>( this T caller, Exception exception, [CallerMemberName] string callerFunction = "" )
        {
            // The exception's message becomes the text, and the exception itself is passed on so
            // the layout appends its full ToString output.
            Error( caller, exception.Message, exception, callerFunction );
        }
        
        public static void Error<T>( this T caller, string message, Exception exception = null, [CallerMemberName] string callerFunction = "" )
        {
            Initialize();
            if ( !Logger.IsErrorEnabled )
                return;
            
            Logger.Error( exception, BuildMessage( caller, message, callerFunction ) );
        }

        private static string BuildMessage<T>( T caller, string message = "", string callerFunction = "" )
        {
            var comment = new StringBuilder();  

            // Passing a Type, as Initialize does with typeof(Logging), logs that type's own name
            // ("Logging") and not the name of its runtime type.
            var type = (caller as Type) ?? caller.GetType();
            comment.Append( type.Name ?? "");

            // Function
            // Format: Classname.FunctionName
            if ( !string.IsNullOrWhiteSpace( callerFunction ) )
            {
                comment.Append("." + callerFunction);
            }
            
            // Message
            // Format:
            // Classname.FunctionName: Message
            if ( !string.IsNullOrWhiteSpace( message ) )
            {
                comment.Append(": " + message);
            }

            return comment.ToString();
        }

    }
}
