/*
 * Asks the player to rate the game; "Sure" and "Later" each hide the dialog, then raise their own
 * event.
 */
using System;

public class RateUsDialog : Dialog {
	public event Action RateUs_Button_Sure_OnClick;
	public event Action RateUs_Button_Later_OnClick;

	public RateUsDialog () : base("Enjoying the game? Rate us!") {
	}

	protected override void DrawButtons () {
		Button(0, "Sure", RateUs_Button_Sure_OnClick);
		Button(1, "Later", RateUs_Button_Later_OnClick);
	}
}
