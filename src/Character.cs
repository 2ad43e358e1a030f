/*
 * Builds a dressed character at runtime from child sprite objects and tracks each clothing piece
 * in the components list. AddComponentObject looks up the piece's config through ResourceLoader.
 * It then either creates a child holding a SpriteRenderer and the project's Component script, or
 * reuses the tracked child with the same name, and loads the sprite from Resources. The lookup and
 * removal methods search that list by name, ID or type. OnReset empties the list and scales the
 * character back up from zero. Pieces with ID C00003 get a collider, which EnableMoveDrag and
 * DisableMoveDrag switch on and off for mouse dragging.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Character : MonoBehaviour
{
    /// <summary>
    /// global::Component is the project's Component script, not UnityEngine.Component. The list
    /// holds only pieces added by AddComponentObject, not body sprites.
    /// </summary>
    public List<global::Component> components;
    private Vector3 scaleBegin;

    void Awake()
    {
        // The scale is captured once in Awake, before any reset shrinks the transform, so every
        // fade-in grows back to the scale set in the scene.
        scaleBegin = this.transform.localScale;
        components = new List<global::Component>();
    }

    /// <summary>
    /// After the list is cleared, IsComponentInCharacter finds nothing, so the next
    /// AddComponentObject call for any name creates a new child.
    /// </summary>
    public void OnReset()
    {
        if (components != null)
        {
            components.Clear();
        }

        // The scale drops to zero first so the 0.5 s linear tween in OnFadeIn grows the character
        // from nothing back to scaleBegin.
        this.transform.localScale = Vector3.zero;
        OnFadeIn();
    }

    private void OnFadeIn()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("time", 0.5f, "scale", scaleBegin, "easetype", iTween.EaseType.linear));
    }

    /*
     * Add Body Component of object
     * 
     * @ Sprite wirth the body sprite.
     */
    public void AddBodyToObject(Sprite _sprite)
    {
        // The body is not added to components, so lookups and OnReset never see it. Sorting order
        // 0 draws it beneath pieces whose priority is higher.
        GameObject go = new GameObject(_sprite.name);
        go.AddComponent<SpriteRenderer>();
        go.GetComponent<SpriteRenderer>().sortingOrder = 0;
        go.GetComponent<SpriteRenderer>().sprite = _sprite;
        go.transform.SetParent(this.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
    }

    /*
     * Add Component Object.
     * 
     * @ ComponentDetailConfig with all information that you need.
     */
    public void AddComponentObject(ComponentDetailConfig _componentDC)
    {
        //Get ComponentConfig from ResourceLoader
        ComponentConfig cc = ResourceLoader.Instance.GetComponentConfig(_componentDC.componentID);

        //Create Component DO
        global::Component component;

        //Get Resource image from resource folder
        string componentPath = "cloths/" + cc.componentName.Trim() + "/";

        Sprite componentSprite;

        // ID C00003 skips the reuse check, so each call with it adds another child; two calls give
        // two separate draggable objects. Any other name is created once, and later calls only
        // change its detail ID and sprite.
        if (!IsComponentInCharacter(cc.componentName) || cc.componentID.Equals("C00003"))
        {
            //Create Object and add Components 
            GameObject go = new GameObject(cc.componentName);
            go.AddComponent<SpriteRenderer>();
            // AddComponent returns the attached script, so it is used directly without a lookup.
            component = go.AddComponent<global::Component>();
            component.componentID = cc.componentID;
            component.componentName = cc.componentName;
            component.componentDetailID = _componentDC.componentDetailID;
            // componentPriority from the config becomes the draw order. A higher value draws above
            // a lower one.
            go.GetComponent<SpriteRenderer>().sortingOrder = cc.componentPriority;
            go.transform.SetParent(this.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            components.Add(component);
        }
        else
        {
            // A reused piece keeps its GameObject, sorting order and IDs; only componentDetailID
            // and the sprite below change.
            component = GetComponentInCharacter(cc.componentName);
            component.componentDetailID = _componentDC.componentDetailID;
        }

        // The path is "cloths/" + componentName + "/" + componentDetailPath, both trimmed,
        // relative to a Resources folder. If nothing matches, Resources.Load returns null and the
        // renderer draws nothing.
        componentPath += _componentDC.componentDetailPath.Trim(); 
        componentSprite = Resources.Load<Sprite>(componentPath);

        //Add sprite to the object
        component.GetComponent<SpriteRenderer>().sprite = componentSprite;

		// The sprite is assigned before the PolygonCollider2D is added, so the collider's outline
		// is generated from that sprite. The collider is what lets Component receive OnMouseDown
		// and OnMouseDrag.
		if(cc.componentID.Equals("C00003"))
		{
			//Add a collider so the item can be dragged
			component.gameObject.AddComponent<PolygonCollider2D>();
		}
    }

    /*
     * Add Component to character.
     * 
     * You must use ResourceLoader to get ComponentConfig for this method.
     */
    private global::Component AddComponentObject(ComponentConfig _componentCF)
    {
        // Unlike the public overload, this one leaves the object unparented, with no sprite and no
        // detail ID, and does not add it to components.
        GameObject go = new GameObject(_componentCF.componentName);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<global::Component>();
        global::Component component = go.GetComponent<global::Component>();
        component.componentID = _componentCF.componentID;
        component.componentName = _componentCF.componentName;
        go.GetComponent<SpriteRenderer>().sortingOrder = _componentCF.componentPriority;

        return component;
    }

    private void AddComponent(global::Component _component)
    {
        // Pieces whose name is already tracked are skipped, so this path keeps names unique in the
        // list.
        if (!IsComponentInCharacter(_component.componentName))
        {
            components.Add(_component);
        }
    }

    public global::Component GetComponentInCharacter(string _componentName)
    {
        if (components != null)
        {
            // Find returns the first match or null. When several C00003 pieces share a name, only
            // the earliest one added is returned.
            return components.Find(x => x.componentName.Equals(_componentName));
        }
        return null;
    }

    public global::Component GetComponentInCharacterWithID(string _componentID)
    {
        if (components != null)
        {
            return components.Find(x => x.componentID.Equals(_componentID));
        }
        return null;
    }

    private global::Component GetComponentInCharacter(ComponentType _componentType)
    {
        if (components != null)
        {
            return components.Find(x => x.componentType.Equals(_componentType));
        }
        return null;
    }

    public void RemoveComponent(global::Component _component)
    {
        // The name check decides whether anything happens. After that, List.Remove matches by
        // reference and the piece's GameObject is destroyed.
        if (IsComponentInCharacter(_component.componentName))
        {
            components.Remove(_component);
            Destroy(_component.gameObject);
        }
    }

    public bool IsComponentInCharacter(string _componentName)
    {
        if (components != null)
        {
            return (components.Find(x => x.componentName.Equals(_componentName)) != null);
        }
        return false;
    }

    public bool IsComponentInCharacterWithID(string _componentID)
    {
        if (components != null)
        {
            return (components.Find(x => x.componentID.Equals(_componentID)) != null);
        }
        return false;
    }

    private bool IsComponentInCharacter(ComponentType _componentType)
    {
        if (components != null)
        {
            return (components.Find(x => x.componentType.Equals(_componentType)) != null);
        }
        return false;
    }

    public void DisableMoveDrag(){
		// In this file only AddComponentObject gives C00003 pieces a PolygonCollider2D, so
		// GetComponent finds one on each of them. Disabling it stops mouse events from reaching
		// the piece's drag handlers. Here Component means the global project script, because the
		// enclosing namespace is searched before using directives.
		if (components.Count > 0) {
			List<Component> cs = components.FindAll (x => x.componentID.Equals ("C00003"));

			foreach (Component c in cs) {
				c.GetComponent<PolygonCollider2D>().enabled = false;
			}
		}
    }

    public void EnableMoveDrag(){
		// This mirrors DisableMoveDrag: turning the colliders back on lets the pieces be dragged
		// again.
		if (components.Count > 0) {
			List<Component> cs = components.FindAll (x => x.componentID.Equals ("C00003"));
			
			foreach (Component c in cs) {
				c.GetComponent<PolygonCollider2D>().enabled = true;
			}
		}
    }
}
