/*
 * Repeating timer built on an Android Handler: Start posts HandlerAction after Interval
 * milliseconds, and each run calls the callback, then posts again while Enabled is still true. The
 * callback runs on the thread whose looper the Handler was created on.
 */
using System;
using Android.OS;
using Java.Lang;

namespace Garrivel
{
	public class AndroidTimer
	{
		private Handler handler;
		private Action callback;
		
		public AndroidTimer (int interval, Action callback)
		{
			// Zero is accepted, which reposts with no delay.
			if(interval < 0)
				throw new ArgumentOutOfRangeException("interval", "Interval must be greater than 0");
			if(callback == null)
				throw new ArgumentNullException("callback");
				
			Interval = interval;
			handler = new Handler();
			this.callback = callback;
		}
		
		public int Interval
		{ 
			get;
			private set; 
		}
		
		public bool Enabled
		{
			get;
			private set;
		}
		
		public void Start ()
		{
			Enabled = true;
			handler.PostDelayed (HandlerAction, Interval);
		}
		
		public void Stop ()
		{
			Enabled = false;
			handler.RemoveCallbacks (HandlerAction);
		}
		
		private void HandlerAction ()
		{
			// Clearing pending posts first leaves a single scheduled run, even if Start was called
			// again in the meantime.
			handler.RemoveCallbacks (HandlerAction);
			callback();
			// Enabled is checked after the callback, so calling Stop from inside the callback ends
			// the repetition.
			if(Enabled)
				Start ();
		}
	}
}
