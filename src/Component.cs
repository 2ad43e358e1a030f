/*
 * Script on each clothing piece that stores its IDs and lets the player drag it with the mouse. On
 * every drag frame it moves the object by the world-space change in pointer position since the
 * previous frame.
 */
using UnityEngine;

public class Component : MonoBehaviour 
{
    public ComponentType componentType;
    public string componentID;
    public string componentName;
    public string componentDetailID;
    public Sprite componentSprite;
    public bool active;
    private SpriteRenderer spriteRDR;
    private Vector3 posTouch;

    public Vector3 posDest;
    public Vector3 posStart;
	void Start () {
        spriteRDR = GetComponent<SpriteRenderer>();
	}

    public bool IsContainComponentDetail(string _componentDetailID){
        return componentDetailID.Equals(_componentDetailID);
    }

    public void ComponentSpriteChanged(Sprite _sprite){
        // spriteRDR is cached in Start, so this works only after Start has run.
        spriteRDR.sprite = _sprite;
    }

    void OnMouseDown(){
        posTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Sorting order 10 draws the grabbed piece above renderers with lower orders.
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;

    }

    void OnMouseUp(){
        Vector3 posNow = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 difVec = posNow - posTouch;
        posTouch = posNow;

        transform.position += difVec;
    }

    void OnMouseDrag(){

        Vector3 posNow = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // posTouch is reset every frame, so each step moves only the new movement; a pointer going
        // from x=1.0 to 1.3 moves the object 0.3.
        Vector3 difVec = posNow - posTouch;
        posTouch = posNow;

        transform.position += difVec;
    }
}
