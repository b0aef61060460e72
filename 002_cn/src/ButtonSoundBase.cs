/*
 * Base for button click sounds: each subclass only chooses a ButtonSoundType. The base looks up
 * the sound name through ButtonSoundManager, caches it, and plays it in OnClick. Nothing plays if
 * the component is disabled or SoundEnabled is false.
 */
using UnityEngine;

public abstract class ButtonSoundBase : MonoBehaviour
{
    private string soundName;

    private bool soundEnabled = true;
    public ButtonSoundType ButtonSoundType
    {
        get
        {
            return this.getButtonSoundType();
        }
    }

    public string SoundName
    {
        get
        {
            if (this.soundName == null)
            {
                // The cache is checked for null, so a lookup that returns null is repeated on
                // every read.
                this.soundName = ButtonSoundManager.GetSoundName(this.getButtonSoundType());
            }
            return this.soundName;
        }
    }

    public bool SoundEnabled
    {
        get
        {
            return this.soundEnabled;
        }
        set
        {
            this.soundEnabled = value;
        }
    }

    public static void ButtonSoundEnabled(GameObject go, bool enabled)
    {
        if (go == null)
        {
            return;
        }
        // Using the base type as T finds whichever ButtonSoundBase subclass is on the object. If
        // none is found, nothing changes.
        ButtonSoundBase buttonSound = ButtonSoundBase.GetButtonSound<ButtonSoundBase>(go);
        if (buttonSound != null)
        {
            buttonSound.SoundEnabled = enabled;
        }
    }

    public static T GetButtonSound<T>(GameObject go) where T : ButtonSoundBase
    {
        if (go == null)
        {
            return (T)((object)null);
        }
        T component = go.GetComponent<T>();
        return component;
    }

    protected abstract ButtonSoundType getButtonSoundType();

    protected virtual void OnClick()
    {
        // The component's own enabled flag and the SoundEnabled switch each mute the click on
        // their own.
        if (!base.enabled || !this.SoundEnabled)
        {
            return;
        }
        this.PlaySound();
    }

    protected virtual void PlaySound()
    {
        Music.getInit().PlaySound(SoundName);
    }
}
