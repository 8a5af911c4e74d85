/*
 * Exposes a Java notification priority queue object to managed code through JNI. Each Java method
 * gets three pieces that work together: a cached method ID, a public virtual member that calls
 * into Java, and a static callback pair (a handler factory and an n_ method) that lets Java calls
 * reach managed overrides. The class reference and every method ID are looked up on first use and
 * then reused. Callers reach the Java singleton through Instance and then call the queue
 * operations on the returned wrapper.
 */
using System;
using Android.Runtime;

namespace Com.Galmeria.Push.Notificationqueue
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']"
	[global::Android.Runtime.Register("com/galmeria/push/notificationqueue/NotificationPriorityQueue", DoNotGenerateAcw=true)]
	public class NotificationPriorityQueue : global::Java.Lang.Object
	{

		/// <summary>
		/// Holds the JNI method ID of the static getInstance method; IntPtr.Zero means it has not
		/// been resolved yet.
		/// </summary>
		static IntPtr id_getInstance;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue Instance {
			[global::Android.Runtime.Register ("getInstance", "()Lcom/galmeria/push/notificationqueue/NotificationPriorityQueue;", "GetGetInstanceHandler")]
			get {
				// The method ID is resolved on the first read and reused on every later read, so
				// the JNI lookup by name and signature happens only once.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/galmeria/push/notificationqueue/NotificationPriorityQueue;");
				// TransferLocalRef gives the wrapper ownership of the local reference returned by
				// the static call, so the caller does not free it separately.
				return global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cache slot that FindClass fills through its ref parameter, so class_ref resolves the
		/// Java class once and returns the stored handle after that.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// Every method ID lookup and the static getInstance call depend on this class
				// handle.
				return JNIEnv.FindClass ("com/galmeria/push/notificationqueue/NotificationPriorityQueue", ref java_class_handle);
			}
		}

		/// <summary>
		/// Names the Java class whose own implementations the nonvirtual call branches below
		/// invoke.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every instance member to tell a plain wrapper apart from a
		/// managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (NotificationPriorityQueue); }
		}

		/// <summary>
		/// Used when wrapping an existing Java instance; transfer states whether this wrapper takes
		/// over the given reference or leaves it with the caller.
		/// </summary>
		protected NotificationPriorityQueue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// These delegate caches stay null until their handler factory first runs, and each is then
		/// built only once.
		/// </summary>
		static Delegate cb_isNotificationQueueFull;
		static Delegate cb_getNotificationQueue;
		static Delegate cb_addNotificationToQueue_Ljava_lang_Long_;
		static Delegate cb_containsNotification_Ljava_lang_Long_;
		static Delegate cb_notificationQueueSize;
		static Delegate cb_printQueue;
		static Delegate cb_removeBottomOfQueue_Landroid_app_NotificationManager_;
		static Delegate cb_removeMessageFromNotificationManager_Landroid_app_NotificationManager_J;
		static Delegate cb_removeNotificationFromQueue_Ljava_lang_Long_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on IsNotificationQueueFull, so Java can route
		/// isNotificationQueueFull calls into n_IsNotificationQueueFull when a managed subclass
		/// overrides the property.
		/// </summary>
		static Delegate GetIsNotificationQueueFullHandler ()
		{
			if (cb_isNotificationQueueFull == null)
				cb_isNotificationQueueFull = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsNotificationQueueFull);
			return cb_isNotificationQueueFull;
		}

		/// <summary>
		/// The Java this reference is wrapped with DoNotTransfer because it still belongs to the
		/// Java caller. Reading the virtual property then runs any managed override.
		/// </summary>
		static bool n_IsNotificationQueueFull (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsNotificationQueueFull;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for the no-argument isNotificationQueueFull, whose signature returns a
		/// boolean (Z).
		/// </summary>
		static IntPtr id_isNotificationQueueFull;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='isNotificationQueueFull' and count(parameter)=0]"
		public virtual unsafe bool IsNotificationQueueFull {
			[global::Android.Runtime.Register ("isNotificationQueueFull", "()Z", "GetIsNotificationQueueFullHandler")]
			get {
				if (id_isNotificationQueueFull == IntPtr.Zero)
					id_isNotificationQueueFull = JNIEnv.GetMethodID (class_ref, "isNotificationQueueFull", "()Z");
				// An exact-type instance makes a normal virtual call. A subclass instance makes a
				// nonvirtual call to this Java class's own method. For example, a subclass that
				// overrides this property and reads base.IsNotificationQueueFull lands in the else
				// branch. A virtual call there would go back through Java into the override and
				// recurse without end. The method ID in that branch is looked up on every call and
				// is not cached.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isNotificationQueueFull);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isNotificationQueueFull", "()Z"));
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler for getNotificationQueue; it follows the same lazy delegate caching as the other
		/// handler factories.
		/// </summary>
		static Delegate GetGetNotificationQueueHandler ()
		{
			if (cb_getNotificationQueue == null)
				cb_getNotificationQueue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNotificationQueue);
			return cb_getNotificationQueue;
		}

		/// <summary>
		/// Returns the queue property to Java.
		/// </summary>
		static IntPtr n_GetNotificationQueue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the managed PriorityQueue wrapper back into a local JNI
			// reference that Java can receive as the return value.
			return JNIEnv.ToLocalJniHandle (__this.NotificationQueue);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getNotificationQueue, whose signature returns a
		/// java.util.PriorityQueue.
		/// </summary>
		static IntPtr id_getNotificationQueue;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='getNotificationQueue' and count(parameter)=0]"
		public virtual unsafe global::Java.Util.PriorityQueue NotificationQueue {
			[global::Android.Runtime.Register ("getNotificationQueue", "()Ljava/util/PriorityQueue;", "GetGetNotificationQueueHandler")]
			get {
				if (id_getNotificationQueue == IntPtr.Zero)
					id_getNotificationQueue = JNIEnv.GetMethodID (class_ref, "getNotificationQueue", "()Ljava/util/PriorityQueue;");
				// In both branches the returned local reference is wrapped with TransferLocalRef,
				// so the PriorityQueue wrapper takes ownership of it.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Util.PriorityQueue> (JNIEnv.CallObjectMethod  (Handle, id_getNotificationQueue), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Util.PriorityQueue> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNotificationQueue", "()Ljava/util/PriorityQueue;")), JniHandleOwnership.TransferLocalRef);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler factory for addNotificationToQueue. Its delegate type is (env, this, Long) to
		/// bool, matching the Java signature.
		/// </summary>
		static Delegate GetAddNotificationToQueue_Ljava_lang_Long_Handler ()
		{
			if (cb_addNotificationToQueue_Ljava_lang_Long_ == null)
				cb_addNotificationToQueue_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_AddNotificationToQueue_Ljava_lang_Long_);
			return cb_addNotificationToQueue_Ljava_lang_Long_;
		}

		/// <summary>
		/// Handles the add call coming from Java and passes it to the managed
		/// AddNotificationToQueue.
		/// </summary>
		static bool n_AddNotificationToQueue_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Long argument is an object reference owned by the Java caller, so it is wrapped
			// with DoNotTransfer rather than taken over.
			global::Java.Lang.Long p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.AddNotificationToQueue (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for addNotificationToQueue(Long), which returns a boolean.
		/// </summary>
		static IntPtr id_addNotificationToQueue_Ljava_lang_Long_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='addNotificationToQueue' and count(parameter)=1 and parameter[1][@type='java.lang.Long']]"
		[global::Android.Runtime.Register ("addNotificationToQueue", "(Ljava/lang/Long;)Z", "GetAddNotificationToQueue_Ljava_lang_Long_Handler")]
		public virtual unsafe bool AddNotificationToQueue (global::Java.Lang.Long p0)
		{
			if (id_addNotificationToQueue_Ljava_lang_Long_ == IntPtr.Zero)
				id_addNotificationToQueue_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "addNotificationToQueue", "(Ljava/lang/Long;)Z");
			// The one-slot argument array is allocated on the stack and lives only until this
			// method returns, which covers the JNI call.
			JValue* __args = stackalloc JValue [1];
			// The single slot holds the Long argument's reference, in the position the
			// (Ljava/lang/Long;)Z signature expects.
			__args [0] = new JValue (p0);
			bool __ret;
			// The same threshold check as in IsNotificationQueueFull. The result of whichever call
			// runs is passed back unchanged.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_addNotificationToQueue_Ljava_lang_Long_, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addNotificationToQueue", "(Ljava/lang/Long;)Z"), __args);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler factory that connects containsNotification calls from Java to
		/// n_ContainsNotification_Ljava_lang_Long_.
		/// </summary>
		static Delegate GetContainsNotification_Ljava_lang_Long_Handler ()
		{
			if (cb_containsNotification_Ljava_lang_Long_ == null)
				cb_containsNotification_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_ContainsNotification_Ljava_lang_Long_);
			return cb_containsNotification_Ljava_lang_Long_;
		}

		/// <summary>
		/// Wraps the Java receiver and the Long argument without taking ownership of either, then
		/// calls the virtual ContainsNotification.
		/// </summary>
		static bool n_ContainsNotification_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Long p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.ContainsNotification (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for containsNotification(Long), which returns a boolean.
		/// </summary>
		static IntPtr id_containsNotification_Ljava_lang_Long_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='containsNotification' and count(parameter)=1 and parameter[1][@type='java.lang.Long']]"
		[global::Android.Runtime.Register ("containsNotification", "(Ljava/lang/Long;)Z", "GetContainsNotification_Ljava_lang_Long_Handler")]
		public virtual unsafe bool ContainsNotification (global::Java.Lang.Long p0)
		{
			if (id_containsNotification_Ljava_lang_Long_ == IntPtr.Zero)
				id_containsNotification_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "containsNotification", "(Ljava/lang/Long;)Z");
			// One stack-allocated slot carries the Long argument for the duration of the call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			bool __ret;
			// The subclass branch calls nonvirtually, so a managed override that calls the base
			// implementation does not loop back into itself.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_containsNotification_Ljava_lang_Long_, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "containsNotification", "(Ljava/lang/Long;)Z"), __args);
			return __ret;
		}

#pragma warning disable 0169
		static Delegate GetNotificationQueueSizeHandler ()
		{
			if (cb_notificationQueueSize == null)
				cb_notificationQueueSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_NotificationQueueSize);
			return cb_notificationQueueSize;
		}

		/// <summary>
		/// Returns the managed NotificationQueueSize result to Java as a plain int, with no handle
		/// conversion.
		/// </summary>
		static int n_NotificationQueueSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NotificationQueueSize ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for the no-argument notificationQueueSize, which returns an int.
		/// </summary>
		static IntPtr id_notificationQueueSize;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='notificationQueueSize' and count(parameter)=0]"
		[global::Android.Runtime.Register ("notificationQueueSize", "()I", "GetNotificationQueueSizeHandler")]
		public virtual unsafe int NotificationQueueSize ()
		{
			if (id_notificationQueueSize == IntPtr.Zero)
				id_notificationQueueSize = JNIEnv.GetMethodID (class_ref, "notificationQueueSize", "()I");
			// No argument array is needed because the Java method takes no parameters.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_notificationQueueSize);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "notificationQueueSize", "()I"));
		}

#pragma warning disable 0169
		/// <summary>
		/// The handler uses an Action delegate because printQueue returns void.
		/// </summary>
		static Delegate GetPrintQueueHandler ()
		{
			if (cb_printQueue == null)
				cb_printQueue = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PrintQueue);
			return cb_printQueue;
		}

		/// <summary>
		/// Forwards a Java printQueue call to the virtual managed PrintQueue and returns nothing.
		/// </summary>
		static void n_PrintQueue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PrintQueue ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for printQueue, whose signature ()V takes nothing and returns void.
		/// </summary>
		static IntPtr id_printQueue;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='printQueue' and count(parameter)=0]"
		[global::Android.Runtime.Register ("printQueue", "()V", "GetPrintQueueHandler")]
		public virtual unsafe void PrintQueue ()
		{
			if (id_printQueue == IntPtr.Zero)
				id_printQueue = JNIEnv.GetMethodID (class_ref, "printQueue", "()V");
			// Whatever printQueue does happens on the Java side. This wrapper only dispatches the
			// call and gets no value back.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_printQueue);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "printQueue", "()V"));
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler factory for removeBottomOfQueue. The delegate takes the NotificationManager as a
		/// raw handle.
		/// </summary>
		static Delegate GetRemoveBottomOfQueue_Landroid_app_NotificationManager_Handler ()
		{
			if (cb_removeBottomOfQueue_Landroid_app_NotificationManager_ == null)
				cb_removeBottomOfQueue_Landroid_app_NotificationManager_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_RemoveBottomOfQueue_Landroid_app_NotificationManager_);
			return cb_removeBottomOfQueue_Landroid_app_NotificationManager_;
		}

		/// <summary>
		/// Converts the Java arguments to wrappers and calls the virtual RemoveBottomOfQueue.
		/// </summary>
		static bool n_RemoveBottomOfQueue_Landroid_app_NotificationManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The NotificationManager reference stays owned by the Java caller, hence
			// DoNotTransfer.
			global::Android.App.NotificationManager p0 = global::Java.Lang.Object.GetObject<global::Android.App.NotificationManager> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.RemoveBottomOfQueue (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for removeBottomOfQueue(NotificationManager), which returns a boolean.
		/// </summary>
		static IntPtr id_removeBottomOfQueue_Landroid_app_NotificationManager_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='removeBottomOfQueue' and count(parameter)=1 and parameter[1][@type='android.app.NotificationManager']]"
		[global::Android.Runtime.Register ("removeBottomOfQueue", "(Landroid/app/NotificationManager;)Z", "GetRemoveBottomOfQueue_Landroid_app_NotificationManager_Handler")]
		public virtual unsafe bool RemoveBottomOfQueue (global::Android.App.NotificationManager p0)
		{
			if (id_removeBottomOfQueue_Landroid_app_NotificationManager_ == IntPtr.Zero)
				id_removeBottomOfQueue_Landroid_app_NotificationManager_ = JNIEnv.GetMethodID (class_ref, "removeBottomOfQueue", "(Landroid/app/NotificationManager;)Z");
			// One stack slot carries the NotificationManager reference into the call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			bool __ret;
			// The boolean from the Java method is returned exactly as the chosen call branch
			// produces it.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_removeBottomOfQueue_Landroid_app_NotificationManager_, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeBottomOfQueue", "(Landroid/app/NotificationManager;)Z"), __args);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// In this delegate the long parameter is a primitive passed by value, unlike the object
		/// arguments, which arrive as IntPtr handles.
		/// </summary>
		static Delegate GetRemoveMessageFromNotificationManager_Landroid_app_NotificationManager_JHandler ()
		{
			if (cb_removeMessageFromNotificationManager_Landroid_app_NotificationManager_J == null)
				cb_removeMessageFromNotificationManager_Landroid_app_NotificationManager_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, bool>) n_RemoveMessageFromNotificationManager_Landroid_app_NotificationManager_J);
			return cb_removeMessageFromNotificationManager_Landroid_app_NotificationManager_J;
		}

		/// <summary>
		/// Only native_p0 needs wrapping. The primitive p1 arrives as a long and is passed through
		/// unchanged.
		/// </summary>
		static bool n_RemoveMessageFromNotificationManager_Landroid_app_NotificationManager_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.NotificationManager p0 = global::Java.Lang.Object.GetObject<global::Android.App.NotificationManager> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.RemoveMessageFromNotificationManager (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for removeMessageFromNotificationManager, whose signature takes a
		/// NotificationManager and a primitive long (J) and returns a boolean.
		/// </summary>
		static IntPtr id_removeMessageFromNotificationManager_Landroid_app_NotificationManager_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='removeMessageFromNotificationManager' and count(parameter)=2 and parameter[1][@type='android.app.NotificationManager'] and parameter[2][@type='long']]"
		[global::Android.Runtime.Register ("removeMessageFromNotificationManager", "(Landroid/app/NotificationManager;J)Z", "GetRemoveMessageFromNotificationManager_Landroid_app_NotificationManager_JHandler")]
		public virtual unsafe bool RemoveMessageFromNotificationManager (global::Android.App.NotificationManager p0, long p1)
		{
			if (id_removeMessageFromNotificationManager_Landroid_app_NotificationManager_J == IntPtr.Zero)
				id_removeMessageFromNotificationManager_Landroid_app_NotificationManager_J = JNIEnv.GetMethodID (class_ref, "removeMessageFromNotificationManager", "(Landroid/app/NotificationManager;J)Z");
			// Two stack slots in signature order: the first for the NotificationManager reference,
			// the second for the long value.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// JValue stores the long directly, so no Java object is created for the second
			// argument.
			__args [1] = new JValue (p1);
			bool __ret;
			// The same threshold check decides between a virtual call and a call to this class's
			// own Java method.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_removeMessageFromNotificationManager_Landroid_app_NotificationManager_J, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeMessageFromNotificationManager", "(Landroid/app/NotificationManager;J)Z"), __args);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Handler factory for removeNotificationFromQueue. It follows the same delegate shape as
		/// the add and contains handlers.
		/// </summary>
		static Delegate GetRemoveNotificationFromQueue_Ljava_lang_Long_Handler ()
		{
			if (cb_removeNotificationFromQueue_Ljava_lang_Long_ == null)
				cb_removeNotificationFromQueue_Ljava_lang_Long_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_RemoveNotificationFromQueue_Ljava_lang_Long_);
			return cb_removeNotificationFromQueue_Ljava_lang_Long_;
		}

		/// <summary>
		/// Wraps the receiver and the Long argument without ownership, then calls the virtual
		/// RemoveNotificationFromQueue.
		/// </summary>
		static bool n_RemoveNotificationFromQueue_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue __this = global::Java.Lang.Object.GetObject<global::Com.Galmeria.Push.Notificationqueue.NotificationPriorityQueue> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Long p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.RemoveNotificationFromQueue (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for removeNotificationFromQueue(Long), which returns a boolean.
		/// </summary>
		static IntPtr id_removeNotificationFromQueue_Ljava_lang_Long_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galmeria.push.notificationqueue']/class[@name='NotificationPriorityQueue']/method[@name='removeNotificationFromQueue' and count(parameter)=1 and parameter[1][@type='java.lang.Long']]"
		[global::Android.Runtime.Register ("removeNotificationFromQueue", "(Ljava/lang/Long;)Z", "GetRemoveNotificationFromQueue_Ljava_lang_Long_Handler")]
		public virtual unsafe bool RemoveNotificationFromQueue (global::Java.Lang.Long p0)
		{
			if (id_removeNotificationFromQueue_Ljava_lang_Long_ == IntPtr.Zero)
				id_removeNotificationFromQueue_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "removeNotificationFromQueue", "(Ljava/lang/Long;)Z");
			// A single stack-allocated argument slot. Like the other stack slots, it is released
			// when this method returns.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			bool __ret;
			// A subclass instance calls the Java base method nonvirtually. Without this, a managed
			// override calling base would recurse through Java.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_removeNotificationFromQueue_Ljava_lang_Long_, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeNotificationFromQueue", "(Ljava/lang/Long;)Z"), __args);
			return __ret;
		}

	}
}
