using UnityEngine;

/// <summary>
/// Counts seconds since Start or reset. Toggle is true once each time the set duration has passed.
/// </summary>
public class Timer : MonoBehaviour {
	public float duration;
	private float start;

	public void Start(){
		reset();
	}

	public void reset(){
		start = Time.time;
	}

	public float GetElapsedSeconds(){
		return Time.time - start;
	}

	public bool Toggle(){
		if (GetElapsedSeconds() < duration) {
			return false;
		}
		reset();
		return true;
	}
}
