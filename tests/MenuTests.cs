using System.Collections.Generic;
using System.Linq;
using Game;
using Game.Animations;
using Game.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 13 to 17 and 19: the Menu scene's theme slider, level choice, texts, music and intro, and the FPS counter.</summary>
public class MenuTests
{
	static RectTransform[] Items ()
	{
		return Harness.Find ("Container").transform.Cast<Transform> ().Cast<RectTransform> ().ToArray ();
	}

	static Image Picture (RectTransform item) { return item.Find ("Image").GetComponent<Image> (); }

	[Fact]
	public void ThemeSliderShowsEachThemeAndSlides ()
	{
		Harness.Load ("Menu");
		RectTransform[] items = Items ();
		Assert.Equal (2, items.Length);
		Assert.Equal ("Forest", Picture (items [0]).sprite.name);
		Assert.Equal ("Cave", items [1].Find ("Text").GetComponent<Text> ().text);
		Assert.Equal ("CaveLocked", Picture (items [1]).sprite.name);
		Assert.False (items [1].Find ("Question").gameObject.activeSelf);
		Assert.Equal (new Vector2 (550, 0), items [1].anchoredPosition);

		Material background = Harness.Find ("ThemesMenu").GetComponent<Image> ().material;
		Harness.Click ("Next");
		Harness.Run (2.1f);
		Assert.Equal (new Vector2 (-550, 0), items [0].anchoredPosition);
		Assert.Equal (Vector2.zero, items [1].anchoredPosition);
		Assert.Equal (1f, background.GetFloat ("_Blend"));
		Assert.Equal ("ForestBackground", background.GetTexture ("_BlendTex").name);

		Saves.SetThemeAvailable ("Cave", true);
		Harness.Click ("Prev");
		Harness.Run (2.1f);
		Assert.Equal (Vector2.zero, items [0].anchoredPosition);
		Assert.Equal ("ForestBackground", background.GetTexture ("_BlendTex").name);
	}

	[Fact]
	public void ALockedThemeWithoutAPictureShowsTheQuestionMark ()
	{
		LevelTheme cave = LevelGameManager.GetInstance ().GetLevelTheme ("Cave");
		cave.lockedPicture = "";
		try {
			Harness.Load ("Menu");
			RectTransform item = Items () [1];
			Assert.True (item.Find ("Question").gameObject.activeSelf);
			Assert.False (Picture (item).enabled);
		} finally {
			cave.lockedPicture = "CaveLocked";
		}
	}

	[Fact]
	public void AnOpenThemeListsItsLevelsAndAnOpenLevelLoads ()
	{
		Harness.Load ("Menu");
		Saves.SetLevelTime ("Level1", "leaderboard_level1", 12);
		Engine.Click (Items () [1].gameObject);
		Assert.Null (GameObject.Find ("SelectLevelMenu"));

		Harness.Click ("ThemeItem(Clone)");
		Assert.Null (GameObject.Find ("ThemesMenu"));
		Transform grid = Harness.Find ("LevelGrid").transform;
		Assert.Equal (new[] { "Forest-1", "Forest-2", "Forest-3" }, grid.Cast<Transform> ().Select (t => t.name));
		Assert.Equal (2, grid.Find ("Forest-1/Stars").Cast<Transform> ().Count (t => t.gameObject.activeSelf));
		Assert.Equal ("Forest-2", grid.Find ("Forest-2/Text").GetComponent<Text> ().text);

		Harness.Click ("Forest-2");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Harness.Click ("Forest-1");
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void TextsComeFromTheLanguageFileAndFallBackToEnglish ()
	{
		Harness.Load ("Menu");
		Text title = Harness.Find ("Title").GetComponent<Text> ();
		Assert.Equal ("Choose a theme", title.text);
		title.text = "";
		LanguageManager languages = LanguageManager.GetInstance ();
		try {
			languages.Language = "xx";
			Assert.Equal ("Choose a theme", title.text);
			Assert.Equal ("", languages ["no_such_key"]);
		} finally {
			languages.Language = "en";
		}
	}

	[Fact]
	public void MusicPlaysEveryTrackOfTheThemeOnceARound ()
	{
		Harness.Load ("Menu");
		Harness.Run (4.4f);
		List<string> played = Debug.Lines.Where (l => l.StartsWith ("Sound: Music plays")).ToList ();
		Assert.Equal (3, played.Count);
		Assert.Equal (3, played.Distinct ().Count ());
	}

	[Fact]
	public void EachRoundHoldsEachClipOnce ()
	{
		MusicManager music = new MusicManager ();
		music.SetPlayList (new[] { "Music/Forest1", "Music/Forest2", "Music/Forest3" });
		string[] names = Enumerable.Range (0, 9).Select (i => music.GetNextSoundTrack ().name).ToArray ();
		Assert.Equal (3, names.Take (3).Distinct ().Count ());
		Assert.Equal (names.Take (3), names.Skip (3).Take (3));
		Assert.Equal (names.Take (3), names.Skip (6));
	}

	[Fact]
	public void IntroFramesPlayAtTheirRateThenEnd ()
	{
		Harness.Load ("Menu");
		GUITexture screen = Harness.Find ("Intro").GetComponent<GUITexture> ();
		Engine.Frame ();
		Assert.Equal ("frame 0", screen.texture.name);
		Harness.Run (0.2f);
		Assert.Equal ("frame 2", screen.texture.name);

		TextureAnimation anim = new TextureAnimation ("Intro", "frame", 0, 5, 10);
		int finished = 0;
		anim.OnAnimationFinished += a => finished++;
		Time.deltaTime = 0.02f;
		for (int i = 0; i < 40; i++)
			anim.Update ();
		Assert.Equal (1, finished);
		Assert.Equal ("frame 4", anim.CurrentTexture.name);
	}

	[Fact]
	public void FpsIsTheMeanUnscaledRate ()
	{
		Harness.Load ("Menu");
		FpsCounter fps = new FpsCounter ();
		for (int i = 0; i < 30; i++) {
			Engine.Frame ();
			fps.Update ();
		}
		Assert.Equal (50f, fps.FPS, 2);
		Time.timeScale = 0.5f;
		for (int i = 0; i < 30; i++) {
			Engine.Frame ();
			fps.Update ();
		}
		Time.timeScale = 1;
		Assert.Equal (50f, fps.FPS, 2);
	}

	[Fact]
	public void LevelsXmlIsReadAndLookedUpByTheme ()
	{
		LevelXmlManager xml = new LevelXmlManager ("Levels");
		xml.Read ();
		Assert.Equal (new[] { "Forest", "Cave" }, xml.Themes.Select (t => t.name));
		Assert.Equal ("Level4", xml.GetThemeLevels ("Cave") [0].scene);
		Assert.Equal (3, xml.GetSountTrack ("Forest").Count);
		Assert.Null (xml.GetThemeLevels ("Nowhere"));
		Assert.Null (xml.GetSountTrack ("Nowhere"));
		Assert.Equal ("Level2", xml.GetNextAssociatedLevel ("Level1"));
		Assert.Null (xml.GetNextAssociatedLevel ("Level6"));
		Assert.Equal (800, xml.Levels.DefaultResolution.width);
		Assert.Null (LevelGameManager.GetInstance ().GetLevelTheme ("Nowhere"));
	}

	[Fact]
	public void AnimationsFinishAndTheManagerDropsOnlyFinishedOnes ()
	{
		Harness.Load ("Menu");
		GameObject mover = new GameObject ("Mover");
		RectTransform slide = (RectTransform)new GameObject ("Slide", typeof (RectTransform)).transform;
		slide.sizeDelta = new Vector2 (100, 100);
		Image image = slide.gameObject.AddComponent<Image> ();
		AnimationManager manager = new AnimationManager ();
		manager.AddAnimation (new MoveAnimation (mover) { MoveTo = new Vector3 (1, 0, 0), Speed = 10 });
		manager.AddAnimation (new SlideInOutUIAnimation (slide, SlideInOutUIAnimation.AnimationType.LEFT, SlideInOutUIAnimation.AnimationType.CENTER) { Speed = 4500 });
		manager.AddAnimation (new TextureTransitionAnimation (image) { Speed = 5 });
		manager.AddAnimation (new RotateAnimation (mover) { RotationLocalEuler = new Vector3 (0, 0, 90) });
		Assert.Equal (new Vector2 (-450, 0), slide.anchoredPosition);
		Time.deltaTime = 0.02f;
		for (int i = 0; i < 11; i++)
			manager.Update ();
		Assert.Equal (1, manager.RunninAnimationsCount);
		Assert.Equal (new Vector3 (1, 0, 0), mover.transform.position);
		Assert.Equal (Vector2.zero, slide.anchoredPosition);
		Assert.Equal (1f, image.material.GetFloat ("_Blend"));
	}

	[Fact]
	public void LoopedAnimationsSwitchOnTheirTimers ()
	{
		Animator animator = new GameObject ("Face").AddComponent<Animator> ();
		IdleLoopedAnimation idle = new IdleLoopedAnimation { TimeToSwitch = 1 };
		LoopedAnimation smile = new BoolLoopedAnimation (animator, "Smiling") { TimeToSwitch = 1 };
		idle.AddLoopedAnimation (smile);
		idle.AddLoopedAnimation (new TriggerLoopedAnimation (animator, "Blink") { TimeToSwitch = 0.8f });
		Time.deltaTime = 0.4f;
		var smiling = new List<bool> ();
		for (int i = 0; i < 8; i++) {
			idle.Update ();
			smiling.Add (animator.GetBool ("Smiling"));
		}
		// The idle gate opens on the 4th update and the children start counting then: 0, 0.4,
		// 0.8, 1.2, so the smile switches on the 7th update.
		Assert.Equal (new[] { false, false, false, false, false, false, true, true }, smiling);
		Assert.True (animator.GetBool ("Blink"));
		idle.Idle = true;
		idle.Update ();
		Assert.True (animator.GetBool ("Smiling"));
		Time.deltaTime = 0.02f;
	}

	[Fact]
	public void ThemeImagesAreLookedUpByFolderAndName ()
	{
		ThemesImageManager images = new GameObject ("Images").AddComponent<ThemesImageManager> ();
		Assert.Equal ("Cave", images.LoadSprite ("Themes", "Cave").name);
		Assert.Null (images.LoadSprite ("Themes", "Nowhere"));
		Assert.Null (images.LoadSprite ("Nowhere", "Cave"));
		Assert.NotNull (images.LoadTexture ("Themes/CaveBackground"));
		Assert.Null (images.LoadTexture ("Themes/Nowhere"));
	}
}
