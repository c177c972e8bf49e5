/*
 * Makes a sprite object behave as a pressable button driven by raycasts from a camera. A press
 * that hits the object's own collider swaps to texture2, tweens the scale down by offsetX/offsetY
 * and raises TouchDown_Click_Event; release restores the rest scale and texture1 and raises
 * TouchUp_Click_Event. Start first adapts scale and position to the screen aspect, then records
 * px/py, so tweens return to the adjusted size. isActive gates all input, while disabled
 * suppresses the visual feedback and events.
 */
using UnityEngine;
using System;

public class DialogButton : MonoBehaviour {
	public Sprite texture1;
	public Sprite texture2;
	
	private bool isTouchDown = false;
	public bool hasTexture = false;
	
	private bool disabled = false;
	
	/// <summary>
	/// Only gates input handling in Update; SetActive below does not activate or deactivate the
	/// GameObject.
	/// </summary>
	private bool isActive=true;
	
	private SpriteRenderer render;
	public Camera cam;
	
	private Transform selected;
	public float offsetX = 0.5f;
	public float offsetY = 0.5f;
	private float px,py;
	public int Tagging;
	public bool MultiresPosition=true;
	public bool MultiresScale=true;
	public int DefaultScreenHeight=640;
	public int DefaultScreenWidth=960;
	public event Action<GameObject> TouchDown_Click_Event;
    public event Action<GameObject> TouchUp_Click_Event;
	void Start(){

		Screen.orientation=ScreenOrientation.LandscapeLeft;
		if (cam == null) { cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>(); }
 	if(MultiresScale && MultiresPosition)
		{makeMultiresolution(true,true);}
		
		else if(MultiresPosition)
		{makeMultiresolution(false,true);}
		
		else if(MultiresScale)
		{
			makeMultiresolution(true,false);
		}
		
		// Rest scale read after the resolution adjustment, so every release tween returns to the
		// adapted size.
		px = transform.localScale.x;
		py = transform.localScale.y;
		render = gameObject.GetComponent<SpriteRenderer>();
	}
	
	public void SetActive(bool s){
		isActive = s;
	}
	
	public bool GetActive(){
		return isActive;
	}
	
	public void SetDisable(bool s){
		disabled = s;
	}
	
	public bool isDisabled(){
		return disabled;
	}
	
	public void Normal(){
		if(hasTexture){
			render.sprite = texture1;
		}
	}
	
	public void Selected(){
		if(hasTexture){
			render.sprite = texture2;
		}
	}
	
	void Update () {
		if(isActive){
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Application.platform == RuntimePlatform.Android)
			{
				// Every touch is checked. The Ended phase of any touch, not only the one that
				// pressed, releases the button.
				for(int i = 0; i < Input.touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);
					ray = cam.ScreenPointToRay(touch.position);
					if(touch.phase == TouchPhase.Began)
					{
						// On touch, only colliders tagged "Button" are accepted, a check the mouse
						// path does not make.
						if(Physics.Raycast(ray, out hit,100) && hit.collider.tag == "Button"){
							print("jump");
							if (hit.collider.transform == transform){
								selected = transform;
								isTouchDown = true;
								if(!disabled){
									if(hasTexture){
										render.sprite = texture2;
									}
									iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
									if(TouchDown_Click_Event !=null)
										TouchDown_Click_Event(transform.gameObject);
								}
							}
						}
					}else if(touch.phase == TouchPhase.Ended){
						if(isTouchDown){
							isTouchDown = false;
							if(!disabled){
								iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
								if(hasTexture){
									render.sprite = texture1;
								}
								
								if(TouchUp_Click_Event != null)
									TouchUp_Click_Event(transform.gameObject);
							}
						}
						selected = null;
					}
				}
			}else{
				if(Input.GetMouseButtonDown(0)){
					if(Physics.Raycast(ray, out hit,100)){
						if (hit.collider.transform == transform){
							selected = transform;
							isTouchDown = true;
							if(!disabled){
								if(hasTexture){
									render.sprite = texture2;
								}
								iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
								if(TouchDown_Click_Event !=null)
									TouchDown_Click_Event(transform.gameObject);
							}
						}
					}
				}
				// While the mouse is held over the pressed button, the pressed scale and sprite
				// are reapplied each frame.
				if(Input.GetMouseButton(0) && selected && !disabled){
					if(Physics.Raycast(ray, out hit,100)){
						if (selected == hit.collider.transform){
							if(isTouchDown){
								if(hasTexture){
									render.sprite = texture2;
								}
								iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
							}else{
								iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f,  "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					}
				}else if(Input.GetMouseButtonUp(0) && selected){
					if(isTouchDown){
						isTouchDown = false;
						if(!disabled){
							iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							if(hasTexture){
								render.sprite = texture1;
							}
						}
						// Unlike the touch path, the up event here fires even when the button is
						// disabled.
						if(TouchUp_Click_Event != null)
							TouchUp_Click_Event(transform.gameObject);
					}
					selected = null;
				}
			}
		}
	}
	
	private Rect createRect(){
		// Converts the world position to a GUI rectangle centred on the sprite. y is flipped with
		// Screen.height because GUI coordinates start at the top-left.
		return new Rect(cam.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width) / 2, Screen.height - cam.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height) / 2, Utils.getX(render.sprite.textureRect.width), Utils.getY(render.sprite.textureRect.height));
	}
	
	
	
	/// <summary>
	/// The parameters shadow the fields of the same names, so the caller's arguments decide what is
	/// adapted.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale,bool MultiresPosition)
	{
		float height;
		float width;
		float xScale;
		float yScale;
		
		width=Screen.width;
		height=Screen.height;
		

		
		xScale=transform.localScale.x;
		yScale=transform.localScale.y;
		
		
		// Scales relative to the design aspect DefaultScreenWidth/DefaultScreenHeight. Example:
		// with 960x640 defaults on a 1920x1080 screen, 1 × 640/960 × 1.778 ≈ 1.185; on a 3:2
		// screen the factor is 1.
		float xScale_Final=xScale*DefaultScreenHeight/DefaultScreenWidth * width/height;
		float yScale_Final=yScale*DefaultScreenWidth/DefaultScreenHeight * width/height;
		
		if(MultiresScale)
		transform.localScale=new Vector3(xScale_Final, transform.localScale.y, transform.localScale.z);
		
		if(MultiresPosition)
		{
			// x position is stretched by the same aspect factor, so elements keep their relative
			// horizontal placement on wider screens.
			float xPos=transform.localPosition.x*DefaultScreenHeight/DefaultScreenWidth * width/height;
			transform.localPosition=new Vector3(xPos,transform.localPosition.y, transform.localPosition.z);
		}


	}
}
