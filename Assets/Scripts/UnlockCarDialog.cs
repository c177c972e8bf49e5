/*
 * Asks whether to unlock a truck; "Yes" and "No" hide the dialog and raise their events.
 */
using System;

public class UnlockCarDialog : Dialog {
	public event Action UnlockCar_Yes_OnClick;
	public event Action UnlockCar_No_OnClick;

	public UnlockCarDialog () : base("Unlock this truck?") {
	}

	protected override void DrawButtons () {
		Button(0, "Yes", UnlockCar_Yes_OnClick);
		Button(1, "No", UnlockCar_No_OnClick);
	}
}
