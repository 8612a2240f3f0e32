using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Zalrevel.FFmpeg.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.arthenica.mobileffmpeg']/class[@name='Config']"
	[global::Android.Runtime.RegisterAttribute ("com/arthenica/mobileffmpeg/Config", DoNotGenerateAcw=true)]
	public class Config : global::Java.Lang.Object {
		/// <summary>Prefix for an FFmpeg pipe.</summary>
		/// <java-name>
		/// MOBILE_FFMPEG_PIPE_PREFIX
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("MOBILE_FFMPEG_PIPE_PREFIX")]
		public const string MobileFfmpegPipePrefix = "mf_pipe_";
		/// <summary>
		/// <para>Default return code when execution is cancelled</para>
		/// </summary>
		/// <java-name>
		/// RETURN_CODE_CANCEL
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("RETURN_CODE_CANCEL")]
		public const int ReturnCodeCancel = 255;
		/// <summary>
		/// <para>Default return code when execution completes successfully</para>
		/// </summary>
		/// <java-name>
		/// RETURN_CODE_SUCCESS
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("RETURN_CODE_SUCCESS")]
		public const int ReturnCodeSuccess = 0;
		/// <summary>
		/// <para>Default log tag</para>
		/// </summary>
		/// <java-name>
		/// TAG
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("TAG")]
		public const string Tag = "mobile-ffmpeg";

		/// <summary>
		/// All static calls below resolve their method IDs against this one class handle.
		/// </summary>
		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Protected so only the runtime or subclasses wrap existing Java instances; Config exposes
		/// static members only.
		/// </summary>
		protected Config (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The JNI class name here must match the RegisterAttribute name above or every lookup
		/// fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/arthenica/mobileffmpeg/Config", typeof (Config));

		/// <summary>
		/// <para>Returns FFmpeg library build date.</para>
		/// </summary>
		/// <returns>
		/// <para>FFmpeg library build date</para>
		/// </returns>
		/// <java-name>
		/// getBuildDate
		/// </java-name>
		public static unsafe string BuildDate {
			[global::Android.Runtime.RegisterAttribute ("getBuildDate", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getBuildDate.()Ljava/lang/String;";
				// The returned local reference is handed to GetString with TransferLocalRef, which
				// releases it after copying, so it must not be deleted again.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para>Returns FFmpeg external libraries built into the loaded library.</para>
		/// </summary>
		/// <returns>
		/// <para>built-in external libraries</para>
		/// </returns>
		/// <java-name>
		/// getExternalLibraries
		/// </java-name>
		public static unsafe global::System.Collections.Generic.IList<string> ExternalLibraries {
			[global::Android.Runtime.RegisterAttribute ("getExternalLibraries", "()Ljava/util/List;", "")]
			get {
				const string __id = "getExternalLibraries.()Ljava/util/List;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The Java list is wrapped, not copied, so reading it later still calls into Java.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para>Returns FFmpeg version bundled within the library.</para>
		/// </summary>
		/// <returns>
		/// <para>FFmpeg version</para>
		/// </returns>
		/// <java-name>
		/// getFFmpegVersion
		/// </java-name>
		public static unsafe string FFmpegVersion {
			[global::Android.Runtime.RegisterAttribute ("getFFmpegVersion", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getFFmpegVersion.()Ljava/lang/String;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para>Returns whether this is an LTS build of the library.</para>
		/// </summary>
		/// <returns>
		/// <para>true if this is an LTS build</para>
		/// </returns>
		/// <java-name>
		/// isLTSBuild
		/// </java-name>
		public static unsafe bool IsLTSBuild {
			[global::Android.Runtime.RegisterAttribute ("isLTSBuild", "()Z", "")]
			get {
				const string __id = "isLTSBuild.()Z";
				// Primitive results come back by value and need no reference cleanup.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			}
		}

		/// <summary>
		/// <para>Returns output of last executed command without waiting for execution to complete.</para>
		/// </summary>
		/// <returns>
		/// <para>output of last command</para>
		/// </returns>
		/// <java-name>
		/// getLastCommandOutput
		/// </java-name>
		public static unsafe string LastCommandOutput {
			[global::Android.Runtime.RegisterAttribute ("getLastCommandOutput", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getLastCommandOutput.()Ljava/lang/String;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para>Returns last received statistics data generated running an FFmpeg command. This method does not support executing multiple concurrent commands. If you execute multiple commands at the same time, this method will return combined statistics for all commands.</para>
		/// </summary>
		/// <returns>
		/// <para>last received statistics data</para>
		/// </returns>
		/// <java-name>
		/// getLastReceivedStatistics
		/// </java-name>
		public static unsafe global::Zalrevel.FFmpeg.Android.Statistics LastReceivedStatistics {
			[global::Android.Runtime.RegisterAttribute ("getLastReceivedStatistics", "()Lcom/arthenica/mobileffmpeg/Statistics;", "")]
			get {
				const string __id = "getLastReceivedStatistics.()Lcom/arthenica/mobileffmpeg/Statistics;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// A null handle from Java gives a null result here.
				return global::Java.Lang.Object.GetObject<global::Zalrevel.FFmpeg.Android.Statistics> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para>Returns return code of last executed command without waiting for execution to complete.</para>
		/// </summary>
		/// <returns>
		/// <para>return code of last command</para>
		/// </returns>
		/// <java-name>
		/// getLastReturnCode
		/// </java-name>
		public static unsafe int LastReturnCode {
			[global::Android.Runtime.RegisterAttribute ("getLastReturnCode", "()I", "")]
			get {
				const string __id = "getLastReturnCode.()I";
				// Compare against ReturnCodeSuccess (0) and ReturnCodeCancel (255); other values
				// are passed through from the native side.
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, null);
				return __rm;
			}
		}

		/// <summary>
		/// <para>Returns current log level.</para>
		/// </summary>
		/// <returns>
		/// <para>current log level</para>
		/// </returns>
		/// <java-name>
		/// getLogLevel
		/// </java-name>
		public static unsafe global::Zalrevel.FFmpeg.Android.Level LogLevel {
			[global::Android.Runtime.RegisterAttribute ("getLogLevel", "()Lcom/arthenica/mobileffmpeg/Level;", "")]
			get {
				const string __id = "getLogLevel.()Lcom/arthenica/mobileffmpeg/Level;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Zalrevel.FFmpeg.Android.Level> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.RegisterAttribute ("setLogLevel", "(Lcom/arthenica/mobileffmpeg/Level;)V", "")]
			set {
				const string __id = "setLogLevel.(Lcom/arthenica/mobileffmpeg/Level;)V";
				try {
					// Argument buffers live on the stack only for this call; JNI copies the values
					// before returning.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null level is passed as a null Java reference rather than rejected here.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Keeps the managed wrapper alive until the Java call returns so its handle is
					// not collected mid-call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// <para>Returns package name.</para>
		/// </summary>
		/// <returns>
		/// <para>package name</para>
		/// </returns>
		/// <java-name>
		/// getPackageName
		/// </java-name>
		public static unsafe string PackageName {
			[global::Android.Runtime.RegisterAttribute ("getPackageName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getPackageName.()Ljava/lang/String;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para>Returns package version.</para>
		/// </summary>
		/// <returns>
		/// <para>package version</para>
		/// </returns>
		/// <java-name>
		/// getVersion
		/// </java-name>
		public static unsafe string Version {
			[global::Android.Runtime.RegisterAttribute ("getVersion", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getVersion.()Ljava/lang/String;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para>Closes a previously registered FFmpeg pipe.</para>
		/// </summary>
		/// <java-name>
		/// closeFFmpegPipe
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("closeFFmpegPipe", "(Ljava/lang/String;)V", "")]
		public static unsafe void CloseFFmpegPipe (string ffmpegPipePath)
		{
			// The Java string is a local reference created here, so the finally block must delete
			// it whether or not the call throws.
			IntPtr native_ffmpegPipePath = JNIEnv.NewString (ffmpegPipePath);
			const string __id = "closeFFmpegPipe.(Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_ffmpegPipePath);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_ffmpegPipePath);
			}
		}

		/// <summary>
		/// <para>Disables redirecting FFmpeg/FFprobe logs to stdout and stderr.</para>
		/// </summary>
		/// <java-name>
		/// disableRedirection
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("disableRedirection", "()V", "")]
		public static unsafe void DisableRedirection ()
		{
			const string __id = "disableRedirection.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		/// <summary>
		/// <para>Enables FFmpeg log callback function.</para>
		/// </summary>
		/// <java-name>
		/// enableLogCallback
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("enableLogCallback", "(Lcom/arthenica/mobileffmpeg/LogCallback;)V", "")]
		public static unsafe void EnableLogCallback (global::Zalrevel.FFmpeg.Android.ILogCallback newLogCallback)
		{
			const string __id = "enableLogCallback.(Lcom/arthenica/mobileffmpeg/LogCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Only the handle is passed; the Java side holds the callback, so the managed
				// object must stay reachable as long as callbacks are expected.
				__args [0] = new JniArgumentValue (newLogCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) newLogCallback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (newLogCallback);
			}
		}

		/// <summary>
		/// <para>Enables redirecting FFmpeg/FFprobe logs to stdout and stderr.</para>
		/// </summary>
		/// <java-name>
		/// enableRedirection
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("enableRedirection", "()V", "")]
		public static unsafe void EnableRedirection ()
		{
			const string __id = "enableRedirection.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		/// <summary>
		/// <para>Enables FFmpeg statistics callback function.</para>
		/// </summary>
		/// <java-name>
		/// enableStatisticsCallback
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("enableStatisticsCallback", "(Lcom/arthenica/mobileffmpeg/StatisticsCallback;)V", "")]
		public static unsafe void EnableStatisticsCallback (global::Zalrevel.FFmpeg.Android.IStatisticsCallback statisticsCallback)
		{
			const string __id = "enableStatisticsCallback.(Lcom/arthenica/mobileffmpeg/StatisticsCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null is passed straight through as a null reference.
				__args [0] = new JniArgumentValue (statisticsCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) statisticsCallback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (statisticsCallback);
			}
		}

		/// <summary>
		/// <para>Returns supported camera ids.</para>
		/// </summary>
		/// <returns>
		/// <para>supported camera ids, empty if no cameras are supported</para>
		/// </returns>
		/// <java-name>
		/// getSupportedCameraIds
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("getSupportedCameraIds", "(Landroid/content/Context;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<string> GetSupportedCameraIds (global::Android.Content.Context context)
		{
			const string __id = "getSupportedCameraIds.(Landroid/content/Context;)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Context is passed by handle; KeepAlive below protects it only for the duration
				// of the call.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// <para>Ignores a process signal. Multiple signals could be ignored by calling this method multiple times.</para>
		/// </summary>
		/// <java-name>
		/// ignoreSignal
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("ignoreSignal", "(Lcom/arthenica/mobileffmpeg/Signal;)V", "")]
		public static unsafe void IgnoreSignal (global::Zalrevel.FFmpeg.Android.Signal signal)
		{
			const string __id = "ignoreSignal.(Lcom/arthenica/mobileffmpeg/Signal;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Repeated calls add signals, per the summary; each call passes exactly one.
				__args [0] = new JniArgumentValue (signal == null ? IntPtr.Zero : ((global::Java.Lang.Object) signal).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (signal);
			}
		}

		/// <summary>
		/// <para>Prints last command output to logcat.</para>
		/// </summary>
		/// <java-name>
		/// printLastCommandOutput
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("printLastCommandOutput", "(I)V", "")]
		public static unsafe void PrintLastCommandOutput (int logPriority)
		{
			const string __id = "printLastCommandOutput.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The priority value is forwarded unchanged as a Java int.
			__args [0] = new JniArgumentValue (logPriority);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		/// <summary>
		/// <para>Creates a new FFmpeg pipe and returns its path.</para>
		/// </summary>
		/// <returns>
		/// <para>FFmpeg pipe path</para>
		/// </returns>
		/// <java-name>
		/// registerNewFFmpegPipe
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("registerNewFFmpegPipe", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string RegisterNewFFmpegPipe (global::Android.Content.Context context)
		{
			const string __id = "registerNewFFmpegPipe.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The returned path is copied into a managed string and its local reference
				// released by TransferLocalRef.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// <para>Sets last received statistics data to default. This method does not support executing multiple concurrent commands. When you execute multiple commands at the same time calling   this method will reset some statistics.</para>
		/// </summary>
		/// <java-name>
		/// resetStatistics
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("resetStatistics", "()V", "")]
		public static unsafe void ResetStatistics ()
		{
			const string __id = "resetStatistics.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		/// <summary>
		/// <para>Sets an environment variable.</para>
		/// </summary>
		/// <java-name>
		/// setEnvironmentVariable
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("setEnvironmentVariable", "(Ljava/lang/String;Ljava/lang/String;)I", "")]
		public static unsafe int SetEnvironmentVariable (string variableName, string variableValue)
		{
			// Both strings are created before the try; the finally block deletes both local
			// references.
			IntPtr native_variableName = JNIEnv.NewString (variableName);
			IntPtr native_variableValue = JNIEnv.NewString (variableValue);
			const string __id = "setEnvironmentVariable.(Ljava/lang/String;Ljava/lang/String;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_variableName);
				__args [1] = new JniArgumentValue (native_variableValue);
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_variableName);
				JNIEnv.DeleteLocalRef (native_variableValue);
			}
		}

		/// <summary>
		/// <para>Sets default font folder for font file name mapping and configuration.</para>
		/// </summary>
		/// <java-name>
		/// setFontDirectory
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("setFontDirectory", "(Landroid/content/Context;Ljava/lang/String;Ljava/util/Map;)V", "")]
		public static unsafe void SetFontDirectory (global::Android.Content.Context context, string fontDirectoryPath, global::System.Collections.Generic.IDictionary<string, string> fontNameMapping)
		{
			IntPtr native_fontDirectoryPath = JNIEnv.NewString (fontDirectoryPath);
			// The dictionary is converted into a new Java map whose local reference is deleted in
			// finally; later changes to fontNameMapping are not seen by Java.
			IntPtr native_fontNameMapping = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (fontNameMapping);
			const string __id = "setFontDirectory.(Landroid/content/Context;Ljava/lang/String;Ljava/util/Map;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_fontDirectoryPath);
				__args [2] = new JniArgumentValue (native_fontNameMapping);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_fontDirectoryPath);
				JNIEnv.DeleteLocalRef (native_fontNameMapping);
				// Keeps the context and dictionary wrappers alive until the native call finishes
				// using their handles.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (fontNameMapping);
			}
		}

		/// <summary>
		/// <para>Sets custom fontconfig configuration path.</para>
		/// </summary>
		/// <java-name>
		/// setFontconfigConfigurationPath
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("setFontconfigConfigurationPath", "(Ljava/lang/String;)I", "")]
		public static unsafe int SetFontconfigConfigurationPath (string path)
		{
			IntPtr native_path = JNIEnv.NewString (path);
			const string __id = "setFontconfigConfigurationPath.(Ljava/lang/String;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_path);
				// The int result is returned as-is with no mapping to exceptions.
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_path);
			}
		}
	}
}
