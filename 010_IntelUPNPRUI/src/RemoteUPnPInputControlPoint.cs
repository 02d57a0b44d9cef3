/*
 * Wraps one UPnP service, reached through _S, so callers can send keyboard and mouse input
 * actions, ask for the input setup identifier and read or probe the service's state variables.
 * Each of the seven actions has three entry points: a Sync_ method that blocks in InvokeSync, a
 * short async overload, and a full async overload. The full overload passes the caller's tag and
 * callback to InvokeAsync as a two-slot object array, and a matching Sink_ or Error_Sink_ method
 * unpacks it when the call completes. Subscription results flow from _S.OnSubscribe through
 * _subscribe_sink to OnSubscribe listeners until Dispose unhooks them.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Intel.Utilities;
using Intel.UPNP;

namespace Intel.UPNP.RUI
{
	public class RemoteUPnPInputControlPoint
	{
		/// <summary>
		/// Every property, probe and action goes through this service; the constructor stores it
		/// without a null check, so a null service throws NullReferenceException as soon as the
		/// constructor subscribes to it.
		/// </summary>
		internal UPnPService _S;
		/// <summary>
		/// Synchronized table keyed by the current thread's hash code, a colon and EnumType, so
		/// each thread reads back only what it stored; for example a thread whose hash code is 7
		/// storing under "Mode" uses the key "7:Mode".
		/// </summary>
		private Hashtable UnspecifiedTable = Hashtable.Synchronized(new Hashtable());
		public UPnPService GetUPnPService() {return(_S);}
		/// <summary>
		/// Service type prefix with no version; the trailing colon is where a UPnP service type URN
		/// carries its version number.
		/// </summary>
		public static string SERVICE_NAME = "urn:schemas-upnp-org:service:RemoteInput:";
		/// <summary>
		/// Parses the service's version string each time it is read; a non-numeric version makes
		/// double.Parse throw FormatException.
		/// </summary>
		public double VERSION {get{return(double.Parse(_S.Version));}}
		public delegate void SubscribeHandler(RemoteUPnPInputControlPoint sender, bool Success);
		/// <summary>
		/// Ordinary multicast delegate for subscription results, unlike the action results, which
		/// are held in WeakEvent objects.
		/// </summary>
		private SubscribeHandler subscribeHandlers;
		/// <summary>
		/// The Synchronized attribute makes add and remove lock on this instance, so concurrent
		/// subscribers cannot lose each other's handlers while the delegate is combined.
		/// </summary>
		public event SubscribeHandler OnSubscribe {[MethodImpl(MethodImplOptions.Synchronized)] add{subscribeHandlers += value;}[MethodImpl(MethodImplOptions.Synchronized)] remove{subscribeHandlers -= value;}}
		public delegate void Delegate_OnResult_InputKeyPress(RemoteUPnPInputControlPoint sender, int key, UPnPInvokeException e, Object _Tag);
		/// <summary>
		/// Result events for action calls are stored in WeakEvent objects through Register and
		/// UnRegister; their listeners are reached only when a call was made without its own
		/// callback.
		/// </summary>
		private WeakEvent OnResult_InputKeyPress_Event = new WeakEvent();
		public event Delegate_OnResult_InputKeyPress OnResult_InputKeyPress{add{OnResult_InputKeyPress_Event.Register(value);}remove{OnResult_InputKeyPress_Event.UnRegister(value);}}
		public delegate void Delegate_OnResult_InputMouseMove(RemoteUPnPInputControlPoint sender, int X, int Y, UPnPInvokeException e, Object _Tag);
		private WeakEvent OnResult_InputMouseMove_Event = new WeakEvent();
		public event Delegate_OnResult_InputMouseMove OnResult_InputMouseMove{add{OnResult_InputMouseMove_Event.Register(value);}remove{OnResult_InputMouseMove_Event.UnRegister(value);}}
		public delegate void Delegate_OnResult_GetInputSetup(RemoteUPnPInputControlPoint sender, string InputSetupIdentifier, UPnPInvokeException e, Object _Tag);
		private WeakEvent OnResult_GetInputSetup_Event = new WeakEvent();
		public event Delegate_OnResult_GetInputSetup OnResult_GetInputSetup{add{OnResult_GetInputSetup_Event.Register(value);}remove{OnResult_GetInputSetup_Event.UnRegister(value);}}
		public delegate void Delegate_OnResult_InputMouseUp(RemoteUPnPInputControlPoint sender, int X, int Y, int Button, UPnPInvokeException e, Object _Tag);
		private WeakEvent OnResult_InputMouseUp_Event = new WeakEvent();
		public event Delegate_OnResult_InputMouseUp OnResult_InputMouseUp{add{OnResult_InputMouseUp_Event.Register(value);}remove{OnResult_InputMouseUp_Event.UnRegister(value);}}
		public delegate void Delegate_OnResult_InputKeyUp(RemoteUPnPInputControlPoint sender, int key, UPnPInvokeException e, Object _Tag);
		private WeakEvent OnResult_InputKeyUp_Event = new WeakEvent();
		public event Delegate_OnResult_InputKeyUp OnResult_InputKeyUp{add{OnResult_InputKeyUp_Event.Register(value);}remove{OnResult_InputKeyUp_Event.UnRegister(value);}}
		public delegate void Delegate_OnResult_InputKeyDown(RemoteUPnPInputControlPoint sender, int key, UPnPInvokeException e, Object _Tag);
		private WeakEvent OnResult_InputKeyDown_Event = new WeakEvent();
		public event Delegate_OnResult_InputKeyDown OnResult_InputKeyDown{add{OnResult_InputKeyDown_Event.Register(value);}remove{OnResult_InputKeyDown_Event.UnRegister(value);}}
		public delegate void Delegate_OnResult_InputMouseDown(RemoteUPnPInputControlPoint sender, int X, int Y, int Button, UPnPInvokeException e, Object _Tag);
		private WeakEvent OnResult_InputMouseDown_Event = new WeakEvent();
		public event Delegate_OnResult_InputMouseDown OnResult_InputMouseDown{add{OnResult_InputMouseDown_Event.Register(value);}remove{OnResult_InputMouseDown_Event.UnRegister(value);}}
		
		/// <summary>
		/// Hooks the service's subscribe notification at construction, so the service holds a
		/// delegate that references this wrapper until Dispose removes it.
		/// </summary>
		public RemoteUPnPInputControlPoint(UPnPService s)
		{
			_S = s;
			_S.OnSubscribe += new UPnPService.UPnPEventSubscribeHandler(_subscribe_sink);
		}
		public void Dispose()
		{
			// Removing a freshly built delegate works because delegates compare equal when their
			// target and method match; clearing subscribeHandlers drops every OnSubscribe
			// listener, while the result events and UnspecifiedTable are left as they are.
			_S.OnSubscribe -= new UPnPService.UPnPEventSubscribeHandler(_subscribe_sink);
			subscribeHandlers = null;
		}
		public void _subscribe(int Timeout)
		{
			// Passes no callback, so the outcome comes back only through _S.OnSubscribe, then
			// _subscribe_sink, then the OnSubscribe listeners.
			_S.Subscribe(Timeout,null);
		}
		protected void _subscribe_sink(UPnPService sender, bool OK)
		{
			// The delegate is null when no listener is attached, so the check keeps a subscribe
			// result with no listeners from throwing.
			if (subscribeHandlers!= null) {subscribeHandlers(this,OK);}
		}
		public void SetUnspecifiedValue(string EnumType, string val)
		{
			// Values are kept per thread, so a value set on one thread is invisible to
			// GetUnspecifiedValue called on another.
			string Key = System.Threading.Thread.CurrentThread.GetHashCode().ToString()+":"+EnumType;
			UnspecifiedTable[Key] = val;
		}
		public string GetUnspecifiedValue(string EnumType)
		{
			string Key = System.Threading.Thread.CurrentThread.GetHashCode().ToString()+":"+EnumType;
			// A missing key gives an empty string rather than null.
			if (!UnspecifiedTable.ContainsKey(Key)) {return("");}
			return (string)UnspecifiedTable[Key];
		}
		/// <summary>
		/// These getters read the service's stored value and unbox it; the cast throws
		/// InvalidCastException when the stored value is not of the declared type.
		/// </summary>
		public int MouseButton{get{return (int)_S.GetStateVariable("MouseButton");}}
		public int MousePositionX{get{return (int)_S.GetStateVariable("MousePositionX");}}
		public int MousePositionY{get{return (int)_S.GetStateVariable("MousePositionY");}}
		public int KeyCode{get{return (int)_S.GetStateVariable("KeyCode");}}
		public string InputSetupIdentifier{get{return (string)_S.GetStateVariable("InputSetupIdentifier");}}
		
		/// <summary>
		/// Presence is decided only by whether GetStateVariableObject returns null for the name.
		/// </summary>
		public bool HasStateVariable_MouseButton{get{if (_S.GetStateVariableObject("MouseButton") == null) {return false;} else {return true;}}}
		public bool HasStateVariable_MousePositionX{get{if (_S.GetStateVariableObject("MousePositionX") == null) {return false;} else {return true;}}}
		public bool HasStateVariable_MousePositionY{get{if (_S.GetStateVariableObject("MousePositionY") == null) {return false;} else {return true;}}}
		public bool HasStateVariable_KeyCode{get{if (_S.GetStateVariableObject("KeyCode") == null) {return false;} else {return true;}}}
		public bool HasStateVariable_InputSetupIdentifier{get{if (_S.GetStateVariableObject("InputSetupIdentifier") == null) {return false;} else {return true;}}}
		
		/// <summary>
		/// Presence is decided only by whether GetAction returns null for the name.
		/// </summary>
		public bool HasAction_InputKeyPress{get{if (_S.GetAction("InputKeyPress") == null) {return false;} else {return true;}}}
		public bool HasAction_InputMouseMove{get{if (_S.GetAction("InputMouseMove") == null) {return false;} else {return true;}}}
		public bool HasAction_GetInputSetup{get{if (_S.GetAction("GetInputSetup") == null) {return false;} else {return true;}}}
		public bool HasAction_InputMouseUp{get{if (_S.GetAction("InputMouseUp") == null) {return false;} else {return true;}}}
		public bool HasAction_InputKeyUp{get{if (_S.GetAction("InputKeyUp") == null) {return false;} else {return true;}}}
		public bool HasAction_InputKeyDown{get{if (_S.GetAction("InputKeyDown") == null) {return false;} else {return true;}}}
		public bool HasAction_InputMouseDown{get{if (_S.GetAction("InputMouseDown") == null) {return false;} else {return true;}}}
		/// <summary>
		/// Builds a single argument named "key" and blocks in InvokeSync until the call completes.
		/// </summary>
		public void Sync_InputKeyPress(int key)
		{
			UPnPArgument[] args = new UPnPArgument[1];
			args[0] = new UPnPArgument("key",key);
			_S.InvokeSync("InputKeyPress",args);
			key = (int)args[0].DataValue;
		}
		/// <summary>
		/// Passing null tag and callback sends the result to the OnResult_InputKeyPress event
		/// instead of a per-call handler.
		/// </summary>
		public void InputKeyPress(int key)
		{
			InputKeyPress(key,null,null);
		}
		/// <summary>
		/// The state object is always laid out as {_Tag, _Callback}; both sinks read the tag from
		/// index 0 and the callback from index 1, so this order must match them.
		/// </summary>
		public void InputKeyPress(int key, Object _Tag, Delegate_OnResult_InputKeyPress _Callback)
		{
			UPnPArgument[] args = new UPnPArgument[1];
			args[0] = new UPnPArgument("key",key);
			_S.InvokeAsync("InputKeyPress",args,new Object[]{_Tag,_Callback},new UPnPService.UPnPServiceInvokeHandler(Sink_InputKeyPress),new UPnPService.UPnPServiceInvokeErrorHandler(Error_Sink_InputKeyPress));
		}
		/// <summary>
		/// When a per-call callback was given, only that callback runs and the event is not fired;
		/// the key reported is read back from the first argument.
		/// </summary>
		private void Sink_InputKeyPress(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputKeyPress)ax[1])(this,(int)Args[0].DataValue,null,ax[0]);}
			else {OnResult_InputKeyPress_Event.Fire(this,(int)Args[0].DataValue,null,ax[0]);}
		}
		/// <summary>
		/// Same routing as the success sink, but the exception is passed on alongside the key taken
		/// from the first argument.
		/// </summary>
		private void Error_Sink_InputKeyPress(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputKeyPress)ax[1])(this,(int)Args[0].DataValue,e,ax[0]);}
			else {OnResult_InputKeyPress_Event.Fire(this,(int)Args[0].DataValue,e,ax[0]);}
		}
		/// <summary>
		/// Sends X then Y in that order; the async sinks read them back by index, so the order of
		/// the arguments matters.
		/// </summary>
		public void Sync_InputMouseMove(int X, int Y)
		{
			UPnPArgument[] args = new UPnPArgument[2];
			args[0] = new UPnPArgument("X",X);
			args[1] = new UPnPArgument("Y",Y);
			_S.InvokeSync("InputMouseMove",args);
			X = (int)args[0].DataValue;
			Y = (int)args[1].DataValue;
		}
		/// <summary>
		/// Null tag and callback route the result to the OnResult_InputMouseMove event.
		/// </summary>
		public void InputMouseMove(int X, int Y)
		{
			InputMouseMove(X,Y,null,null);
		}
		/// <summary>
		/// Wraps tag and callback in the same two-slot array that Sink_InputMouseMove and
		/// Error_Sink_InputMouseMove unpack.
		/// </summary>
		public void InputMouseMove(int X, int Y, Object _Tag, Delegate_OnResult_InputMouseMove _Callback)
		{
			UPnPArgument[] args = new UPnPArgument[2];
			args[0] = new UPnPArgument("X",X);
			args[1] = new UPnPArgument("Y",Y);
			_S.InvokeAsync("InputMouseMove",args,new Object[]{_Tag,_Callback},new UPnPService.UPnPServiceInvokeHandler(Sink_InputMouseMove),new UPnPService.UPnPServiceInvokeErrorHandler(Error_Sink_InputMouseMove));
		}
		/// <summary>
		/// Reports X from argument 0 and Y from argument 1, to the callback if one was given and
		/// otherwise to the event.
		/// </summary>
		private void Sink_InputMouseMove(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputMouseMove)ax[1])(this,(int)Args[0].DataValue,(int)Args[1].DataValue,null,ax[0]);}
			else {OnResult_InputMouseMove_Event.Fire(this,(int)Args[0].DataValue,(int)Args[1].DataValue,null,ax[0]);}
		}
		/// <summary>
		/// Carries the exception with the X and Y read from the arguments.
		/// </summary>
		private void Error_Sink_InputMouseMove(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputMouseMove)ax[1])(this,(int)Args[0].DataValue,(int)Args[1].DataValue,e,ax[0]);}
			else {OnResult_InputMouseMove_Event.Fire(this,(int)Args[0].DataValue,(int)Args[1].DataValue,e,ax[0]);}
		}
		/// <summary>
		/// The argument is seeded with an empty string as a placeholder; after InvokeSync returns,
		/// its DataValue is cast to string and written to the out parameter.
		/// </summary>
		public void Sync_GetInputSetup(out string InputSetupIdentifier)
		{
			UPnPArgument[] args = new UPnPArgument[1];
			args[0] = new UPnPArgument("InputSetupIdentifier","");
			_S.InvokeSync("GetInputSetup",args);
			InputSetupIdentifier = (string)args[0].DataValue;
		}
		/// <summary>
		/// Null tag and callback route the identifier to the OnResult_GetInputSetup event.
		/// </summary>
		public void GetInputSetup()
		{
			GetInputSetup(null,null);
		}
		/// <summary>
		/// Seeds the single argument with an empty string and hands tag and callback to InvokeAsync
		/// in the shared two-slot layout.
		/// </summary>
		public void GetInputSetup(Object _Tag, Delegate_OnResult_GetInputSetup _Callback)
		{
			UPnPArgument[] args = new UPnPArgument[1];
			args[0] = new UPnPArgument("InputSetupIdentifier","");
			_S.InvokeAsync("GetInputSetup",args,new Object[]{_Tag,_Callback},new UPnPService.UPnPServiceInvokeHandler(Sink_GetInputSetup),new UPnPService.UPnPServiceInvokeErrorHandler(Error_Sink_GetInputSetup));
		}
		/// <summary>
		/// The identifier delivered to the handler is the first argument's value, cast to string.
		/// </summary>
		private void Sink_GetInputSetup(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_GetInputSetup)ax[1])(this,(string)Args[0].DataValue,null,ax[0]);}
			else {OnResult_GetInputSetup_Event.Fire(this,(string)Args[0].DataValue,null,ax[0]);}
		}
		private void Error_Sink_GetInputSetup(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] ax = (object[])_Tag;
			// On failure, the argument is not read; the handler gets a value built by
			// UPnPService.CreateObjectInstance for type string, together with the exception.
			if (ax[1] != null) {((Delegate_OnResult_GetInputSetup)ax[1])(this,(string)UPnPService.CreateObjectInstance(typeof(string),null),e,ax[0]);}
			else {OnResult_GetInputSetup_Event.Fire(this,(string)UPnPService.CreateObjectInstance(typeof(string),null),e,ax[0]);}
		}
		/// <summary>
		/// Sends X, Y and Button as arguments 0, 1 and 2; the mouse-up sinks read the same indices.
		/// </summary>
		public void Sync_InputMouseUp(int X, int Y, int Button)
		{
			UPnPArgument[] args = new UPnPArgument[3];
			args[0] = new UPnPArgument("X",X);
			args[1] = new UPnPArgument("Y",Y);
			args[2] = new UPnPArgument("Button",Button);
			_S.InvokeSync("InputMouseUp",args);
			X = (int)args[0].DataValue;
			Y = (int)args[1].DataValue;
			Button = (int)args[2].DataValue;
		}
		/// <summary>
		/// Null tag and callback route the result to the OnResult_InputMouseUp event.
		/// </summary>
		public void InputMouseUp(int X, int Y, int Button)
		{
			InputMouseUp(X,Y,Button,null,null);
		}
		/// <summary>
		/// Same argument order as the sync call, with tag and callback packed for the sinks.
		/// </summary>
		public void InputMouseUp(int X, int Y, int Button, Object _Tag, Delegate_OnResult_InputMouseUp _Callback)
		{
			UPnPArgument[] args = new UPnPArgument[3];
			args[0] = new UPnPArgument("X",X);
			args[1] = new UPnPArgument("Y",Y);
			args[2] = new UPnPArgument("Button",Button);
			_S.InvokeAsync("InputMouseUp",args,new Object[]{_Tag,_Callback},new UPnPService.UPnPServiceInvokeHandler(Sink_InputMouseUp),new UPnPService.UPnPServiceInvokeErrorHandler(Error_Sink_InputMouseUp));
		}
		/// <summary>
		/// Reports X, Y and Button read back from arguments 0 to 2, to the callback if given,
		/// otherwise to the event.
		/// </summary>
		private void Sink_InputMouseUp(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputMouseUp)ax[1])(this,(int)Args[0].DataValue,(int)Args[1].DataValue,(int)Args[2].DataValue,null,ax[0]);}
			else {OnResult_InputMouseUp_Event.Fire(this,(int)Args[0].DataValue,(int)Args[1].DataValue,(int)Args[2].DataValue,null,ax[0]);}
		}
		/// <summary>
		/// Like the success sink, but passes the exception with the three values.
		/// </summary>
		private void Error_Sink_InputMouseUp(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputMouseUp)ax[1])(this,(int)Args[0].DataValue,(int)Args[1].DataValue,(int)Args[2].DataValue,e,ax[0]);}
			else {OnResult_InputMouseUp_Event.Fire(this,(int)Args[0].DataValue,(int)Args[1].DataValue,(int)Args[2].DataValue,e,ax[0]);}
		}
		/// <summary>
		/// Builds one "key" argument and blocks in InvokeSync.
		/// </summary>
		public void Sync_InputKeyUp(int key)
		{
			UPnPArgument[] args = new UPnPArgument[1];
			args[0] = new UPnPArgument("key",key);
			_S.InvokeSync("InputKeyUp",args);
			key = (int)args[0].DataValue;
		}
		/// <summary>
		/// Null tag and callback route the result to the OnResult_InputKeyUp event.
		/// </summary>
		public void InputKeyUp(int key)
		{
			InputKeyUp(key,null,null);
		}
		/// <summary>
		/// Packs tag and callback as {_Tag, _Callback} for the key-up sinks.
		/// </summary>
		public void InputKeyUp(int key, Object _Tag, Delegate_OnResult_InputKeyUp _Callback)
		{
			UPnPArgument[] args = new UPnPArgument[1];
			args[0] = new UPnPArgument("key",key);
			_S.InvokeAsync("InputKeyUp",args,new Object[]{_Tag,_Callback},new UPnPService.UPnPServiceInvokeHandler(Sink_InputKeyUp),new UPnPService.UPnPServiceInvokeErrorHandler(Error_Sink_InputKeyUp));
		}
		/// <summary>
		/// Only the per-call callback runs when one was given; otherwise the event fires with the
		/// key from the first argument.
		/// </summary>
		private void Sink_InputKeyUp(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputKeyUp)ax[1])(this,(int)Args[0].DataValue,null,ax[0]);}
			else {OnResult_InputKeyUp_Event.Fire(this,(int)Args[0].DataValue,null,ax[0]);}
		}
		/// <summary>
		/// Passes the exception with the key read from the first argument.
		/// </summary>
		private void Error_Sink_InputKeyUp(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputKeyUp)ax[1])(this,(int)Args[0].DataValue,e,ax[0]);}
			else {OnResult_InputKeyUp_Event.Fire(this,(int)Args[0].DataValue,e,ax[0]);}
		}
		/// <summary>
		/// Builds one "key" argument and blocks in InvokeSync.
		/// </summary>
		public void Sync_InputKeyDown(int key)
		{
			UPnPArgument[] args = new UPnPArgument[1];
			args[0] = new UPnPArgument("key",key);
			_S.InvokeSync("InputKeyDown",args);
			key = (int)args[0].DataValue;
		}
		/// <summary>
		/// Null tag and callback route the result to the OnResult_InputKeyDown event.
		/// </summary>
		public void InputKeyDown(int key)
		{
			InputKeyDown(key,null,null);
		}
		/// <summary>
		/// Packs tag and callback as {_Tag, _Callback} for the key-down sinks.
		/// </summary>
		public void InputKeyDown(int key, Object _Tag, Delegate_OnResult_InputKeyDown _Callback)
		{
			UPnPArgument[] args = new UPnPArgument[1];
			args[0] = new UPnPArgument("key",key);
			_S.InvokeAsync("InputKeyDown",args,new Object[]{_Tag,_Callback},new UPnPService.UPnPServiceInvokeHandler(Sink_InputKeyDown),new UPnPService.UPnPServiceInvokeErrorHandler(Error_Sink_InputKeyDown));
		}
		/// <summary>
		/// Only the per-call callback runs when one was given; otherwise the event fires with the
		/// key from the first argument.
		/// </summary>
		private void Sink_InputKeyDown(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputKeyDown)ax[1])(this,(int)Args[0].DataValue,null,ax[0]);}
			else {OnResult_InputKeyDown_Event.Fire(this,(int)Args[0].DataValue,null,ax[0]);}
		}
		/// <summary>
		/// Passes the exception with the key read from the first argument.
		/// </summary>
		private void Error_Sink_InputKeyDown(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputKeyDown)ax[1])(this,(int)Args[0].DataValue,e,ax[0]);}
			else {OnResult_InputKeyDown_Event.Fire(this,(int)Args[0].DataValue,e,ax[0]);}
		}
		/// <summary>
		/// Sends X, Y and Button as arguments 0, 1 and 2, the same layout the mouse-down sinks
		/// read.
		/// </summary>
		public void Sync_InputMouseDown(int X, int Y, int Button)
		{
			UPnPArgument[] args = new UPnPArgument[3];
			args[0] = new UPnPArgument("X",X);
			args[1] = new UPnPArgument("Y",Y);
			args[2] = new UPnPArgument("Button",Button);
			_S.InvokeSync("InputMouseDown",args);
			X = (int)args[0].DataValue;
			Y = (int)args[1].DataValue;
			Button = (int)args[2].DataValue;
		}
		/// <summary>
		/// Null tag and callback route the result to the OnResult_InputMouseDown event.
		/// </summary>
		public void InputMouseDown(int X, int Y, int Button)
		{
			InputMouseDown(X,Y,Button,null,null);
		}
		/// <summary>
		/// Same argument order as the sync call, with tag and callback packed for the sinks.
		/// </summary>
		public void InputMouseDown(int X, int Y, int Button, Object _Tag, Delegate_OnResult_InputMouseDown _Callback)
		{
			UPnPArgument[] args = new UPnPArgument[3];
			args[0] = new UPnPArgument("X",X);
			args[1] = new UPnPArgument("Y",Y);
			args[2] = new UPnPArgument("Button",Button);
			_S.InvokeAsync("InputMouseDown",args,new Object[]{_Tag,_Callback},new UPnPService.UPnPServiceInvokeHandler(Sink_InputMouseDown),new UPnPService.UPnPServiceInvokeErrorHandler(Error_Sink_InputMouseDown));
		}
		/// <summary>
		/// Reports X, Y and Button from arguments 0 to 2, to the callback if given, otherwise to
		/// the event.
		/// </summary>
		private void Sink_InputMouseDown(UPnPService sender, string MethodName, UPnPArgument[] Args, object RetVal, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputMouseDown)ax[1])(this,(int)Args[0].DataValue,(int)Args[1].DataValue,(int)Args[2].DataValue,null,ax[0]);}
			else {OnResult_InputMouseDown_Event.Fire(this,(int)Args[0].DataValue,(int)Args[1].DataValue,(int)Args[2].DataValue,null,ax[0]);}
		}
		/// <summary>
		/// Like the success sink, but passes the exception with the three values.
		/// </summary>
		private void Error_Sink_InputMouseDown(UPnPService sender, string MethodName, UPnPArgument[] Args, UPnPInvokeException e, object _Tag)
		{
			object[] ax = (object[])_Tag;
			if (ax[1] != null) {((Delegate_OnResult_InputMouseDown)ax[1])(this,(int)Args[0].DataValue,(int)Args[1].DataValue,(int)Args[2].DataValue,e,ax[0]);}
			else {OnResult_InputMouseDown_Event.Fire(this,(int)Args[0].DataValue,(int)Args[1].DataValue,(int)Args[2].DataValue,e,ax[0]);}
		}
	}
}
