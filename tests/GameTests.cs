/*
 * Drives the game through Game.Do commands and checks scene objects, script fields and console
 * output after them. xUnit makes a new instance per test, and its constructor sends console output
 * into a buffer and reboots the game, so each test starts with an empty scene and level 0 due.
 * Helpers find objects by name, clone banditos from the spawner's template, walk from the menu
 * into a character's level and wait until a run is lost. Time moves in 1/60 s frames, and waiting
 * loops carry an upper bound so a failing test stops instead of hanging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts keep static state, as in one running game: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Holds every console line, including Debug.Log and the plays lines of audio, for the
	/// assertions and regex counts below.
	/// </summary>
	StringWriter log = new StringWriter();

	public GameTests() {
		Console.SetOut(log);
		Game.Start();
	}

	static void run(params string[] lines) {
		foreach (string line in lines) Game.Do(line);
	}

	static GameObject find(string name) {
		// First object with the name, active or not; templates are not found since they left the
		// scene.
		return GameObject.scene.Find(o => o.name == name);
	}

	static GameObject bandito(Vector3 at) {
		// The clone enters the scene at once and its behaviours get Awake and Start on the next
		// frame.
		return (GameObject)UnityEngine.Object.Instantiate(find("EnemySpawner").GetComponent<EnemySpawner>().enemyPref, at, Quaternion.identity);
	}

	// From the menu into a character's level, just past its intro.
	static void play(int level) {
		// wait 1 lets the menu load, Play slides to the character page, the poster arms Start, and
		// 3.5 s covers the fade and the ready flashes.
		run("wait 1", "click Play", "wait 2", "click Poster" + level, "click Start", "wait 3.5");
	}

	// Until a bandito reaches the player and the lost screen is in.
	static void lose() {
		// Up to 300 waits of 0.1 s, 30 s, for the run to start, then as long for it to end.
		for (int i = 0; i < 300 && !BlackScreen.RunGame; i++) run("wait 0.1");
		for (int i = 0; i < 300 && BlackScreen.RunGame; i++) run("wait 0.1");
		// Gives the lost screen time to come in.
		run("wait 3");
	}

	[Fact]
	public void BootInitialisesAdsKeepsAdvertMasterAndLoadsTheMenu() {
		GameObject advert = find("AdvertMaster");
		// Six frames: level 0 loads at the end of the first, and the menu, level 1, is expected
		// soon after with the ad object still there.
		run("wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Same(advert, AdvertMaster.me.gameObject);
		Assert.Contains(advert, GameObject.scene);
		Assert.Contains("Advertisement.Initialize YOUR_GAME_ID on editor", log.ToString());
	}

	[Fact]
	public void MenuButtonsSlideToTheirPageStopThereAndQuit() {
		run("wait 1", "click Options", "wait 2");
		MenuHolder holder = MenuHolder.me;
		// Vector3 == allows 1e-5, so a slide that ends a hair off its target still passes.
		Assert.True(holder.transform.position == holder.menupostions[1] && !holder.isMoving);
		run("click OptionsBack", "click Play", "wait 2");
		Assert.True(holder.transform.position == Vector3.zero);
		run("click Play", "wait 2");
		Assert.True(holder.transform.position == holder.menupostions[2]);
		run("click Quit");
		Assert.True(Application.quitting);
		// A reboot clears quitting, so the escape key can be checked on its own.
		Game.Start();
		run("wait 0.1", "key escape");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void PosterArmsStartAndPressedAgainDisarmsIt() {
		run("wait 1", "click Play", "wait 2", "click Poster2", "click Poster3");
		CharSelectScript poster2 = find("Poster2").GetComponent<CharSelectScript>(), poster3 = find("Poster3").GetComponent<CharSelectScript>();
		Assert.False(poster2.isOn);
		Assert.Equal("poster2Off", poster2.renderer.material.mainTexture.name);
		Assert.True(poster3.isOn);
		Assert.Equal("poster3On", poster3.renderer.material.mainTexture.name);
		Assert.True(StartButton.me.isActive);
		Assert.Equal(3, StartButton.me.levelToStart);
		Assert.Equal(1, StartButton.me.renderer.material.color.a);
		Assert.Equal(1, StartButton.me.myLabel.renderer.material.color.a);
		run("click Poster3");
		Assert.False(poster3.isOn);
		Assert.False(StartButton.me.isActive);
		Assert.Equal(0.5f, StartButton.me.renderer.material.color.a);
		Assert.Equal(0.5f, StartButton.me.myLabel.renderer.material.color.a);
	}

	[Fact]
	public void StartLoadsTheChosenLevelOnlyWhenArmed() {
		run("wait 0.1", "click Play", "wait 2");
		Assert.False(MenuHolder.me.isMoving);
		Assert.True(MenuHolder.me.transform.position == Vector3.zero);
		run("click Play", "wait 2", "click Start", "wait 2");
		Assert.Equal(1, Application.loadedLevel);
		// After the Start press the black screen is fading in: above 0.7 alpha at 0.5 s, and level
		// 4 loaded by 0.8 s.
		run("click Poster4", "click Start", "wait 0.5");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(find("BlackScreen").renderer.material.color.a > 0.7f);
		run("wait 0.3");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void IntroFlashesTheReadyTextThreeTimesBeforeTheGameRuns() {
		run("wait 1", "click Play", "wait 2", "click Poster2", "click Start", "wait 1");
		GameObject ready = find("Ready"), aim = find("AimPoint");
		int flashes = 0;
		bool shown = false;
		for (int i = 0; i < 200 && !BlackScreen.RunGame; i++) {
			// Aim input each frame during the intro must leave AimPoint at rest; a flash is
			// counted when Ready turns from hidden to shown.
			run("touch 300 400 moved");
			if (ready.activeSelf && !shown) flashes++;
			shown = ready.activeSelf;
			Assert.True(aim.transform.position == new Vector3(-14, -6, 0));
		}
		Assert.Equal(3, flashes);
		Assert.True(BlackScreen.RunGame);
		Assert.False(ready.activeSelf);
	}

	[Fact]
	public void WavesSpawnAtTheHoldPointsAndSpeedUpEverySevenSeconds() {
		play(2);
		EnemySpawner spawner = find("EnemySpawner").GetComponent<EnemySpawner>();
		// Steps of one frame, at most 300 of them (5 s), until the first bandito appears.
		for (int i = 0; i < 300 && GameObject.FindGameObjectsWithTag("bandito").Length == 0; i++) run("wait 0.02");
		Vector3 at = GameObject.FindGameObjectsWithTag("bandito")[0].transform.position;
		Assert.Contains(spawner.holdPos, p => p == at);
		// Up to 10 s for the first speed-up: 2 becomes 1.85 and the speed adjust becomes 0.25.
		for (int i = 0; i < 600 && spawner.waitForNew == 2; i++) run("wait 0.02");
		Assert.Equal(1.85f, spawner.waitForNew, 4);
		Assert.Equal(0.25f, PlayerShoot.me.enemySpeedAdjust);
		// Set past the limits so the next speed-up is expected to hold them at 0.6 and 1.5.
		spawner.waitForNew = 0.5f;
		PlayerShoot.me.enemySpeedAdjust = 3;
		run("wait 7.1");
		Assert.Equal(0.6f, spawner.waitForNew);
		Assert.Equal(1.5f, PlayerShoot.me.enemySpeedAdjust);
	}

	[Fact]
	public void BanditosWalkInwardJumpOnceFromALedgeAndLand() {
		play(2);
		EnemySpawner spawner = find("EnemySpawner").GetComponent<EnemySpawner>();
		// One bandito on the ground at the left, one on the right ledge at (19, 2.5).
		BanditoMovement left = bandito(spawner.holdPos[0]).GetComponent<BanditoMovement>();
		BanditoMovement ledge = bandito(spawner.holdPos[3]).GetComponent<BanditoMovement>();
		HashSet<string> textures = new HashSet<string>();
		for (int i = 0; i < 150; i++) {
			bool jumped = ledge.hasJumped;
			run("wait 0.02");
			// The jump should come as the bandito leaves the ledge, at x 17 where its radius 0.5
			// meets the edge at 17.5.
			if (!jumped && ledge.hasJumped) Assert.InRange(ledge.transform.position.x, 17, 17.75f);
			textures.Add(ledge.renderer.material.mainTexture == null ? "" : ledge.renderer.material.mainTexture.name);
		}
		Assert.Equal(1, left.myDir);
		Assert.True(left.transform.position.x > -19);
		Assert.Equal(-1, ledge.myDir);
		Assert.True(ledge.transform.localScale.x < 0);
		Assert.True(ledge.hasJumped && ledge.controller.isGrounded);
		// Landed on the ground: top -7 plus half height 1.
		Assert.Equal(-6, ledge.transform.position.y, 3);
		Assert.Superset(new HashSet<string> { "walk0", "walk1", "jump0", "jump1" }, textures);
	}

	[Fact]
	public void LeftTouchAimsTheKnobCrosshairAndFacingAndALiftRecentres() {
		play(2);
		Transform aim = find("AimPoint").transform, knob = find("Knob").transform, player = find("Player").transform;
		Vector3 rest = knob.position;
		// Pixels (280, 230) are world (-12.59, -5.74), 0.49 units from the knob's rest at (-13,
		// -6), inside the 1.5 limit, so the knob follows exactly.
		run("touch 280 230 moved");
		Assert.True(knob.position == aim.position && Vector3.Distance(knob.position, rest) < 1.5f);
		Vector3 pivot = find("ArmHolder").transform.position;
		// Pixels (300, 400) are world (-12.22, -2.59), about 3.5 units from rest, so the knob
		// stops 1.5 along that way while the crosshair goes 5 from the pivot.
		run("touch 300 400 moved");
		Vector3 way = Vector3.Normalize(aim.position - rest);
		// ScreenToWorldPoint puts z at the camera's -10; taking off (0, 0, -10) gives the aim
		// point's z 0.
		Assert.True(aim.position == Camera.main.ScreenToWorldPoint(new Vector3(300, 400, 0)) - new Vector3(0, 0, -10));
		Assert.True(knob.position == rest + way * 1.5f);
		Assert.True(find("CrossHair").transform.position == pivot + way * 5);
		// Aiming rightward from rest shows the player at scale -4, leftward at 4.
		Assert.Equal(-4, player.localScale.x);
		run("touch 100 300 moved");
		Assert.Equal(4, player.localScale.x);
		Vector3 kept = aim.position;
		run("touch 100 300 ended");
		// Lifting the touch recentres the knob but keeps the last aim.
		Assert.True(knob.position == rest && aim.position == kept);
	}

	[Fact]
	public void ShootButtonFiresNormalSpreadAndRifleShots() {
		play(2);
		GameObject target = bandito(new Vector3(-8, -6, 0));
		// Pixel x 1000 is far from the shoot button, which spans about 1635 to 1797, so nothing
		// fires.
		run("wait 0.1", "touch 1000 300 began");
		Assert.Null(find("Laser(Clone)"));
		run("touch ShootButton began");
		Assert.Equal(3, PlayerShoot.me.CurShots);
		Assert.Equal(1, PlayerShoot.me.numkilled);
		Assert.Equal("1", PlayerShoot.me.Score.text);
		Assert.DoesNotContain(target, GameObject.scene);
		Assert.Equal(Color.red, find("ShootColor").renderer.material.color);
		Assert.NotNull(find("Laser(Clone)"));
		run("touch ShootButton ended", "wait 0.5");
		Assert.Equal(Color.white, find("ShootColor").renderer.material.color);
		Assert.Null(find("Laser(Clone)"));

		// Each reboot leads to another character: spread makes four lasers at once, the rifle
		// kills both banditos in its line.
		Game.Start();
		play(3);
		run("touch ShootButton began");
		Assert.Equal(4, GameObject.scene.FindAll(o => o.name == "Laser(Clone)").Count);

		Game.Start();
		play(4);
		bandito(new Vector3(-8, -6, 0));
		bandito(new Vector3(-12, -6, 0));
		run("wait 0.1", "touch ShootButton began");
		Assert.Equal(2, PlayerShoot.me.numkilled);
		Assert.Empty(GameObject.FindGameObjectsWithTag("bandito"));
	}

	[Fact]
	public void ShotsComeBackOneEveryResetTimeAndNoneFiresWithoutOne() {
		play(2);
		// Three press and release pairs spend all shots; the fourth press finds none and plays no
		// shot.
		run("touch ShootButton began", "touch ShootButton ended", "touch ShootButton began", "touch ShootButton ended", "touch ShootButton began");
		Assert.Equal(0, PlayerShoot.me.CurShots);
		Assert.All(PlayerShoot.me.myBullets, b => Assert.Equal(0.5f, b.renderer.material.color.a));
		run("touch ShootButton ended", "touch ShootButton began");
		Assert.Equal(0, PlayerShoot.me.CurShots);
		Assert.Equal(3, Regex.Matches(log.ToString(), "plays shot").Count);
		// With resetTime 1, one shot returns per second, and its icon goes back to full alpha.
		run("wait 1");
		Assert.Equal(1, PlayerShoot.me.CurShots);
		Assert.Equal(1, PlayerShoot.me.myBullets[0].renderer.material.color.a);
		Assert.Equal(0.5f, PlayerShoot.me.myBullets[1].renderer.material.color.a);
		run("wait 2");
		Assert.Equal(3, PlayerShoot.me.CurShots);
		Assert.All(PlayerShoot.me.myBullets, b => Assert.Equal(1, b.renderer.material.color.a));
	}

	[Fact]
	public void BanditoReachingThePlayerEndsTheRunAndShowsTheScore() {
		play(2);
		// A kill before losing makes the final score 1.
		bandito(new Vector3(-8, -6, 0));
		run("wait 0.1", "touch ShootButton began");
		lose();
		Assert.False(BlackScreen.RunGame);
		Assert.True(find("RedScreen").activeSelf);
		Assert.Same(SwitchMusic.me.lostSound, SwitchMusic.me.audio.clip);
		Assert.Equal(1, SwitchMusic.me.audio.volume);
		Assert.Contains("Player plays died", log.ToString());
		Assert.Equal(1, find("LostScreen").transform.position.y);
		Assert.Equal("1", PlayerShoot.me.finalScore.text);
	}

	[Fact]
	public void LostMenuGoesToTheMenuOrRetriesTheLevel() {
		play(3);
		lose();
		run("click Retry", "wait 1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.NotNull(find("Ready"));
		lose();
		// Menu also fades first: still level 3 at 0.5 s, level 1 by 1 s.
		run("click Menu", "wait 0.5");
		Assert.Equal(3, Application.loadedLevel);
		run("wait 0.5");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AdsShowOnTheSecondPressThenEveryFourth() {
		play(2);
		// Ad show count after each Retry press.
		int[] shown = new int[6];
		for (int press = 0; press < 6; press++) {
			lose();
			run("click Retry");
			shown[press] = Regex.Matches(log.ToString(), "Advertisement.Show default zone, paused").Count;
		}
		Assert.Equal(new int[] { 0, 1, 1, 1, 1, 2 }, shown);
		// The ad stub answers every show with Failed, and the log should show that for both shows.
		Assert.Equal(2, Regex.Matches(log.ToString(), "Failed").Count);
	}
}
