using System;
using UnityEngine;

/// <summary>
/// A modal box with a message and its buttons, drawn from the owning screen's OnGUI while shown.
/// A button hides the dialog and raises its event.
/// </summary>
public abstract class Dialog {
	public bool isShown;
	private string message;

	protected Dialog (string message) {
		this.message = message;
	}

	public void Show () {
		isShown = true;
	}

	public void Hide () {
		isShown = false;
	}

	public void OnGUI () {
		GUI.Box(new Rect(Utils.getX(280), Utils.getY(180), Utils.getX(400), Utils.getY(280)), message);
		DrawButtons();
	}

	protected abstract void DrawButtons ();

	protected void Button (int index, string text, Action onClick) {
		if (GUI.Button(new Rect(Utils.getX(300 + index * 200), Utils.getY(380), Utils.getX(160), Utils.getY(60)), text)) {
			Hide();
			if (onClick != null) {
				onClick();
			}
		}
	}
}
