/*
 * Exposes the Java library's build constants as C# constants and wraps its Java class. Every JNI
 * lookup for the type goes through one shared static peer-members object. The public constructor
 * creates a Java instance only when no handle is attached yet. C# constants are copied into
 * calling code at compile time, so changing a value here needs callers to be rebuilt.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Zalrevel.FFmpeg.Android
{
	[global::Android.Runtime.RegisterAttribute ("com/arthenica/mobileffmpeg/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {
		/// <java-name>
		/// APPLICATION_ID
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.RegisterAttribute ("APPLICATION_ID")]
		public const string ApplicationId = "com.arthenica.mobileffmpeg";
		/// <java-name>
		/// BUILD_TYPE
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("BUILD_TYPE")]
		public const string BuildType = "release";
		/// <java-name>
		/// DEBUG
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("DEBUG")]
		public const bool Debug = false;
		/// <java-name>
		/// FLAVOR
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("FLAVOR")]
		public const string Flavor = "";
		/// <java-name>
		/// LIBRARY_PACKAGE_NAME
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = "com.arthenica.mobileffmpeg";
		/// <java-name>
		/// VERSION_CODE
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("VERSION_CODE")]
		public const int VersionCode = 240440;
		/// <java-name>
		/// VERSION_NAME
		/// </java-name>
		[global::Android.Runtime.RegisterAttribute ("VERSION_NAME")]
		public const string VersionName = "4.4";

		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds the Java class name to this managed type; class_ref, ThresholdClass, ThresholdType
		/// and JniPeerMembers all read from this single instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/arthenica/mobileffmpeg/BuildConfig", typeof (BuildConfig));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.arthenica.mobileffmpeg']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public BuildConfig ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes a zero handle, so a nonzero Handle here means one was already
			// attached and a second Java object must not be created.
			if (Handle != IntPtr.Zero)
				return;


			// Creation runs in three ordered steps: start, bind the handle, then finish; the
			// handle is set before FinishCreateInstance so that step sees this wrapper bound.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands ownership of the returned local reference to this wrapper.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
