// Stand-in for InControl (gamepads): the host attaches devices and gives each control its state;
// InputManager.Update turns those states into presses and releases.
using System.Collections.Generic;
using UnityEngine;

namespace InControl {

	public class InputControl {
		bool state;
		public bool IsPressed { get; private set; }
		public bool WasPressed { get; private set; }
		public bool WasReleased { get; private set; }

		// For the host: whether the control is held from the next update on.
		public void SetState (bool pressed) {
			state = pressed;
		}

		internal bool Update () {
			WasPressed = state && !IsPressed;
			WasReleased = !state && IsPressed;
			IsPressed = state;
			return WasPressed;
		}
	}

	public class TwoAxisInputControl {
		/// <summary>
		/// Here Vector is a plain field the host writes. In InControl it is computed from the
		/// device's input.
		/// </summary>
		public Vector2 Vector;
	}

	public class InputDevice {
		public readonly InputControl Action1 = new InputControl(), Action2 = new InputControl(), Action3 = new InputControl(), Action4 = new InputControl();
		public readonly InputControl LeftBumper = new InputControl(), RightBumper = new InputControl();
		public readonly InputControl LeftTrigger = new InputControl(), RightTrigger = new InputControl(), Menu = new InputControl();
		public readonly TwoAxisInputControl Direction = new TwoAxisInputControl(), RightStick = new TwoAxisInputControl();

		public bool MenuWasPressed { get { return Menu.WasPressed; } }

		// Whether a control was pressed.
		internal bool Update () {
			bool pressed = false;
			foreach (InputControl c in new[] { Action1, Action2, Action3, Action4, LeftBumper, RightBumper, LeftTrigger, RightTrigger, Menu })
				pressed |= c.Update();
			return pressed;
		}
	}

	public static class InputManager {
		public static readonly List<InputDevice> Devices = new List<InputDevice>();
		static readonly InputDevice none = new InputDevice();
		static InputDevice active;

		// The device last pressed; while none is attached, one that is never pressed.
		public static InputDevice ActiveDevice {
			get { return Devices.Contains(active) ? active : Devices.Count > 0 ? Devices[0] : none; }
		}

		public static void AttachDevice (InputDevice device) {
			Devices.Add(device);
		}

		public static void Update () {
			foreach (InputDevice device in Devices)
				if (device.Update())
					active = device;
		}
	}
}
