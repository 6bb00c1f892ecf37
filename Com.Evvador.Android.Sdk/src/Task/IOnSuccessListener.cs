/*
 * Binds a Java success-callback interface so that .NET code can implement it or call Java
 * implementations, with an invoker class wrapping Java-side objects.
 */
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.Task;

[global::Android.Runtime.Register("com/evvador/android/sdk/task/OnSuccessListener", "", "Com.Evvador.Android.Sdk.Task.IOnSuccessListenerInvoker")]
[global::Java.Interop.JavaTypeParameters(new string[] { "TResult" })]
public interface IOnSuccessListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
    // The JNI signature takes one Java Object and returns void, so the Java generic TResult
    // reaches managed code as a nullable Java.Lang.Object.
    [global::Android.Runtime.Register("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler:Com.Evvador.Android.Sdk.Task.IOnSuccessListenerInvoker, EvvaDor.Bindings.Android")]
    void OnSuccess(global::Java.Lang.Object? p0);
}
