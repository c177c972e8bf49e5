/*
 * A dialog saying the player has no coins; "Later" and "More coins" each hide it, then raise their
 * events.
 */
using System;

public class NoCoinsDialog : Dialog {
	public event Action NoCoins_Button_Later_OnClick;
	public event Action NoCoins_Button_Morecoins_OnClick;

	public NoCoinsDialog () : base("You have no coins.") {
	}

	protected override void DrawButtons () {
		Button(0, "Later", NoCoins_Button_Later_OnClick);
		Button(1, "More coins", NoCoins_Button_Morecoins_OnClick);
	}
}
