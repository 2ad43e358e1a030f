/*
 * Shows ListBank's current list in up to ten boxes and sets Instance in Awake for other code to
 * use. Tapping box i adds ListBank's component detail at index i to the character. InitialContent
 * shows as many boxes as the list length and hides the rest. Each visible box loads "cloths/" +
 * trimmed componentName + "/" + trimmed smallCDPath, so a category named " hat " with path "h1"
 * gives "cloths/hat/h1", and takes its label from getListContent. RemoveContent hides every box.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item boxes of the list panel. Each box is a Button with an Image for the item's small picture
/// and a Text for its label.
/// </summary>
public class ListPositionCtrl : MonoBehaviour
{
    public static ListPositionCtrl Instance;
    public Button[] listBoxes;

    void Awake()
    {
        Instance = this;
        for (int _index = 0; _index < listBoxes.Length; _index++)
        {
            // Copied so each listener keeps its own index.
            int _box = _index;
            listBoxes[_index].onClick.AddListener(() => ListBank.Instance.AddComponentToCharacter(ListBank.Instance.GetComponentDC(_box)));
        }
    }

    public void InitialContent()
    {
        ListBank _listBank = ListBank.Instance;
        for (int _index = 0; _index < listBoxes.Length; _index++)
        {
            bool _isShow = _index < _listBank.getListLength();
            listBoxes[_index].gameObject.SetActive(_isShow);
            if (_isShow)
            {
                ComponentDetailConfig _componentDC = _listBank.GetComponentDC(_index);
                ComponentConfig _componentCF = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
                string _path = "cloths/" + _componentCF.componentName.Trim() + "/" + _componentDC.smallCDPath.Trim();
                listBoxes[_index].GetComponent<Image>().sprite = Resources.Load<Sprite>(_path);
                listBoxes[_index].GetComponent<Text>().text = _listBank.getListContent(_index);
            }
        }
    }

    public void RemoveContent()
    {
        foreach (Button _box in listBoxes)
        {
            _box.gameObject.SetActive(false);
        }
    }
}
