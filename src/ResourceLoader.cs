/*
 * Loads four tab-separated config tables into lists once in Awake and answers lookups over them
 * for other code, such as Character. The component and character tables read a saved copy in
 * persistentDataPath first and fall back to text bundled in Resources. The two detail tables come
 * only from Resources. SaveComponentConfigData and SaveCharacterConfigData write the current lists
 * back to persistentDataPath, so edited values, such as lock fields, replace the bundled data on
 * the next launch. All lookups use exact string equality.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;


public class ResourceLoader : MonoSingleton<ResourceLoader> {

    /// <summary>
    /// These lists are filled in Awake, so lookups made before that see null lists.
    /// </summary>
    public List<ComponentConfig> componentConfigData;
    public List<ComponentDetailConfig> componentDetailConfigData;
    public List<CharacterConfig> characterConfigData;
    public List<CharacterDetailConfig> characterDetailConfigData;

	void Awake () {

        // The lists have to exist before the loaders run, because each loader adds rows to them.
        componentConfigData = new List<ComponentConfig>();
        componentDetailConfigData = new List<ComponentDetailConfig>();
        characterConfigData = new List<CharacterConfig>();
        characterDetailConfigData = new List<CharacterDetailConfig>();

        LoadComponentConfigData();
        LoadComponentDetailConfigData();
        LoadCharacterConfigData();
        LoadCharacterDetailConfigData();
	}

    public ComponentConfig GetComponentConfig(string _componentID)
    {
        // Returns the first config with this ID, or null. Character.AddComponentObject reads
        // fields from the result straight away, so an unknown ID throws NullReferenceException
        // there.
        return componentConfigData.Find(x => x.componentID.Equals(_componentID));
    }

    public ComponentDetailConfig GetComponentDetailConfig(string _componentDetailID)
    {
        return componentDetailConfigData.Find(x => x.componentDetailID.Equals(_componentDetailID));
    }

    public List<ComponentDetailConfig> GetComponentDetailConfigs(string _componentID)
    {
        return componentDetailConfigData.FindAll(x => x.componentID.Equals(_componentID));
    }

    public CharacterConfig GetCharacterConfig(string _characterID)
    {
        return characterConfigData.Find(x => x.characterID.Equals(_characterID));
    }

    public List<CharacterConfig> GetCharacterConfigs()
    {
        // Returns the live list, not a copy, so changes a caller makes are written out by
        // SaveCharacterConfigData.
        return characterConfigData;
    }

    public List<CharacterDetailConfig> GetCharacterDetailConfigs(string _characterID)
    {
        return characterDetailConfigData.FindAll(x => x.characterID.Equals(_characterID));
    }

    public ComponentDetailConfig GetRandomComponentDetailConfig(string _componentID)
    {
        ComponentDetailConfig componentDetailConfig = null;
        List<ComponentDetailConfig> componentDetailConfigs = componentDetailConfigData.FindAll(x => x.componentID.Equals(_componentID));
        if (componentDetailConfigs.Count > 0)
        {
            // The integer overload of Random.Range excludes its upper bound, so with 3 matches the
            // index is 0, 1 or 2. With no matches the method returns null.
            componentDetailConfig = componentDetailConfigs[Random.Range(0, componentDetailConfigs.Count)];
        }

        return componentDetailConfig;
    }

    private void LoadComponentConfigData()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "ComponentConfigData.txt");
        string[] lines = null;
        if (File.Exists(filePath))
        {
            // ReadAllLines drops line endings, whereas splitting bundled text on "\n" can leave a
            // trailing "\r". Every field is trimmed below, so both forms parse the same way.
            lines = File.ReadAllLines(filePath);
        }
        else
        {
            TextAsset textAsset = Resources.Load<TextAsset>("data/ComponentConfigData");
            if (textAsset != null)
            {
                lines = Regex.Split(textAsset.text, "\n");
            }
        }

        if (lines != null)
        {
            foreach (string line in lines)
            {
                ComponentConfig componentConfig = new ComponentConfig();
                // The pattern is a single tab, so this splits the same way a plain string split on
                // tab would.
                string[] values = Regex.Split(line, "\t");
                // Blank lines, short rows and a header beginning with ComponentID are skipped. A
                // non-numeric priority or lock makes int.Parse throw FormatException, which stops
                // loading of every remaining row.
                if (values.Length >= 4 && !values[0].Equals("ComponentID"))
                {
                    componentConfig.componentID = values[0].Trim();
                    componentConfig.componentName = values[1].Trim();
                    componentConfig.componentPriority = int.Parse(values[2].Trim());
                    componentConfig.componentLock = int.Parse(values[3].Trim());
                    componentConfigData.Add(componentConfig);
                }
            }
        }
    }

    public void SaveComponentConfigData()
    {      
        string filePath = Path.Combine(Application.persistentDataPath, "ComponentConfigData.txt");
        List<string> strList = new List<string>();
        // The tab-split of this header gives three fields, fewer than the four the loader needs,
        // so the header is skipped when the file is read back.
        strList.Add("ComponentID   ComponentName\tComponentLayer\tComponentLock");
        string row = string.Empty;
        foreach (ComponentConfig componentConfig in componentConfigData)
        {
            row = string.Empty;
            row += componentConfig.componentID + "\t";
            row += componentConfig.componentName + "\t";
            // Integers are written as decimal text, which int.Parse reads back unchanged.
            row += componentConfig.componentPriority + "\t";
            row += componentConfig.componentLock;
            strList.Add(row);
        }
        
        // WriteAllLines replaces the whole file on each save.
        File.WriteAllLines(filePath, strList.ToArray(), Encoding.UTF8);
    }

    private void LoadComponentDetailConfigData()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("data/ComponentDetailConfigData");
        if (textAsset != null)
        {
            string[] lines = Regex.Split(textAsset.text, "\n");
            foreach (string line in lines)
            {
                ComponentDetailConfig componentDetailConfig = new ComponentDetailConfig();
                string[] values = Regex.Split(line, "\t");
                // Detail rows need six fields, the last being an integer lock value.
                if (values.Length >= 6 && !values[0].Equals("ComponentDetailID"))
                {
                    componentDetailConfig.componentDetailID = values[0].Trim();
                    componentDetailConfig.componentID = values[1].Trim();
                    componentDetailConfig.componentDetailName = values[2].Trim();
                    // This path, together with the component name, is where
                    // Character.AddComponentObject loads the sprite from.
                    componentDetailConfig.componentDetailPath = values[3].Trim();
                    componentDetailConfig.smallCDPath = values[4].Trim();
                    componentDetailConfig.componentLock = int.Parse(values[5].Trim());
                    componentDetailConfigData.Add(componentDetailConfig);
                }
            }
        }
    }

    private void LoadCharacterConfigData()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "CharacterConfigData.txt");
        string[] lines = null;
        if (File.Exists(filePath))
        {
            lines = File.ReadAllLines(filePath);
        }
        else
        {
            TextAsset textAsset = Resources.Load<TextAsset>("data/CharacterConfigData");
            if (textAsset != null)
            {
                lines = Regex.Split(textAsset.text, "\n");
            }
        }

        if (lines != null)
        {
            foreach (string line in lines)
            {
                CharacterConfig characterConfig = new CharacterConfig();
                string[] values = Regex.Split(line, "\t");
                // Character rows need three fields; a header beginning with CharacterID is skipped
                // by the name check.
                if (values.Length >= 3 && !values[0].Equals("CharacterID"))
                {
                    characterConfig.characterID = values[0].Trim();
                    characterConfig.characterName = values[1].Trim();
                    characterConfig.characterLock = int.Parse(values[2].Trim());
                    characterConfigData.Add(characterConfig);
                }
            }
        }
    }

    public void SaveCharacterConfigData()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "CharacterConfigData.txt");
        List<string> strList = new List<string>();
        // The written header starts with CharacterID, so LoadCharacterConfigData skips it on
        // reload.
        strList.Add("CharacterID\tCharacterName\tCharacterLock");
        string row = string.Empty;
        foreach (CharacterConfig characterConfig in characterConfigData)
        {
            row = string.Empty;
            row += characterConfig.characterID + "\t";
            row += characterConfig.characterName + "\t";
            row += characterConfig.characterLock;
            strList.Add(row);
        }

        File.WriteAllLines(filePath, strList.ToArray(), Encoding.UTF8);
    }

    private void LoadCharacterDetailConfigData()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("data/CharacterDetailConfigData");
        if (textAsset != null)
        {
            string[] lines = Regex.Split(textAsset.text, "\n");
            foreach (string line in lines)
            {
                CharacterDetailConfig characterDetailConfig = new CharacterDetailConfig();
                string[] values = Regex.Split(line, "\t");
                // Each row links one character to one component detail. Several rows can share a
                // characterID, and GetCharacterDetailConfigs collects them all.
                if (values.Length >= 2 && !values[0].Equals("CharacterID"))
                {
                    characterDetailConfig.characterID = values[0].Trim();
                    characterDetailConfig.componentDetailID = values[1].Trim();
                    characterDetailConfigData.Add(characterDetailConfig);
                }
            }
        }
    }
}
