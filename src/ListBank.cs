/*
 * Holds the item list panel and the dressed character, reachable through a static Instance that is
 * set in Awake. Choosing a category with AddListComponentDetails slides the panel out, reloads
 * componentDetails for that component ID, and slides it back in. The scrolling list reads those
 * entries through GetComponentDC and getListLength. AddComponentToCharacter applies one detail,
 * keeping C00002 exclusive with the C00007/C00008 pair, and OnHistoryChange then pushes the
 * previous set onto componentDetailHistory. ReAddComponentToCharacter pops that stack to undo, and
 * InitCharacter empties it, so undo never crosses characters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class ListBank : MonoBehaviour {

	/// <summary>
	/// Last ListBank to run Awake; other classes reach the panel and character through it.
	/// </summary>
	public static ListBank Instance;
	public Character character;
	public Image background;
	public GameObject surpriseButton;
	/// <summary>
	/// Entries shown in the scrolling list for the current componentID, sorted by descending
	/// componentLock.
	/// </summary>
	public List<ComponentDetailConfig> componentDetails;
    /// <summary>
    /// Earlier complete sets of applied details, newest on top, used by ReAddComponentToCharacter
    /// as undo steps.
    /// </summary>
    public Stack<List<ComponentDetailConfig>> componentDetailHistory;
    /// <summary>
    /// The full set of details currently on the character, background included.
    /// </summary>
    public List<ComponentDetailConfig> componentDetailCurrentAdd;
	public string componentID;
	/// <summary>
	/// positionBegin is the on-screen local position; positionEnd is the off-screen slide target
	/// computed in Start.
	/// </summary>
	private Vector3 positionBegin, positionEnd, maxWorldPos;
	private bool activeChangeMenu;

	private void Awake() {
		Instance = this;
        componentDetailCurrentAdd = new List<ComponentDetailConfig>();
        componentDetails = new List<ComponentDetailConfig>();
        componentDetailHistory = new Stack<List<ComponentDetailConfig>>();
		// The lambda reads componentID when clicked, not now, so the surprise pick follows the
		// category chosen at that time.
		surpriseButton.GetComponent<Button> ().onClick.AddListener (() => OnSurpriseHandleClick(componentID));
		OnSurpriseShow (false);
		// Must be non-null, because AddListComponentDetails calls Equals on it.
		componentID = string.Empty;
	}

    /// <summary>
    /// Merges the new details with the current set and records the old set for undo; an empty list
    /// changes nothing. Example: current {C00002 a, C00005 b} and new {C00007 c, C00008 d} push {a,
    /// b}, drop a because the new list has C00007, and make {c, d, b} current.
    /// </summary>
    public void OnHistoryChange(List<ComponentDetailConfig> _componentDCS) {
        if (_componentDCS.Count > 0) {
            // The pushed list is no longer modified afterwards, because componentDetailCurrentAdd
            // is replaced with the caller's list below.
            if(componentDetailCurrentAdd.Count > 0)
                componentDetailHistory.Push(componentDetailCurrentAdd);
            // Carries over each current detail whose component ID the new list lacks, except where
            // this would put C00002 together with C00007 or C00008.
            foreach(ComponentDetailConfig componentDC in componentDetailCurrentAdd) {
                if(_componentDCS.Find(x => x.componentID.Equals(componentDC.componentID)) == null) {
                    if(componentDC.componentID.Equals("C00002")) {
                        if(_componentDCS.Find(x => x.componentID.Equals("C00008") || x.componentID.Equals("C00007")) == null)
                            _componentDCS.Add(componentDC);
                    } else if(componentDC.componentID.Equals("C00008") || componentDC.componentID.Equals("C00007")){
                        if(_componentDCS.Find(x => x.componentID.Equals("C00002")) == null)
                            _componentDCS.Add(componentDC);
                    } else {
                        _componentDCS.Add(componentDC);
                    }
                }
            }

            componentDetailCurrentAdd = _componentDCS;
        }
    }
	
	private void OnSurpriseShow(bool isShow) {
		if (surpriseButton != null) {
			if(isShow)
				surpriseButton.SetActive(true);
			else
				surpriseButton.SetActive(false);
		}
	}

	private void OnSurpriseHandleClick(string _componentID) {
        Debug.LogError("Tron ngau nhien component");
		// The random pick happens only if UseCoin accepts the cost of 10.
		if(MonoSingleton<ShopController>.Instance.UseCoin(10)) {
			AddComponentToCharacter(MonoSingleton<ResourceLoader>.Instance.GetRandomComponentDetailConfig(_componentID));
		}
    }

	public void AddComponentToCharacter(ComponentDetailConfig _componentDC) {
		if (_componentDC == null) 
			return;
        Character _character = Instance.character;
		ComponentConfig _componentCF = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
        
        // Re-applying the same detail of a component already worn returns early and adds no
        // history step.
        if (_character.IsComponentInCharacterWithID(_componentCF.componentID) && _character.GetComponentInCharacterWithID(_componentCF.componentID).componentDetailID.Equals(_componentDC.componentDetailID)) {
            return;
        }

        List<ComponentDetailConfig> _componentDCS = new List<ComponentDetailConfig>();
        _componentDCS.Add(_componentDC);

		// C00010 only changes the background sprite and is not added to the character, but it
		// still enters the history.
		if (_componentDC.componentID.Equals ("C00010")) {
			string _path = "cloths/" + _componentCF.componentName.Trim () + "/";
			_path += _componentDC.componentDetailPath.Trim ();
			Sprite _sprite = Resources.Load<Sprite> (_path);
			Instance.background.sprite = _sprite;
		} else if (_componentDC.componentID.Equals ("C00002")) { 
            Component comp = _character.GetComponentInCharacterWithID("C00007");
            if(comp) {
                _character.RemoveComponent(comp);
            }
            comp = _character.GetComponentInCharacterWithID("C00008");
            if(comp) {
                _character.RemoveComponent(comp);
            }
            
			_character.AddComponentObject(_componentDC);
		} else if (_componentDC.componentID.Equals ("C00007") || _componentDC.componentID.Equals ("C00008")) {
            Component comp = _character.GetComponentInCharacterWithID ("C00002");
            if (comp) {
				_character.RemoveComponent(comp);
			}
			_character.AddComponentObject(_componentDC);
            // C00007 and C00008 go together; when the partner is missing, the first partner detail
            // with a nonzero componentLock is added and recorded.
            if (_componentDC.componentID.Equals ("C00007")) {
				if (!_character.IsComponentInCharacterWithID ("C00008")) {
                    ComponentDetailConfig _componentDCTemp = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00008").Find(x => x.componentLock != 0);
                    _character.AddComponentObject(_componentDCTemp);
                    _componentDCS.Add(_componentDCTemp);
				}
			} else {
				if (!_character.IsComponentInCharacterWithID ("C00007")) {
                    ComponentDetailConfig _componentDCTemp = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00007").Find(x => x.componentLock != 0);
                    _character.AddComponentObject(_componentDCTemp);
                    _componentDCS.Add(_componentDCTemp);
				}
	       }
		} else {
			_character.AddComponentObject (_componentDC);
		}

        // The list holds the chosen detail plus any partner added above.
        OnHistoryChange(_componentDCS);
	}

	public void InitCharacter (CharacterConfig _characterCF) {
		ClearComponentInCharacter ();
		List<CharacterDetailConfig> _characterDCS = MonoSingleton<ResourceLoader>.Instance.GetCharacterDetailConfigs (_characterCF.characterID);
		// The body sprite loads from boss/<character name>, trimmed.
		Sprite _sprite = Resources.Load<Sprite> ("boss/" + _characterCF.characterName.Trim ());
		character.AddBodyToObject (_sprite);
        ComponentDetailConfig _componentDC;
        List<ComponentDetailConfig> _componentDCS = new List<ComponentDetailConfig>();
		foreach (CharacterDetailConfig _characterDC in _characterDCS) {
			_componentDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfig(_characterDC.componentDetailID);
			character.AddComponentObject (_componentDC);
            _componentDCS.Add(_componentDC);
		}
        componentDetailCurrentAdd = _componentDCS;
        // Clearing the history makes the configured starting set the oldest state undo can reach.
        componentDetailHistory.Clear();
	}

	public void ReAddComponentToCharacter() {
		// Undo does nothing when no earlier set remains.
		if (componentDetailHistory.Count > 0) {
            List<ComponentDetailConfig> _componentDCS = componentDetailHistory.Pop(); 

			// Removes current components absent from the restored set; C00010 is skipped because
			// it lives on the background, not on the character.
			foreach(ComponentDetailConfig _componentDC in componentDetailCurrentAdd) {
				if(_componentDCS.Find(x => x.componentID.Equals(_componentDC.componentID)) == null && !_componentDC.componentID.Equals("C00010")) {
					character.RemoveComponent(character.GetComponentInCharacterWithID(_componentDC.componentID));
				}
			}

            componentDetailCurrentAdd = _componentDCS;
			Debug.Log ("ComponentDC SL: " + _componentDCS.Count);
			// Re-applies the restored set with the same rules as AddComponentToCharacter, but
			// without the partner lookup and without pushing history.
			foreach (ComponentDetailConfig _componentDC in _componentDCS) {
				if (_componentDC.componentID.Equals ("C00010")) {
					ComponentConfig _componentCF = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
					string _path = "cloths/" + _componentCF.componentName.Trim () + "/";
					_path += _componentDC.componentDetailPath.Trim ();
					Sprite _sprite = Resources.Load<Sprite> (_path);
					Instance.background.sprite = _sprite;
				} else if (_componentDC.componentID.Equals ("C00002")) {
					Component _component = character.GetComponentInCharacterWithID ("C00007");
					if(_component) {
						character.RemoveComponent (_component);
					}
					_component = character.GetComponentInCharacterWithID ("C00008");
					if(_component) {
						character.RemoveComponent (_component);
					}
					character.AddComponentObject (_componentDC);
				} else if (_componentDC.componentID.Equals ("C00007") || _componentDC.componentID.Equals ("C00008")) {
					Component _component = character.GetComponentInCharacterWithID ("C00002");
					if(_component) {
						character.RemoveComponent (_component);
					}
					character.AddComponentObject (_componentDC);
				} else {
					character.AddComponentObject (_componentDC);
				}
			}
		}
	}

	//Remove component in character before
	private void ClearComponentInCharacter () {
        // Destroy takes effect after the current frame, so childCount does not shrink while this
        // loop runs.
        for (int _index = 0; _index < character.transform.childCount; _index++) {
            Transform child = character.transform.GetChild(_index);
            Destroy (child.gameObject);
        }
	}

	public void DeActive() {
		componentDetails.Clear ();
		gameObject.SetActive (false);
		// Snaps the panel off-screen so the next OnMoveIn slides it in from the right.
		transform.localPosition = positionEnd;
		OnSurpriseShow (false);
		iTween.Stop (gameObject);
	}

	public void Active() {
		componentDetails.Clear ();
		ListPositionCtrl.Instance.RemoveContent ();
		gameObject.SetActive (true);
	}

	void Start () {
		// World coordinates of the top-right screen corner.
		maxWorldPos = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight));
		positionBegin = transform.localPosition;
		// The off-screen x lies one panel width beyond that corner; y and z stay as at start.
		positionEnd = new Vector3 (maxWorldPos.x + GetComponent<RectTransform>().rect.width, positionBegin.y, positionBegin.z);
	}
	
	public void OnMoveIn() {
		// iTween calls OnMoveInComplete by name on this object when the 0.4 s spring tween ends.
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.4f,
		                                       "islocal", true,
		                                       "position", positionBegin,
		                                       "easetype", iTween.EaseType.spring,
		                                       "oncomplete", "OnMoveInComplete"
		                                       ));
	}
	
	public void OnMoveOut(bool _isMoveIn) {
		// The flag decides whether OnMoveOutComplete reloads the list and slides back in, or just
		// closes the panel.
		activeChangeMenu = _isMoveIn;
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.4f,
		                                       "islocal", true,
		                                       "position", positionEnd,
		                                       "easetype", iTween.EaseType.spring,
		                                       "oncomplete", "OnMoveOutComplete"
		                                       ));
	}
	
	void OnMoveInComplete() {
		
	}
	
	void OnMoveOutComplete() {
		if (activeChangeMenu) {
			componentDetails.Clear ();
			// Loads the chosen category's details before the list is rebuilt, so GetComponentDC
			// reads the new entries.
			componentDetails = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs (componentID);
			SortComponentByLock ();
			if (componentDetails.Count > 0) {
				ListPositionCtrl.Instance.InitialContent ();
			} else {
				ListPositionCtrl.Instance.RemoveContent ();
			}
			OnMoveIn ();
			activeChangeMenu = false;
		} else {
			OnSurpriseShow (false);
			// Clearing the ID lets the same category be chosen again after closing.
			componentID = string.Empty;
		}
	}

	public void AddListComponentDetails (string _componentID)	{
		// Choosing the category already shown does nothing.
		if (!componentID.Equals (_componentID)) {
			OnSurpriseShow (true);
			componentID = _componentID;
			OnMoveOut (true);
		}
	}

	public void SortComponentByLock() {
		if (componentDetails.Count > 0) {
			// OrderByDescending keeps equal locks in their original order; example: locks 0, 2, 1
			// become 2, 1, 0.
			componentDetails = componentDetails.OrderByDescending (x => x.componentLock).ToList ();
		}
	}

	/// <summary>
	/// Ten fixed labels, so getListContent accepts indexes 0 to 9.
	/// </summary>
	string[] contents = {"1", "2", "3", "4", "5", "6", "7", "8", "9", "10"};

	public ComponentDetailConfig GetComponentDC (int index)	{
		// Valid indexes run from 0 to getListLength() minus 1.
		return componentDetails [index];
	}

	public string getListContent(int index) {
		return contents [index];
	}

	public int getListLength() {
		return componentDetails.Count;
	}
}
