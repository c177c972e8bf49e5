/*
 * Handles a sprite button. A press inside its screen rect swaps in texture2; any release restores
 * texture1 and raises Touch_down_click if the release falls inside the rect.
 */
using UnityEngine;

public class Dailogesbutton : MonoBehaviour
{
    public Sprite texture1;
    public Sprite texture2;
    public bool isShow = true;
    SpriteRenderer render;
    // Use this for initialization
    void Start()
    {
        render = gameObject.GetComponent<SpriteRenderer>();
    }

    public event System.Action Touch_down_click;
    // Update is called once per frame
    void Update()
    {
        // The y axis is flipped because Input counts from the bottom, while this rect counts from
        // the top.
        Vector2 pos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        if (Input.GetMouseButtonDown(0))
        {
            if (createRect().Contains(pos))
            {
                render.sprite = texture2;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            render.sprite = texture1;
            if (createRect().Contains(pos))
            {
                if (Touch_down_click != null)
                {
                    Touch_down_click();
                }
            }
        }
    }
    Rect createRect()
    {
        // Centres the rect on the object's projected screen position, sized by the sprite's pixel
        // size scaled through Utils.getX and Utils.getY.
        return new Rect(Camera.main.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width) / 2, Screen.height - Camera.main.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height) / 2, Utils.getX(render.sprite.rect.width), Utils.getY(render.sprite.rect.height));

    }
}
