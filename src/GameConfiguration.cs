/*
 * Wraps Unity PlayerPrefs in static typed get and set helpers keyed by the public string
 * constants, so any script can read and write persistent settings and currency. On Awake the
 * component caches its AudioSource and, on the first launch only, seeds starting values. The sound
 * key uses 0 for on and 1 for off, and both the click sound and the settings screen follow that.
 */
using UnityEngine;

public class GameConfiguration : MonoBehaviour
{
    private static AudioSource btnSound;
    public static GameConfiguration instance;
    public static string gameSoundKey = "sound";
    public static string gameMusicKey = "music";
    public static string gameCashKey = "dollars";
    public static string gameGoldKey = "gold";
    public static string gameEnergyKey = "energy";
    public static string gamePlayerLevelKey = "playerLevel";
    public static string gamePlayerXPKey = "playerXP";
    public static string gameSelectedWeapon = "selectedWeapon";
    public static string heliMission = "heali";
    public static string gameTypeKey = "isSavedGame";
    public static string gamePlayerNameKey = "playerName";
    public static string userProfileIcon = "profileIcon";
    public static string gameSelectedHelmet = "selectedHelmet";
    public static string gameStartCutSceneKey = "cutScene";
    public static string gameSelectedlevel = "SelectedLevel";
    public static string sensitivityKey = "Sensitivity";
    private static string defaultValueKey = "default";
    void Awake()
    {
        btnSound = GetComponent<AudioSource>();
        CheckForDefaultValues();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }
    void CheckForDefaultValues()
    {
        // PlayerPrefs returns 0 for a missing key, so this branch runs on the first launch only.
        // The flag is set to 1 before seeding, so later Awake calls skip it and never overwrite
        // values the player has changed.
        if (GetIntegerGameKeyValue(defaultValueKey).Equals(0))
        {
            SetIntegerGameKeyValue(defaultValueKey, 1);
            AssignDefaultValues();
        }
    }
    void AssignDefaultValues()
    {
        // Music and sound start at 0, which this code treats as enabled.
        SetIntegerGameKeyValue(gameMusicKey, 0);
        SetIntegerGameKeyValue(gameSoundKey, 0);
        SetIntegerGameKeyValue(gameCashKey, 500);
        SetIntegerGameKeyValue(gameGoldKey, 10);
        SetIntegerGameKeyValue(gamePlayerXPKey, 0);
        SetIntegerGameKeyValue(gamePlayerLevelKey, 1);
        SetIntegerGameKeyValue(gameEnergyKey, 5);
        SetIntegerGameKeyValue(gameSelectedWeapon, 0);
        SetStringGameKeyValue(gamePlayerNameKey, "Your Name");
    }
    public static float GetFloatGameKeyValue(string keyName)
    {
        return PlayerPrefs.GetFloat(keyName, 0.0f);
    }
    public static void SetFloatGameKeyValue(string keyName, float value)
    {
        PlayerPrefs.SetFloat(keyName, value);
    }
    public static string GetStringGameKeyValue(string keyName)
    {
        // A missing key yields the literal text null rather than a null reference.
        return PlayerPrefs.GetString(keyName,"null");
    }
    public static void SetStringGameKeyValue(string keyName,string value)
    {
        PlayerPrefs.SetString(keyName, value);
    }
    public static int GetIntegerGameKeyValue(string keyname)
    {
        return PlayerPrefs.GetInt(keyname, 0);
    }
    public static void SetIntegerGameKeyValue(string keyName,int value)
    {
        PlayerPrefs.SetInt(keyName, value);
    }
    public static void SetVariableIntegerGameKeyValue(string keyName, int value)
    {
        // Adds value to the stored integer, then clamps at zero. For example, stored 3 with value
        // -5 gives -2, which is reset to 0.
        PlayerPrefs.SetInt(keyName, GetIntegerGameKeyValue(keyName) + value);
        if (GetIntegerGameKeyValue(keyName) <= 0)
        {
            SetIntegerGameKeyValue(keyName, 0);
        }
    }
    public static void SetGameObjectStatus(GameObject obj, bool val)
    {
        obj.SetActive(val);
    }
    public static void PlayButtonSound()
    {
        // Plays only when sound is 0, meaning on. The source is looked up by the object name
        // PlayButton on each call, so that object must exist in the open scene.
        if (GetIntegerGameKeyValue(gameSoundKey).Equals(0))
        {
        GameObject.Find("PlayButton").GetComponent<AudioSource>().Play();

        }
    }
    public static bool HasKey(string keyName)
    {
        return PlayerPrefs.HasKey(keyName);
    }
}
