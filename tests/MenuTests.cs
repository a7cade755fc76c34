/*
 * Checks the main menu scene, level 0: the intro and menu panels driven by keys and buttons, the
 * options whose volume and screen mode persist across reloads, and the camera letterboxing that
 * keeps 16:9 on other screen shapes. Each test calls Scenes.Start(0) itself, then reads back panel
 * alphas, static settings and the camera's rect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	[Fact]
	public void AKeyReleaseShowsTheMenuWhoseButtonsSwapPanelsStartAndQuit()
	{
		Scenes.Start(0);
		var menu = Object.FindObjectsOfType<MainMenu>()[0];
		// The intro is shown after the first frame, and releasing a key such as Space swaps it for
		// the main menu.
		Scenes.Frame();
		Assert.Equal(1, menu.IntroGroup.alpha);
		Scenes.Tap("Space");
		Assert.Equal(0, menu.IntroGroup.alpha);
		Assert.Equal(1, menu.MainMenuCanvasGroup.alpha);
		menu.OpenOptions();
		Assert.Equal((0f, false, 1f, true), (menu.MainMenuButtonsGroup.alpha, menu.MainMenuButtonsGroup.interactable, menu.OptionsGroup.alpha, menu.OptionsGroup.blocksRaycasts));
		menu.CloseOptions();
		Assert.Equal((1f, 0f), (menu.MainMenuButtonsGroup.alpha, menu.OptionsGroup.alpha));
		// ExitGame only records a quit request, so the test can go on to start a game, which loads
		// level 1 with a Player.
		menu.ExitGame();
		Assert.True(Application.quitRequested);
		menu.StartNewGame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void TheOptionsSetTheVolumeAndTheToggleSwitchesTheScreenModeButNotOnLoading()
	{
		Scenes.Start(0);
		// Fullscreen is set before the reload so the toggle starts on. Loading must not let that
		// toggle change the screen mode.
		Screen.fullScreen = true;
		Application.LoadLevel(0);
		Assert.True(OptionsMenu.Current.FullscreenToggle.isOn);
		Assert.True(Screen.fullScreen);
		OptionsMenu.Current.FullscreenToggle.isOn = false;
		Assert.False(Screen.fullScreen);
		OptionsMenu.Current.VolumeSlider.value = 0.25f;
		Assert.Equal((0.25f, 0.25f), (SoundController.Volume, AudioListener.volume));
		// After a reload the slider shows 0.25 again, matching the static SoundController.Volume.
		Application.LoadLevel(0);
		Assert.Equal(0.25f, OptionsMenu.Current.VolumeSlider.value);
	}

	[Fact]
	public void TheCameraKeepsSixteenByNineWithABlackCameraBehindTheBars()
	{
		Scenes.Start(0);
		var camera = Camera.main;
		Assert.Equal(new Rect(0, 0, 1, 1), camera.rect);
		// At 1024x768 a 16:9 picture is 1024 * 9 / 16 = 576 pixels high. The 192 spare pixels
		// split into 96 above and 96 below, which gives rect y 0.125 and height 0.75.
		Screen.width = 1024;
		Screen.height = 768;
		Scenes.Frame();
		AssertRect(0, 0.125f, 1, 0.75f, camera.rect);
		Assert.Equal((96, 576), (AspectUtility.yOffset, AspectUtility.screenHeight));
		var background = Object.FindObjectsOfType<Camera>().Single(c => c != camera);
		// The extra camera has the lowest depth, culls every layer and clears to black, so it
		// draws only the bars.
		Assert.Equal((int.MinValue, 0, CameraClearFlags.SolidColor, Color.black), ((int)background.depth, background.cullingMask, background.clearFlags, background.backgroundColor));
		Screen.width = 1920;
		Screen.height = 1080;
		// Back at 16:9, the rect is full again and the background camera is gone after two frames.
		Scenes.Frame();
		Scenes.Frame();
		Assert.Equal(new Rect(0, 0, 1, 1), camera.rect);
		Assert.Single(Object.FindObjectsOfType<Camera>());
		// At 2560x1080 the picture is 1080 * 16 / 9 = 1920 wide. The offset is (2560 - 1920) / 2 =
		// 320, so x is 0.125 and width 0.75.
		Screen.width = 2560;
		Scenes.Frame();
		AssertRect(0.125f, 0, 0.75f, 1, camera.rect);
		Assert.Equal(320, AspectUtility.xOffset);
	}

	/// <summary>
	/// The rect values are float ratios, so each is compared within 1e-3 instead of exactly.
	/// </summary>
	static void AssertRect(float x, float y, float width, float height, Rect rect)
	{
		Assert.Equal(new[] { x, y, width, height }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => System.Math.Abs(a - b) < 1e-3);
	}
}
