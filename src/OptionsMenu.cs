/*
 * Options panel. It syncs the fullscreen toggle and volume slider at startup, switches fullscreen,
 * and spawns the gear prefab at the player once.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour 
{
	public static OptionsMenu Current;

	public Slider VolumeSlider;
	public Toggle FullscreenToggle;

	public Image GearImage;
	public GameObject GearPrefab;
	private bool isDisable;
	
	private bool canChangeFullscreenToggle;

	private void Awake()
	{
		Current = this;

		// The flag is false while isOn is synced, so SwitchFullscreenToggle does nothing if it
		// runs during that assignment.
		this.canChangeFullscreenToggle = false;
		this.FullscreenToggle.isOn = Screen.fullScreen;
		this.canChangeFullscreenToggle = true;

		this.VolumeSlider.value = AudioListener.volume;
	}

	public void SwitchFullscreenToggle()
	{
		if( this.canChangeFullscreenToggle )
			Screen.fullScreen = !Screen.fullScreen;
	}

	public void SpawnGear()
	{
        // isDisable is never reset, so only one gear can be spawned for each instance.
        if (!isDisable)
        {
            isDisable = true;
            GearImage.enabled = false;
            Instantiate(GearPrefab, CharacterManager.Current.transform.position, CharacterManager.Current.transform.rotation);
        }
	}
}
