/*
 * Binds a generic Java parser that turns a message object into an Android Bundle; the
 * JavaTypeParameters attribute records the Java type parameter T, which C# drops.
 */
using System;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Interfaces {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evvador.android.sdk.interfaces']/interface[@name='INotificationParser']"
	[Register ("com/evvador/android/sdk/interfaces/INotificationParser", "", "Com.Evvador.Android.Sdk.Interfaces.INotificationParserInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public partial interface INotificationParser : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		// Because T is erased, the argument is typed Java.Lang.Object and the JNI signature uses
		// java/lang/Object; callers pass whatever object the Java side's T stands for.
		[Register ("toBundle", "(Ljava/lang/Object;)Landroid/os/Bundle;", "GetToBundle_Ljava_lang_Object_Handler:Com.Evvador.Android.Sdk.Interfaces.INotificationParserInvoker, EvvaDor.Bindings.Android")]
		global::Android.OS.Bundle? ToBundle (global::Java.Lang.Object? p0);

	}
}
