using UnityEngine;
using InControl;

namespace Kontrollit {

	/// <summary>
	/// Player one's driving controls as an InControl action set. The hint texts read the bindings by
	/// index through GamepadManager.getBindingName(actionIndex, bindingIndex), so the order matters:
	/// actions 0 to 7 are turbo, handbrake, use item, nudge, steer left, steer right, accelerate and
	/// brake/reverse, then change music and change weapon. Binding 0 is the keyboard key and binding 1
	/// the pad control; the driving actions also take the arrow keys as binding 2.
	/// </summary>
	public class PlayerActions : PlayerActionSet {

		public PlayerAction Turbo;
		public PlayerAction Handbrake;
		public PlayerAction UseItem;
		public PlayerAction Nudge;
		public PlayerAction BrakeReverse;
		public PlayerAction ChangeMusic;
		public PlayerAction ChangeWeapon;

		/// <summary>
		/// X is steering: -1 full left, 1 full right. Gas is automatic (GamepadManager.Accelerate),
		/// so the accelerate action is only read through here and for its key hint.
		/// </summary>
		public PlayerTwoAxisAction Move;

		private PlayerAction steerLeft;
		private PlayerAction steerRight;
		private PlayerAction accelerate;

		/// <summary>
		/// Creates the actions with no bindings; player two's set stays like this.
		/// </summary>
		public PlayerActions() {
			Turbo        = CreatePlayerAction("Turbo");
			Handbrake    = CreatePlayerAction("Handbrake");
			UseItem      = CreatePlayerAction("Use Item");
			Nudge        = CreatePlayerAction("Nudge");
			steerLeft    = CreatePlayerAction("Steer Left");
			steerRight   = CreatePlayerAction("Steer Right");
			accelerate   = CreatePlayerAction("Accelerate");
			BrakeReverse = CreatePlayerAction("Brake/Reverse");
			ChangeMusic  = CreatePlayerAction("Change Music");
			ChangeWeapon = CreatePlayerAction("Change Weapon");

			Move = CreateTwoAxisPlayerAction(steerLeft, steerRight, BrakeReverse, accelerate);
		}

		/// <summary>
		/// The keys match the keyboard hints (Left Shift turbo, [E] item, SPACE handbrake, [Q] nudge,
		/// W S A D driving) and the pad buttons the pad hints (turbo A/cross, item B/circle, handbrake
		/// X/square, nudge Y/triangle, triggers for gas and brake, left stick for steering). Nothing
		/// shows a key for changing music or weapon, so those two start unbound.
		/// </summary>
		public static PlayerActions CreateWithDefaultBindings() {
			PlayerActions actions = new PlayerActions();

			actions.Turbo.AddDefaultBinding(KeyCode.LeftShift);
			actions.Turbo.AddDefaultBinding(InputControlType.Action1);

			actions.Handbrake.AddDefaultBinding(KeyCode.Space);
			actions.Handbrake.AddDefaultBinding(InputControlType.Action3);

			actions.UseItem.AddDefaultBinding(KeyCode.E);
			actions.UseItem.AddDefaultBinding(InputControlType.Action2);

			actions.Nudge.AddDefaultBinding(KeyCode.Q);
			actions.Nudge.AddDefaultBinding(InputControlType.Action4);

			actions.steerLeft.AddDefaultBinding(KeyCode.A);
			actions.steerLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
			actions.steerLeft.AddDefaultBinding(KeyCode.LeftArrow);

			actions.steerRight.AddDefaultBinding(KeyCode.D);
			actions.steerRight.AddDefaultBinding(InputControlType.LeftStickRight);
			actions.steerRight.AddDefaultBinding(KeyCode.RightArrow);

			actions.accelerate.AddDefaultBinding(KeyCode.W);
			actions.accelerate.AddDefaultBinding(InputControlType.RightTrigger);
			actions.accelerate.AddDefaultBinding(KeyCode.UpArrow);

			actions.BrakeReverse.AddDefaultBinding(KeyCode.S);
			actions.BrakeReverse.AddDefaultBinding(InputControlType.LeftTrigger);
			actions.BrakeReverse.AddDefaultBinding(KeyCode.DownArrow);

			return actions;
		}
	}
}
