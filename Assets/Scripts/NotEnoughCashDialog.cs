/*
 * Says cash is too short to unlock a truck; its OK button raises NoCash_Button_Ok_OnClick.
 */
using System;

public class NotEnoughCashDialog : Dialog {
	public event Action NoCash_Button_Ok_OnClick;

	public NotEnoughCashDialog () : base("Not enough cash to unlock this truck.") {
	}

	protected override void DrawButtons () {
		Button(0, "OK", NoCash_Button_Ok_OnClick);
	}
}
