/*
 * Turns touches on two on-screen arrows into steering messages for the object tagged "Boats". Each
 * frame, a ray is cast from the HUD camera through every touch. While a touch rests on an arrow,
 * the matching Down message is sent. When the touch ends on that arrow, the Up message is sent.
 * SetEnabled shows or hides both arrows along with the component.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowControls : MonoBehaviour
{
	public GameObject ArrowLeft;
	public GameObject ArrowRight;
	public float value;
	public Camera HudCamera;
	private bool isLeftArrowClicked;
	private bool isRightArrowClicked;

	public virtual void LeftArrowDown()
	{
		this.isLeftArrowClicked = true;
	}

	public virtual void LeftArrowUp()
	{
		this.isLeftArrowClicked = false;
	}

	public virtual void RightArrowDown()
	{
		this.isRightArrowClicked = true;
	}

	public virtual void RightArrowUp()
	{
		this.isRightArrowClicked = false;
	}

	public virtual void Start()
	{
	}

	public virtual void SetEnabled(bool flag)
	{
		// Disabling the component stops Update, so no messages are sent while the arrows are
		// hidden.
		this.enabled = flag;
		this.ArrowLeft.SetActive(flag);
		this.ArrowRight.SetActive(flag);
	}

	public virtual float GetValue()
	{
		return this.value;
	}

	public virtual void Update()
	{
		// Reset every frame, and nothing in this class assigns it any other value.
		this.value = 0f;
		Debug.Log("Arrow Control JS");
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch mtouch = Input.GetTouch(i);
			Ray ray = this.HudCamera.ScreenPointToRay(mtouch.position);

			RaycastHit mhit;
			// The ray reaches 1000 units into the scene; a touch that hits nothing goes to the
			// else branch below.
			if (Physics.Raycast(ray, out mhit, 1000f))
			{
				if (mtouch.phase == TouchPhase.Ended || mtouch.phase == TouchPhase.Canceled)
				{
					this.touchEndFunctions(mhit);
				}

				// Began, Moved and Stationary all resend the Down message, so the target receives
				// it on every frame a finger stays on an arrow.
				if (mtouch.phase == TouchPhase.Began || mtouch.phase == TouchPhase.Moved || mtouch.phase == TouchPhase.Stationary)
				{
					this.continousTouchFunctions(mhit);
				}
			}
			else if (mtouch.phase == TouchPhase.Ended || mtouch.phase == TouchPhase.Canceled)
			{
				// A finger that slid off the arrows before lifting lets both go.
				GameObject.FindGameObjectWithTag("Boats").SendMessage("LeftArrowUp");
				GameObject.FindGameObjectWithTag("Boats").SendMessage("RightArrowUp");
			}
		}
	}

	public virtual void continousTouchFunctions(RaycastHit mhit)
	{
		// Compares the hit collider's object with each arrow, so a touch on any other collider
		// sends nothing.
		if (mhit.collider.gameObject == this.ArrowLeft.gameObject)
		{
			Debug.Log("Arrow Control JS Left Down");
			GameObject.FindGameObjectWithTag("Boats").SendMessage("LeftArrowDown");
		}

		if (mhit.collider.gameObject == this.ArrowRight.gameObject)
		{
			Debug.Log("Arrow Control JS Right Down");
			GameObject.FindGameObjectWithTag("Boats").SendMessage("RightArrowDown");
		}
	}

	public virtual void touchEndFunctions(RaycastHit mhit)
	{
		if (mhit.collider.gameObject == this.ArrowLeft.gameObject)
		{
			GameObject.FindGameObjectWithTag("Boats").SendMessage("LeftArrowUp");
		}

		if (mhit.collider.gameObject == this.ArrowRight.gameObject)
		{
			GameObject.FindGameObjectWithTag("Boats").SendMessage("RightArrowUp");
		}
	}
}
