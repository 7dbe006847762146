/*
 * Drives the settings panel: a sound toggle, a sensitivity slider and a done button, all persisted
 * through GameConfiguration. Awake wires the listeners, and Start then loads the stored values
 * into the controls and syncs the button sprite and main camera mute with the saved sound state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISetting : MonoBehaviour
{
    [SerializeField] private Button btn_Sound;
    [SerializeField] private Button btn_Done;
    [SerializeField] private Slider slider_Sensitivity;
    [SerializeField] private Sprite spr_On, spr_Off;
    void Awake()
    {
        btn_Sound.onClick.AddListener(OnSoundToggle);
        btn_Done.onClick.AddListener(OnDone);
        slider_Sensitivity.onValueChanged.AddListener(OnSensitivity);
    }
    // Start is called before the first frame update
    void Start()
    {
        Init();
    }
    #region Methods
    private void Init()
    {
        // A missing sensitivity reads as 0. Because the slider listener is already attached,
        // assigning a different value here also runs OnSensitivity, which stores the same value
        // back.
        slider_Sensitivity.value = GameConfiguration.GetFloatGameKeyValue(GameConfiguration.sensitivityKey);
        UpdateSprite("Sound");
    }
    private void OnSoundToggle()
    {
        // Flips 0 (on) to 1 (off) and any other value to 0. Visuals are refreshed before the click
        // plays, so turning sound on is heard at once.
        if (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSoundKey).Equals(0))
        {
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSoundKey, 1);
        }
        else
        {
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSoundKey, 0);
        }
        UpdateSprite("Sound");
        GameConfiguration.PlayButtonSound();
    }
    private void OnSensitivity(float value)
    {
        GameConfiguration.SetFloatGameKeyValue(GameConfiguration.sensitivityKey, value);
    }
    private void UpdateSprite(string value)
    {
        if (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSoundKey).Equals(0))
        {
            // Requires an object tagged MainCamera that carries an AudioSource.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute = false;
            btn_Sound.GetComponent<Image>().sprite = spr_On;
        }
        else
        {
            btn_Sound.GetComponent<Image>().sprite = spr_Off;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute = true;

        }
    }
    private void OnDone()
    {
        UIManager.Instance.GoBack();
        GameConfiguration.PlayButtonSound();

    }
    #endregion
}
