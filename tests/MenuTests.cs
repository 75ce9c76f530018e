/*
 * Checks the menu scene opened by Start: first-run defaults, loading and rejecting save data,
 * labels in the system language, back-key navigation, volume and shadow options, level choice, the
 * outside-link buttons and the moving scenery. Settings tests change a value, save or leave, call
 * Start again and read the value back, which relies on the save file in Data outliving each Start.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayerTest
{
	[Fact]
	public void FirstStartSavesDefaultsAndShowsTheMenu()
	{
		Start();
		// A first start must leave exactly one save file, play the music once and initialise ads.
		Assert.Single(Directory.GetFiles(Data, "*.dat"));
		Assert.Single(Output, l => l.StartsWith("sound music"));
		Assert.True(Advertisement.isInitialized);
		var screen = Shown();
		Assert.Contains("panel MainPanel", screen);
		Assert.Contains("text PlayText: Play", screen);
		Assert.Contains("text Best3: 0", screen);
	}

	[Fact]
	public void LaterStartLoadsTheSavedValues()
	{
		Start();
		SaveLoad saver = Get<SaveLoad>("Saver");
		// HighScores[2] appears as Best3, so the labels count levels from 1.
		saver.HighScores[2] = 7;
		saver.MusicVolume = 40;
		saver.Save();
		Start();
		var screen = Shown();
		Assert.Contains("text Best3: 7", screen);
		Assert.Equal(40, Get<SaveLoad>("Saver").MusicVolume);
	}

	[Fact]
	public void SaveFileHoldingAnotherTypeIsRefused()
	{
		Start();
#pragma warning disable SYSLIB0011
		using (FileStream file = File.Create(Directory.GetFiles(Data, "*.dat").Single()))
			new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(file, new System.Collections.Generic.List<int>());
#pragma warning restore SYSLIB0011
		Start();
		Assert.Contains(Output, l => l.StartsWith("error System.Runtime.Serialization.SerializationException: Unexpected type in save data"));
	}

	[Fact]
	public void LabelsFollowTheSystemLanguage()
	{
		// A German UI culture must give German labels.
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		Start();
		Assert.Contains("text PlayText: Spielen", Shown());
	}

	[Fact]
	public void BackKeyWalksThePanelsAndIgnoresPressesDuringASlide()
	{
		Start();
		Run("wait 0.5", "click Saver SetMenuActive OptionsPanel", "click OptionsPanel TurnOn", "click MainPanel TurnOff", "wait 1");
		Get<SaveLoad>("Saver").SoundVolume = 20;
		// The second back comes 0.3 s after the first, during the slide, and is ignored, so the
		// menu steps only from options to main and does not go on to the quit dialog.
		Run("back", "wait 0.3", "back", "wait 1");
		Assert.True(Active("MainPanel") && !Active("OptionsPanel") && !Active("YesNoQuit"));
		Start();
		Assert.Equal(20, Get<SaveLoad>("Saver").SoundVolume);
		Run("wait 0.5", "click Saver SetMenuActive LevelChoosePanel", "click LevelChoosePanel TurnOn", "click MainPanel TurnOff", "wait 1", "back", "wait 1");
		Assert.True(Active("MainPanel") && !Active("LevelChoosePanel"));
		// From the main panel, back opens the quit question without quitting, and only a further
		// back quits.
		Run("back", "wait 1");
		Assert.True(Active("YesNoQuit") && !Engine.QuitCalled);
		Run("back");
		Assert.Contains("quit", Output);
	}

	[Fact]
	public void VolumeSlidersSetLabelsSourcesAndAreKept()
	{
		Start();
		// Slider values 0 to 100 become volumes divided by 100: 50 gives 0.5 for music, 20 gives
		// 0.2 for sounds, and the reloaded 20 also reaches ThrowSound.
		Run("wait 0.5", "click Saver SetMenuActive OptionsPanel", "click OptionsPanel TurnOn", "wait 0.1",
			"click MusicText SetSliderText 50", "click SoundText SetSliderText 20");
		Assert.Contains("text MusicText: Music 50", Shown());
		Assert.Equal(0.5f, Get<AudioSource>("music2").volume, 3);
		Assert.Equal(0.2f, Get<AudioSource>("ClickSound").volume, 3);
		Get<SaveLoad>("Saver").Save();
		Start();
		Run("click Saver SetMenuActive OptionsPanel", "click OptionsPanel TurnOn", "wait 0.1");
		Assert.Contains("text SoundText: Sound 20", Shown());
		Assert.Equal(0.2f, Get<AudioSource>("ThrowSound").volume, 3);
	}

	[Fact]
	public void ShadowsReachEveryRendererButNoShadowOnesAndAreKept()
	{
		Start();
		// Turning shadows on must reach ordinary renderers but leave Sky without them, be restored
		// into the toggle after a save and Start, and apply to balls created later in a level.
		Run("wait 0.1", "click Saver Shadows true");
		Assert.True(Get<Renderer>("Background").castShadows && Get<Renderer>("Character").receiveShadows);
		Assert.False(Get<Renderer>("Sky").castShadows);
		Get<SaveLoad>("Saver").Save();
		Start();
		Run("click Saver SetMenuActive OptionsPanel", "click OptionsPanel TurnOn", "wait 0.1");
		Assert.True(Get<Toggle>("ShadowToggle").isOn);
		Run("click Saver StartLevel 1", "wait 1", "swipe 400 100 400 500 0.2");
		Assert.True(Engine.Objects.Last(o => o.name == "Ball" && o.rigidbody.velocity.z > 0).renderer.castShadows);
	}

	[Fact]
	public void LevelChoiceStopsAtBothEndsAndStartsTheLevel()
	{
		Start();
		// At level 1 the left-hand button is not interactable. Four steps the other way reach
		// level 5 and disable the right-hand button.
		Run("wait 0.5", "click Saver SetMenuActive LevelChoosePanel", "click LevelChoosePanel TurnOn", "wait 1", "click LeftButton MoveRight");
		Assert.Contains("LeftButton is not interactable", Output);
		for (int i = 0; i < 4; i++) Run("click RightButton MoveLeft", "wait 0.5");
		LevelSwitch strip = Get<LevelSwitch>("LevelStrip");
		Assert.Equal(5, strip.currentlevel);
		Assert.False(strip.rightButton.interactable);
		// One step back picks level 4; StartLevel has a delay, so scene 0 is still loaded after
		// 0.5 s and level 4 only 0.2 s later.
		Run("click LeftButton MoveRight", "wait 0.5", "click LevelStrip StartLevel", "wait 0.5");
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 0.2");
		Assert.Equal(4, Application.loadedLevel);
		Run("click Saver StartLevel 2");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void CreditsMarketAndQuitButtons()
	{
		Start();
		Run("wait 1", "click Credits PlayCredits", "click Market ClickBanner", "click Saver Quit");
		// The three buttons must produce exactly these three output lines, in this order.
		Assert.Equal(new[] { "animation CreditsAnim on CreditsRoll", "open URL market://details?id=com.example.ballgame", "quit" }, Output);
	}

	[Fact]
	public void SceneryMovesAndATapStopsOrReversesTheCharacter()
	{
		Start();
		Run("wait 1");
		Transform character = Get<Transform>("Character");
		Assert.NotEqual(0, Get<Transform>("Main Camera").eulerAngles.y);
		// After one second the background has turned to 11 degrees, checked to one decimal.
		Assert.Equal(11, Get<Transform>("Background").eulerAngles.y, 1);
		Assert.NotEqual(Vector3.one.x, Get<Transform>("Dream").localScale.x);
		Assert.NotEqual(0, Get<Transform>("Dream2").position.x);
		// A tap stops the character's turning; a second tap makes it turn back the other way, so
		// its yaw falls.
		Run("click Character OnMouseDown");
		float stopped = character.eulerAngles.y;
		Run("wait 0.5");
		Assert.Equal(stopped, character.eulerAngles.y);
		Run("click Character OnMouseDown", "wait 0.5");
		Assert.True(character.eulerAngles.y < stopped);
		Run("click PanelDown Animate");
		// Animating the lower panel sets its state to OFF and plays its animation.
		Assert.Equal(PanelMove.PanelStates.OFF, Get<PanelMove>("PanelDown").state);
		Assert.Contains("animation PanelDown", Output);
	}
}
