using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Zalrevel.FFmpeg.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.arthenica.mobileffmpeg']/class[@name='FFmpeg']"
	[global::Android.Runtime.RegisterAttribute ("com/arthenica/mobileffmpeg/FFmpeg", DoNotGenerateAcw=true)]
	public class FFmpeg : global::Java.Lang.Object {

		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		protected FFmpeg (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Peer members for the Java FFmpeg class; every static call in this type is dispatched
		/// through them.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/arthenica/mobileffmpeg/FFmpeg", typeof (FFmpeg));

		/// <summary>
		/// <para>Cancels all executions.</para>
		/// </summary>
		/// <java-name>
		/// cancel
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("cancel", "()V", "")]
		public static unsafe void Cancel ()
		{
			const string __id = "cancel.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		/// <summary>
		/// <para>Cancels an ongoing FFmpeg operation. <p> If an FFmpeg operation has already finished running, calling this method has no effect. <p> Works only when FFmpeg is executed by using {@code executeAsync} methods. It has no effect on {@code execute} methods.</para>
		/// </summary>
		/// <param name="executionId">id of the execution</param>
		/// <java-name>
		/// cancel
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("cancel", "(J)V", "")]
		public static unsafe void Cancel (long executionId)
		{
			const string __id = "cancel.(J)V";
			// The 64-bit execution ID returned by ExecuteAsync is passed back unchanged.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (executionId);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		/// <summary>
		/// <para>Synchronously executes FFmpeg command provided. Space character is used to split command into arguments. <p> You can use single or double quote characters to specify arguments inside your command.</para>
		/// </summary>
		/// <java-name>
		/// execute
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("execute", "(Ljava/lang/String;)I", "")]
		public static unsafe int Execute (string command)
		{
			// The command string is copied to Java and split there; this side does no parsing.
			IntPtr native_command = JNIEnv.NewString (command);
			const string __id = "execute.(Ljava/lang/String;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_command);
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_command);
			}
		}

		/// <summary>
		/// <para>Synchronously executes FFmpeg command provided. Delimiter parameter is used to split command into arguments. <p> You can use single or double quote characters to specify arguments inside your command.</para>
		/// </summary>
		/// <java-name>
		/// execute
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.RegisterAttribute ("execute", "(Ljava/lang/String;Ljava/lang/String;)I", "")]
		public static unsafe int Execute (string command, string delimiter)
		{
			IntPtr native_command = JNIEnv.NewString (command);
			// Both strings get local references, and both are deleted in finally even if execute
			// throws.
			IntPtr native_delimiter = JNIEnv.NewString (delimiter);
			const string __id = "execute.(Ljava/lang/String;Ljava/lang/String;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_command);
				__args [1] = new JniArgumentValue (native_delimiter);
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_command);
				JNIEnv.DeleteLocalRef (native_delimiter);
			}
		}

		/// <summary>
		/// <para>Synchronously executes FFmpeg command provided. Command is passed in an array with each command parameter sent as a separate array item.</para>
		/// </summary>
		/// <java-name>
		/// execute
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("execute", "([Ljava/lang/String;)I", "")]
		public static unsafe int Execute (string[] arguments)
		{
			// A Java copy of the array is built; changes Java makes are copied back into arguments
			// afterward.
			IntPtr native_arguments = JNIEnv.NewArray (arguments);
			const string __id = "execute.([Ljava/lang/String;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_arguments);
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				// NewArray is skipped for null input, so there is no copy-back or delete in that
				// case.
				if (arguments != null) {
					JNIEnv.CopyArray (native_arguments, arguments);
					JNIEnv.DeleteLocalRef (native_arguments);
				}
				GC.KeepAlive (arguments);
			}
		}

		/// <summary>
		/// <para>Asynchronously executes FFmpeg command provided. Space character is used to split command into arguments. <p> You can use single or double quote characters to specify arguments inside your command. <p>  It is possible to use arguments described in {@link FFmpeg#execute(String)} here. This method returns immediately, so you can not get execution result via return value. Instead, you need to provide an {@link ExecuteCallback} function to receive the result.</para>
		/// </summary>
		/// <java-name>
		/// executeAsync
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("executeAsync", "(Ljava/lang/String;Lcom/arthenica/mobileffmpeg/ExecuteCallback;)J", "")]
		public static unsafe long ExecuteAsync (string command, global::Zalrevel.FFmpeg.Android.IExecuteCallback executeCallback)
		{
			IntPtr native_command = JNIEnv.NewString (command);
			const string __id = "executeAsync.(Ljava/lang/String;Lcom/arthenica/mobileffmpeg/ExecuteCallback;)J";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_command);
				__args [1] = new JniArgumentValue (executeCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) executeCallback).Handle);
				// Returns the execution ID right away; the result arrives through the callback.
				var __rm = _members.StaticMethods.InvokeInt64Method (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_command);
				GC.KeepAlive (executeCallback);
			}
		}

		/// <summary>
		/// <para>Asynchronously executes FFmpeg command provided. Space character is used to split command into arguments. <p> You can use single or double quote characters to specify arguments inside your command. <p>  It is possible to use arguments described in {@link FFmpeg#execute(String)} here. This method returns immediately, so you can not get execution result via return value. Instead, you need to provide an {@link ExecuteCallback} function to receive the result.</para>
		/// </summary>
		/// <java-name>
		/// executeAsync
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("executeAsync", "(Ljava/lang/String;Lcom/arthenica/mobileffmpeg/ExecuteCallback;Ljava/util/concurrent/Executor;)J", "")]
		public static unsafe long ExecuteAsync (string command, global::Zalrevel.FFmpeg.Android.IExecuteCallback executeCallback, global::Java.Util.Concurrent.IExecutor executor)
		{
			IntPtr native_command = JNIEnv.NewString (command);
			const string __id = "executeAsync.(Ljava/lang/String;Lcom/arthenica/mobileffmpeg/ExecuteCallback;Ljava/util/concurrent/Executor;)J";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_command);
				__args [1] = new JniArgumentValue (executeCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) executeCallback).Handle);
				// A null executor is passed through as a null reference and left to the Java
				// method.
				__args [2] = new JniArgumentValue (executor == null ? IntPtr.Zero : ((global::Java.Lang.Object) executor).Handle);
				var __rm = _members.StaticMethods.InvokeInt64Method (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_command);
				GC.KeepAlive (executeCallback);
				GC.KeepAlive (executor);
			}
		}

		/// <summary>
		/// <para>Asynchronously executes FFmpeg command provided. Command is passed in an array with each command parameter sent as a separate array item. <p>  It is possible to use arguments described in {@link FFmpeg#execute(String[])} here. This method  returns immediately, so you can not get execution result via return value. Instead, you need to provide an {@link ExecuteCallback} function to receive the result.</para>
		/// </summary>
		/// <java-name>
		/// executeAsync
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("executeAsync", "([Ljava/lang/String;Lcom/arthenica/mobileffmpeg/ExecuteCallback;)J", "")]
		public static unsafe long ExecuteAsync (string[] arguments, global::Zalrevel.FFmpeg.Android.IExecuteCallback executeCallback)
		{
			IntPtr native_arguments = JNIEnv.NewArray (arguments);
			const string __id = "executeAsync.([Ljava/lang/String;Lcom/arthenica/mobileffmpeg/ExecuteCallback;)J";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_arguments);
				__args [1] = new JniArgumentValue (executeCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) executeCallback).Handle);
				var __rm = _members.StaticMethods.InvokeInt64Method (__id, __args);
				return __rm;
			} finally {
				if (arguments != null) {
					// Copy-back runs after the call returns, while the job may still be running
					// asynchronously.
					JNIEnv.CopyArray (native_arguments, arguments);
					JNIEnv.DeleteLocalRef (native_arguments);
				}
				GC.KeepAlive (arguments);
				GC.KeepAlive (executeCallback);
			}
		}

		/// <summary>
		/// <para>Asynchronously executes FFmpeg command provided. Command is passed in an array with each command parameter sent as a separate array item. <p>  It is possible to use arguments described in {@link FFmpeg#execute(String[])} here. This method  returns immediately, so you can not get execution result via return value. Instead, you need to provide an {@link ExecuteCallback} function to receive the result.</para>
		/// </summary>
		/// <java-name>
		/// executeAsync
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("executeAsync", "([Ljava/lang/String;Lcom/arthenica/mobileffmpeg/ExecuteCallback;Ljava/util/concurrent/Executor;)J", "")]
		public static unsafe long ExecuteAsync (string[] arguments, global::Zalrevel.FFmpeg.Android.IExecuteCallback executeCallback, global::Java.Util.Concurrent.IExecutor executor)
		{
			IntPtr native_arguments = JNIEnv.NewArray (arguments);
			const string __id = "executeAsync.([Ljava/lang/String;Lcom/arthenica/mobileffmpeg/ExecuteCallback;Ljava/util/concurrent/Executor;)J";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_arguments);
				__args [1] = new JniArgumentValue (executeCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) executeCallback).Handle);
				__args [2] = new JniArgumentValue (executor == null ? IntPtr.Zero : ((global::Java.Lang.Object) executor).Handle);
				var __rm = _members.StaticMethods.InvokeInt64Method (__id, __args);
				return __rm;
			} finally {
				if (arguments != null) {
					JNIEnv.CopyArray (native_arguments, arguments);
					JNIEnv.DeleteLocalRef (native_arguments);
				}
				GC.KeepAlive (arguments);
				GC.KeepAlive (executeCallback);
				GC.KeepAlive (executor);
			}
		}

		/// <summary>
		/// <para>Lists all executions.</para>
		/// </summary>
		/// <returns>
		/// <para>all executions</para>
		/// </returns>
		/// <java-name>
		/// listExecutions
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("listExecutions", "()Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Zalrevel.FFmpeg.Android.FFmpegExecution> ListExecutions ()
		{
			const string __id = "listExecutions.()Ljava/util/List;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Each element is wrapped as an FFmpegExecution peer when it is read from the live
			// Java list.
			return global::Android.Runtime.JavaList<global::Zalrevel.FFmpeg.Android.FFmpegExecution>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
