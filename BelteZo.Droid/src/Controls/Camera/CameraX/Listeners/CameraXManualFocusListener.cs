/*
 * Turns a tap on the attached view into a focus request by passing the finger-up position, in view
 * coordinates, to the delegate.
 */
using System;
using Android.Views;
using Android.Views.InputMethods;

namespace BelteZo.Droid.Controls.Camera.CameraX.Listeners
{
	/// <summary>
	/// Focus on the given x,y coordinates
	/// </summary>
	public class CameraXManualFocusListener : Java.Lang.Object, View.IOnTouchListener
	{
		private readonly Action<float, float> _manualFocus;

		public CameraXManualFocusListener(Action<float, float> manualFocus)
		{
			_manualFocus = manualFocus;
		}

		public bool OnTouch(View v, MotionEvent e)
		{
			switch (e.Action)
			{
				// Down has to be consumed, or Android stops delivering the rest of the gesture and
				// Up would never arrive.
				case MotionEventActions.Down:
					return true;
				case MotionEventActions.Up:
					_manualFocus?.Invoke(e.GetX(), e.GetY());
					return true;
			}

			return false;
		}
	}
}
