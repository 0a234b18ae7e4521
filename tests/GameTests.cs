/*
 * Drives the game's scripts through the engine in stubs: each test builds its objects with Scene,
 * steps frames with Engine.Step or Run, and then checks transforms, component fields, the ad
 * plugin's log lines and the messages that Recorder objects collected. A script's Start runs only
 * on the first step after it is added, so tests that need a started script step once before
 * sending it messages. Key presses last for exactly one frame, so each press must come before the
 * step meant to read it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// The game's scripts (001_part), grouped by script.
/// </summary>
public class GameTests : SceneTest
{
	/// <summary>
	/// Reads a shot's x velocity. The stub's AddForce adds straight to velocity, and the clone
	/// starts from the prefab's zero velocity, so this is the total x force the shot was given.
	/// </summary>
	static float Speed(GameObject shot) => shot.GetComponent<Rigidbody>().velocity.x;

	/// <summary>
	/// The single step runs Start on both objects, so later calls reach a player that has already
	/// set itself up.
	/// </summary>
	static ControlPlayer StartedPlayer()
	{
		Scene.GameManagement();
		var player = Scene.Player();
		Engine.Step();
		return player;
	}

	// AffectionPlayButton

	[Fact]
	public void PlayButtonBlinksBetweenBoundsUntilStopped()
	{
		var texture = new GameObject("Play").AddComponent<GUITexture>();
		// With cd at 1 and one-second frames, the alpha changes by one step on every frame; the
		// first step here only runs Start.
		texture.gameObject.AddComponent<AffectionPlayButton>().cd = 1f;
		Engine.Step(1f);
		// Fourteen samples must stay between 0.3 and 0.9, and each must differ from the one before
		// by 0.1, so the alpha never rests at a bound; it turns straight back.
		var alphas = Enumerable.Range(0, 14).Select(i => { Engine.Step(1f); return texture.color.a; }).ToList();
		Assert.Equal(0.3f, alphas.Min(), 3);
		Assert.Equal(0.9f, alphas.Max(), 3);
		Assert.All(alphas.Zip(alphas.Skip(1)), pair => Assert.Equal(0.1f, Math.Abs(pair.First - pair.Second), 3));
		texture.SendMessage("OnSetStopO", true);
		Run(3, 1f);
		Assert.Equal(0f, texture.color.a);
	}

	// KeyBackButton

	[Fact]
	public void BackKeyQuits()
	{
		new GameObject("BackKey").AddComponent<KeyBackButton>();
		Engine.Step();
		Assert.False(Application.quitRequested);
		Input.Press("escape");
		Engine.Step();
		Assert.True(Application.quitRequested);
	}

	// Data and ReadWriteFileText

	[Fact]
	public void RatePromptShowsOnTheFiftiethLaunchOnly()
	{
		// The predicate ignores its argument and calls CheckRate 120 times in order, so the count
		// Data keeps makes only the fiftieth call return true.
		Assert.Equal(new[] { 50 }, Enumerable.Range(1, 120).Where(launch => Data.CheckRate()));
	}

	[Fact]
	public void SavedListsReadBack()
	{
		// A link that was never saved reads as eight zeros here. saveToFile with 3 reads back as
		// three zeros. A stored item that is not a number makes ReadData throw.
		Assert.Equal(new int[8], Data.ReadData(Data._LinkChallenges));
		Data.SaveData(Data._LinkChallenges, new[] { 1, 0, 3 });
		Assert.Equal(new[] { 1, 0, 3 }, Data.ReadData(Data._LinkChallenges));
		Data.saveToFile(Data._LinkShopDiamons, 3);
		Assert.Equal(new[] { 0, 0, 0 }, Data.ReadData(Data._LinkShopDiamons));
		Data.SaveData(Data._LinkShopDiamons, "4*x");
		Assert.Throws<FormatException>(() => Data.ReadData(Data._LinkShopDiamons));
	}

	// AdsControler and ControlAdmob

	[Fact]
	public void EachLoadedInterstitialIsShownOnce()
	{
		new GameObject("Ads").AddComponent<AdsControler>();
		// The step runs the controller's Start, which inits the plugin. Before the first request a
		// show logs nothing, and each request allows one show, so the six calls log two ads.
		Engine.Step();
		Assert.True(GoogleMobileAd.IsInited);
		AdsControler.ShowInterstitialOverGame_Android();
		AdsControler.RequesInterstitial_Android();
		AdsControler.ShowInterstitialOverGame_Android();
		AdsControler.ShowInterstitialOverGame_Android();
		AdsControler.RequesInterstitial_Android();
		AdsControler.ShowInterstitialOverGame_Android();
		Assert.Equal(new[] { "Interstitial ad shows", "Interstitial ad shows" }, Lines());
	}

	[Fact]
	public void FailedAdLoadSaysAdsAreNotAvailable()
	{
		var ads = new GameObject("Ads").AddComponent<AdsControler>();
		// Without Init, the stub plugin raises the failed-load event, which sets this message and
		// leaves show true. Once the plugin is inited, the load succeeds and show becomes false.
		AdsControler.RequesInterstitial_Android();
		Assert.StartsWith("Ads are not available", ads.m_IsShowing);
		Assert.True(AdsControler.show);
		GoogleMobileAd.Init();
		AdsControler.RequesInterstitial_Android();
		Assert.False(AdsControler.show);
	}

	[Fact]
	public void BannerIsMadeOnceUntilDestroyed()
	{
		AdsControler.InitBanner();
		AdsControler.InitBanner();
		AdsControler.ShowBaner();
		AdsControler.HideBanner();
		AdsControler.DestroyBanner();
		AdsControler.ShowBaner();
		AdsControler.InitBanner();
		AdsControler.ShowBaner();
		// Expected lines: the first banner shows, is hidden and is destroyed; the second
		// InitBanner and the show after destroying log nothing; the last show comes from a new
		// banner with a higher id.
		var lines = Lines();
		Assert.Equal(new[] { "hidden", "destroyed" }.Select(s => lines[0].Replace("shows", s)), lines.Skip(1).Take(2));
		Assert.Equal(4, lines.Length);
		Assert.NotEqual(lines[0], lines[3]);
	}

	[Fact]
	public void AdTimerLoadsTheInterstitialAfter120Seconds()
	{
		var ads = new GameObject("Ads");
		ads.AddComponent<AdsControler>();
		ads.AddComponent<ControlAdmob>();
		// After 120 one-second frames show is still true. It turns false on the next frame
		// (Time.time 121), when the timer's load succeeds.
		Run(120, 1f);
		Assert.True(AdsControler.show);
		Engine.Step(1f);
		Assert.False(AdsControler.show);
	}

	// ControlPlayer

	[Fact]
	public void PlayerLosesHpPerEnemyAndIsDestroyedAtZero()
	{
		Scene.GameManagement();
		var player = Scene.Player();
		// Each enemy costs 100 HP: 150 goes to 50, and then to 0 rather than -50. The destroy
		// request takes effect at the end of the next step. The sound is sent only on the first
		// hit.
		player.hp = 150;
		Engine.Step();
		player.SendMessage("OnGetEnemy");
		player.SendMessage("OnGetEnemy");
		Engine.Step();
		Assert.False(player.gameObject);
		Assert.Equal(new[] { "OnSetHP 150", "INeedAudio 1", "OnHurtPlayer", "OnSetHP 50", "OnHurtPlayer", "OnSetHP 0", "OnGetDestroyMe" }.Select(m => "GameManagement got " + m),
			Recorder.got.Where(line => line.StartsWith("GameManagement")));
	}

	[Fact]
	public void PlayerWeaponsFireWithControl()
	{
		var player = StartedPlayer();
		// The true argument fires three dark shots at speedDark 100 each. The false argument fires
		// one shot at 225, and the sword fires one at 250.
		player.OnFirePowerDark(true);
		Assert.Equal(new[] { 100f, 100f, 100f }, Take("PowerDark(Clone)").Select(Speed));
		player.OnFirePowerDark(false);
		Assert.Equal(225f, Speed(Assert.Single(Take("PowerDark(Clone)"))));
		player.OnFirePowerSword();
		Assert.Equal(250f, Speed(Assert.Single(Take("PowerSword(Clone)"))));
		player.OnCallRangerWeapon();
		Assert.Single(Take("RangerWeapon(Clone)"));
		player.SendMessage("OnSetActiveMele", true);
		Assert.True(player.meleWeapon.activeSelf);
	}

	[Fact]
	public void PlayerWithoutControlFiresOnlyTheTripleShot()
	{
		var player = StartedPlayer();
		player.SendMessage("OnSetActiveMele", true);
		// Losing control turns the melee weapon off on the next frame and keeps it off, and it
		// blocks every attack but the triple dark shot.
		player.OnSetActiveController(false);
		Engine.Step();
		Assert.False(player.meleWeapon.activeSelf);
		player.SendMessage("OnSetActiveMele", true);
		player.OnFirePowerDark(false);
		player.OnFirePowerSword();
		player.OnCallRangerWeapon();
		Assert.False(player.meleWeapon.activeSelf);
		Assert.Empty(Take("PowerDark(Clone)").Concat(Take("PowerSword(Clone)")).Concat(Take("RangerWeapon(Clone)")));
		player.OnFirePowerDark(true);
		Assert.Equal(3, Take("PowerDark(Clone)").Count);
		Assert.Contains("Graphic got OnSetController False", Recorder.got);
	}

	[Fact]
	public void CastReleaseFiresTheStoredSkill()
	{
		var player = StartedPlayer();
		// Each cast number lights only its own effect. Releasing fires the stored skill (1 fires
		// the dark shot, 2 fires the sword) and hides every effect. A second release with nothing
		// stored fires nothing.
		player.OnSetActiveEffectCast(1);
		Assert.True(player.skillCasts[0].activeSelf);
		player.OnSetInactiveEffectCast();
		Assert.Equal(225f, Speed(Assert.Single(Take("PowerDark(Clone)"))));
		player.OnSetActiveEffectCast(2);
		Assert.Equal(new[] { false, true }, player.skillCasts.Select(c => c.activeSelf));
		player.OnSetInactiveEffectCast();
		Assert.Single(Take("PowerSword(Clone)"));
		Assert.All(player.skillCasts, c => Assert.False(c.activeSelf));
		player.OnSetInactiveEffectCast();
		Assert.Empty(Take("PowerDark(Clone)").Concat(Take("PowerSword(Clone)")));
	}

	[Fact]
	public void HoldingPPinsThePlayerWithoutGravity()
	{
		Scene.GameManagement();
		var player = Scene.Player();
		Input.Press("p");
		Engine.Step();
		// While p is held, one frame moves the player from the origin to the fixed point (-5.4,
		// 1.5, -1). The player is told gravity 0 while p is held and 25 after release.
		player.transform.position = Vector3.zero;
		Engine.Step();
		Assert.Equal(new Vector3(-5.4f, 1.5f, -1f), player.transform.position);
		Input.Release("p");
		Engine.Step();
		Assert.Equal(new[] { "Player got OnSetGravityCurrent 0", "Player got OnSetGravityCurrent 25" }, Recorder.got.Where(line => line.StartsWith("Player")));
	}

	// ControlEnemy

	[Fact]
	public void EnemyWalksTurnsSlidesOnWallsAndLeavesPastMinus8()
	{
		var enemy = Scene.Enemy("air");
		// The enemy starts at x 3 with speedMove -0.05, so one frame gives 2.95. After
		// OnCallChangeIc one frame returns it to 3, and after OnActWall two frames take it to 2.6.
		Engine.Step();
		Assert.Equal(2.95f, enemy.transform.position.x, 3);
		enemy.SendMessage("OnCallChangeIc");
		Engine.Step();
		Assert.Equal(3f, enemy.transform.position.x, 3);
		enemy.SendMessage("OnActWall");
		Run(2);
		Assert.Equal(2.6f, enemy.transform.position.x, 3);
		enemy.transform.position = new Vector3(-8.1f, 1f, 0f);
		Engine.Step();
		Assert.False(enemy.gameObject);
	}

	[Fact]
	public void AirEnemyHitsThePlayerAndDiesToWeapons()
	{
		Scene.GameManagement();
		var enemy = Scene.Enemy("air");
		Engine.Step();
		// For an air enemy, the player tag makes the player get OnGetEnemy. The mele, ranger and
		// rotate tags each start the death sequence, the ranger shot is also told to destroy
		// itself, and the enemy moves to z -1.
		foreach (var tag in new[] { "player", "mele", "ranger", "rotate" })
			enemy.SendMessage("OnTriggerEnter", Scene.Hit(tag));
		Assert.Equal(-1f, enemy.transform.position.z);
		var death = new[] { "GameManagement got INeedAudioCreepDie air", "GraphicE got OnSetRowNumber 1" };
		Assert.Equal(new[] { "player got OnGetEnemy" }.Concat(death).Concat(death).Append("ranger got OnDestroySelf").Concat(death), Recorder.got);
		Recorder.got.Clear();
		// Dying adds a combo and 10 points and spawns a Point clone at the enemy's last position,
		// which is x 2.95 after the one frame it walked.
		enemy.OnDestroySelf();
		Engine.Step();
		Assert.False(enemy.gameObject);
		Assert.Equal(new[] { "GameManagement got OnSetCombo", "GameManagement got OnAddScores 10", "Point(Clone) got OnAutoSendPlayer" }, Recorder.got);
		Assert.Equal(new Vector3(2.95f, 1f, 0f), GameObject.Find("Point(Clone)").transform.position);
	}

	[Fact]
	public void OtherEnemyTypesIgnoreTriggers()
	{
		// No step runs here, so the enemy never starts; a ground enemy still sends nothing and
		// keeps z at 0.
		var enemy = Scene.Enemy("ground");
		foreach (var tag in new[] { "player", "mele", "ranger", "rotate" })
			enemy.SendMessage("OnTriggerEnter", Scene.Hit(tag));
		Assert.Empty(Recorder.got);
		Assert.Equal(0f, enemy.transform.position.z);
	}

	// ControlTotalScoreEnd

	[Fact]
	public void GameOverShowsTheDistanceAndNeverLowersTheBest()
	{
		string[] Show(int distance)
		{
			PlayerPrefs.SetInt("distance", distance);
			var screen = Scene.GameOver();
			Engine.Step();
			// Deactivating each screen keeps it out of later steps, so only the newest screen
			// updates. The best distance rises from 30 to 50 and never falls to 10.
			screen.gameObject.SetActive(false);
			return new[] { screen.current, screen.high }.Select(g => g.GetComponent<GUIText>().text).ToArray();
		}
		AdsControler.show = false;
		Assert.Equal(new[] { "30", "30" }, Show(30));
		Assert.Equal(new[] { "10", "30" }, Show(10));
		Assert.Equal(new[] { "50", "50" }, Show(50));
		Assert.Single(Lines(), "Interstitial ad shows");
	}

	// ControlMeleAttack

	[Fact]
	public void AttackButtonSendsTheAttackByKeyAndTouch()
	{
		Scene.GameManagement();
		Scene.Player();
		var button = Scene.AttackButton();
		var texture = button.GetComponent<GUITexture>();
		Engine.Step();
		Recorder.got.Clear();
		// Pressing a sends the whole attack, and releasing a sends only OnSetCastDown False. Touch
		// began, touch ended and touch ended anywhere together send the same messages, while the
		// texture's alpha drops to 0 and goes back to 1.
		Input.Press("a");
		Engine.Step();
		Input.Release("a");
		Engine.Step();
		var attack = new[] { "UI got OnSetRangerWeaponAfterFire", "UI got OnSetCastDown True", "Graphic got OnSetHasRanger False", "Graphic got OnSetRowNumber 3", "Graphic got OnSetFps 18" };
		Assert.Equal(attack.Append("UI got OnSetCastDown False"), Recorder.got);
		Recorder.got.Clear();
		button.SendMessage("OnTouchBegan");
		Assert.Equal(0f, texture.color.a);
		button.SendMessage("OnTouchEnded");
		Assert.Equal(1f, texture.color.a);
		button.SendMessage("OnTouchEndedAnyWhere");
		Assert.Equal(attack.Append("UI got OnSetCastDown False"), Recorder.got);
	}

	[Fact]
	public void AttackButtonIgnoresInputUntilItFindsThePlayer()
	{
		var button = Scene.AttackButton();
		// Before any player exists, the key and the touch send nothing. After OnSetPlayer and one
		// step, pressing a reaches the player's graphic.
		Input.Press("a");
		Engine.Step();
		button.SendMessage("OnTouchBegan");
		Assert.Empty(Recorder.got);
		Scene.GameManagement();
		Scene.Player();
		button.SendMessage("OnSetPlayer");
		Engine.Step();
		Input.Press("a");
		Engine.Step();
		Assert.Contains("Graphic got OnSetFps 18", Recorder.got);
	}
}
