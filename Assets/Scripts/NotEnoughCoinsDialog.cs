/// <summary>
/// Says coins are too short; its OK button only hides it.
/// </summary>
public class NotEnoughCoinsDialog : Dialog {
	public NotEnoughCoinsDialog () : base("Not enough coins to unlock this truck.") {
	}

	protected override void DrawButtons () {
		Button(0, "OK", null);
	}
}
