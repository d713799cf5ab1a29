/*
 * Plays the game through Program.Command as a player would, checking both the status lines
 * returned and what was printed to the console. Level resets input and output, starts at the main
 * menu and presses StartNewMission, so each test begins in LevelInto after its behaviours have
 * started. Every test calls Level first, since the scene, input and preferences carry over from
 * earlier tests. Timings are counted in 1/30-second frames: "wait 0.03" runs one frame and "wait
 * 1" runs thirty.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the game, run through the start program as a player would.
public class JobTests {
	/// <summary>
	/// Console output is redirected here, so sounds, level loads and opened links can be searched.
	/// Level clears it each time.
	/// </summary>
	static readonly StringWriter output = new StringWriter();

	internal static void Level() {
		Console.SetOut(output);
		output.GetStringBuilder().Clear();
		Engine.Axes.Clear();
		Engine.Buttons.Clear();
		Program.Start();
		// This frame loads LevelInto at its end. The three frames that follow start the new
		// behaviours.
		Program.Command("press StartNewMission");
		Program.Command("wait 0.1");
	}

	internal static PlayerHealth Health() { return GameObject.Find("Player").GetComponent<PlayerHealth>(); }

	/// <summary>
	/// Prefabs are outside the scene, so only clones named like "soldier1(Clone)" are found.
	/// </summary>
	internal static GameObject[] Soldiers() {
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(o => o.name.StartsWith("soldier")).ToArray();
	}

	/// <summary>
	/// After 93 frames the first soldier has reached its end point, as the next test checks, and
	/// the camera is then aimed at it.
	/// </summary>
	internal static GameObject AimAtSoldier() {
		Program.Command("wait 3.1");
		Program.Command("aim soldier1(Clone)");
		return GameObject.Find("soldier1(Clone)");
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	/// <summary>
	/// True when the point lies within about 2.6 degrees of the viewer's forward, since the cosine
	/// must exceed 0.999.
	/// </summary>
	static bool Faces(Transform viewer, Vector3 point) {
		return Vector3.Dot(viewer.forward, (point - viewer.position).normalized) > 0.999f;
	}

	[Fact]
	public void MainMenuButtons() {
		foreach (var button in new[] { "StartNewMission", "ContinueMission" }) {
			Level();
			PlayerPrefs.SetInt("CompletedLevels", 5);
			Program.Start();
			// The press runs one frame, whose end loads the level, so the answer already names
			// LevelInto. Either button resets CompletedLevels to 0.
			Assert.StartsWith("[LevelInto]", Program.Command("press " + button));
			Assert.Equal(0, PlayerPrefs.GetInt("CompletedLevels"));
		}
		Program.Start();
		Program.Command("press MoreGames");
		Program.Command("press QuitGame");
		Assert.Contains("open https://", output.ToString());
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void SoldierRunsToItsEndPointThenShootsThePlayer() {
		Level();
		var soldier = AimAtSoldier().transform;
		// Vector3 equality allows a difference of about 1e-5 in length.
		Assert.Equal(new Vector3(-37.74268f, 27.88768f, 131.3766f), soldier.position);
		Assert.True(Faces(soldier, GameObject.Find("Player").transform.position));
		Assert.DoesNotContain("sound soldier1(Clone)", output.ToString());
		// Within the next 90 frames the soldier's fire takes the player below 100%.
		Assert.DoesNotContain("Health 100%", Program.Command("wait 3"));
		Assert.Contains("sound soldier1(Clone)", output.ToString());
		Assert.Null(GameObject.Find("Impact(Clone)"));
	}

	[Fact]
	public void HudShowsTruncatedHealthAndAFadingOverlay() {
		Level();
		Health().AdjustPlayerHealth(7.5f);
		// After 7.5 damage the HUD reads 92, not 93, and one frame later the hit overlay is drawn
		// at alpha 0.97.
		Assert.Contains("Health 92%, Kills 0 | camera ViewCamera fov 60 | drew DrawTexture HitTexture alpha 0.97", Program.Command("wait 0.03"));
		Assert.EndsWith("alpha 0", Program.Command("wait 1"));
		Health().AdjustPlayerHealth(1);
		// A new hit restarts the faded overlay.
		Assert.EndsWith("alpha 0.97", Program.Command("wait 0.03"));
	}

	[Fact]
	public void SniperShotHurtsTheSoldierItHits() {
		Level();
		var soldier = AimAtSoldier();
		Program.Command("press FireSniper");
		// One shot of the gun's Damage of 50 leaves EnemyAI1 at 50.
		Assert.Equal(50, soldier.GetComponent<EnemyAI1>().Health);
		Assert.Contains("sound Controls" + Environment.NewLine + "sound hitsound", output.ToString());
	}

	[Fact]
	public void ADeadSoldierLeavesACorpseAndOneReplacement() {
		Level();
		var soldier = AimAtSoldier();
		Program.Command("press FireSniper");
		// A second shot kills the soldier. The destroyed object compares equal to null, and
		// exactly one replacement soldier remains.
		Program.Command("press FireSniper");
		Assert.Contains("Kills 1", Program.Command("wait 0.03"));
		Assert.True(soldier == null);
		Assert.Single(Soldiers());
		Assert.NotNull(GameObject.Find("Corpse(Clone)"));
		// The corpse is gone within 300 frames.
		Program.Command("wait 10");
		Assert.Null(GameObject.Find("Corpse(Clone)"));
	}

	[Fact]
	public void ZoomTogglesTheFieldOfView() {
		Level();
		Assert.Contains("camera ViewCamera fov 20", Program.Command("press ZoomSniper"));
		Assert.Contains("camera ViewCamera fov 60", Program.Command("press ZoomSniper"));
	}

	[Fact]
	public void BulletCameraFollowsTheVictimUntilTheViewComesBack() {
		Level();
		var victim = AimAtSoldier().transform;
		Assert.Contains("camera BulletCamera fov 60", Program.Command("press FireSniper"));
		var bulletCamera = GameObject.Find("BulletCamera").transform;
		var offset = bulletCamera.position - victim.position;
		Assert.InRange(offset.y, 2, 4);
		Assert.InRange(Math.Max(Math.Abs(offset.x), Math.Abs(offset.z)), 0, 25);
		Assert.True(Faces(bulletCamera, victim.position));
		var place = bulletCamera.position;
		var wanderer = GameObject.Find("Enemy").transform;
		bulletCamera.GetComponent<CameraBullet>().View(wanderer.gameObject, null, Vector3.zero);
		Program.Command("wait 1");
		Assert.Equal(place, bulletCamera.position);
		Assert.True(Faces(bulletCamera, wanderer.position));
		Assert.Contains("camera ViewCamera fov 60", Program.Command("press SeeBulletRun"));
	}

	[Fact]
	public void MissionFailedDialog() {
		foreach (var (click, level) in new[] { ("click 400 200", "ZombieScene"), ("click 400 250", "FirstScene") }) {
			Level();
			Health().AdjustPlayerHealth(100);
			// Full damage pauses the game at time 0 and draws the failed dialog. A click at (400,
			// 200) restarts ZombieScene, one at (400, 250) opens the menu, and both restore time
			// 1.
			Assert.Contains("time 0 | Health 0%, Kills 0 | camera ViewCamera fov 60 | drew Box TLevelFailed, Button TStartAgain, Button TmainMenu", Program.Command("wait 0.03"));
			Assert.StartsWith("[" + level + "] time 1", Program.Command(click));
		}
	}

	[Fact]
	public void MissionCompletedDialog() {
		foreach (var (click, level) in new[] { ("click 400 200", "LevelInto"), ("click 400 250", "FirstScene") }) {
			Level();
			PlayerPrefs.SetInt("CompletedLevels", 0);
			// Twenty kills bring up the completed dialog and raise CompletedLevels from 0 to 1.
			for (int kill = 0; kill < 20; kill++) Health().GenerateEnemy();
			Assert.Contains("time 0 | Health 100%, Kills 20 | camera ViewCamera fov 60 | drew Box TLevelCompleted, Button TNextMission, Button TmainMenu", Program.Command("wait 0.03"));
			Assert.Equal(1, PlayerPrefs.GetInt("CompletedLevels"));
			Program.Command(click);
			Assert.StartsWith("[" + level + "] time 1", Program.Command("wait 0.03"));
		}
	}

	[Fact]
	public void QuitMissionDialog() {
		Level();
		// The quit dialog also pauses the game. A click at (450, 200) continues with time 1, while
		// (320, 200) and (400, 250) both return to FirstScene.
		Assert.Contains("time 0 | Health 100%, Kills 0 | camera ViewCamera fov 60 | drew Box TQuitMission, Button TQuit, Button TContinue, Button TmainMenu", Program.Command("press OnQuitMission"));
		Program.Command("click 450 200");
		Assert.Contains("time 1 | Health 100%, Kills 0 | camera ViewCamera fov 60 | drew DrawTexture HitTexture", Program.Command("wait 0.03"));
		foreach (var click in new[] { "click 320 200", "click 400 250" }) {
			Level();
			Program.Command("press OnQuitMission");
			Assert.StartsWith("[FirstScene] time 1", Program.Command(click));
		}
	}

	[Fact]
	public void EnemyWandersTowardARandomPoint() {
		Level();
		var enemy = GameObject.Find("Enemy").GetComponent<Enemy>();
		var before = enemy.transform.position;
		Program.Command("wait 0.03");
		// In its first frame the enemy picks a point within 200 on x and z at its own height. It
		// plays Run, moves Speed/30 toward the point, and waits 99 to 498 before choosing again.
		var target = enemy.targetPosition;
		Assert.True(enemy.animation.IsPlaying("Run"));
		Assert.InRange(Math.Max(Math.Abs(target.x), Math.Abs(target.z)), 0, 200);
		Assert.Equal(before.y, target.y);
		Near(before + (target - before).normalized * (enemy.Speed / 30f), enemy.transform.position);
		Assert.InRange(enemy.timethink, 99, 498);
	}

	[Fact]
	public void PlayerMovesByTheAxesAndJumps() {
		Level();
		var player = GameObject.Find("Player").transform;
		Program.Command("axis Vertical 1");
		var start = player.position;
		Program.Command("wait 1");
		var full = player.position - start;
		Program.Command("axis Vertical 0.5");
		start = player.position;
		Program.Command("wait 1");
		// Half the Vertical axis moves the player a quarter as far, and after a quarter turn to +x
		// the same move runs along x.
		Near(full * 0.25f, player.position - start);
		player.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		Program.Command("wait 0.03");
		start = player.position;
		Program.Command("wait 1");
		Near(new Vector3(full.z / 4, 0, 0), player.position - start);
		Program.Command("axis Vertical 0");
		Program.Command("button Jump 1");
		start = player.position;
		Program.Command("wait 0.2");
		Assert.True(player.position.y > start.y + 1);
		Program.Command("button Jump 0");
		Program.Command("wait 1");
		// The jump climbs more than 1 in 0.2 seconds and, once the button is released, lands back
		// at the height where it began.
		Near(start, player.position);
	}

	[Fact]
	public void BoardsStandInTheScreensBottomCorners() {
		Level();
		var view = GameObject.Find("ViewCamera").transform.position;
		var left = GameObject.Find("bord1").transform.position - view;
		var right = GameObject.Find("bord2").transform.position - view;
		// Ahead of the unrotated view camera, bord1 stands 8 in front, below and to the left, and
		// bord2 mirrors it on x.
		Assert.Equal(8, left.z, 4);
		Assert.True(left.x < 0 && left.y < 0);
		Near(new Vector3(-left.x, left.y, left.z), right);
	}
}
