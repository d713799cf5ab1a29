/*
 * Checks game rules by driving the level through the JobTests helpers and reading the status text
 * that Program.Command returns. The rules covered are which soldiers spawn at each kill count, how
 * DamageMult scales damage, what happens when a shot hits scenery, and which dialog shows when win
 * and loss arrive in the same frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests {
	[Fact]
	public void EachKillSpawnsOneSoldierFromOneToFourThenFiveToTwelve() {
		JobTests.Level();
		for (int kill = 1; kill <= 20; kill++) {
			var before = JobTests.Soldiers();
			JobTests.Health().GenerateEnemy();
			string name = JobTests.Soldiers().Except(before).Single().name;
			// Skips the first seven characters and parses up to '(' as the soldier number, so a
			// name ending "3(Clone)" there gives 3.
			int soldier = int.Parse(name.Substring(7, name.IndexOf('(') - 7));
			// Kills 1 to 10 must spawn soldiers 1 to 4, and kills 11 to 20 must spawn soldiers 5
			// to 12.
			Assert.InRange(soldier, kill <= 10 ? 1 : 5, kill <= 10 ? 4 : 12);
		}
	}

	[Fact]
	public void DamageMultScalesTheDamageThatReachesTheSoldier() {
		JobTests.Level();
		var soldier = JobTests.AimAtSoldier();
		soldier.GetComponent<DamageManager>().DamageMult = 2;
		Program.Command("press FireSniper");
		// One sniper shot with doubled damage must leave Health at exactly 0.
		Assert.Equal(0, soldier.GetComponent<EnemyAI1>().Health);
	}

	[Fact]
	public void AShotThatStrikesSceneryLeavesAnImpactAndSparesThePlayer() {
		JobTests.Level();
		var wall = new GameObject("Wall");
		wall.transform.position = new Vector3(-19, 28, 161);
		wall.AddComponent<SphereCollider>().radius = 2;
		Assert.Contains("Health 100%", Program.Command("wait 6"));
		Assert.NotNull(GameObject.Find("Impact(Clone)"));
	}

	[Fact]
	public void CompletedDialogWinsWhenBothHoldInOneFrame() {
		JobTests.Level();
		for (int kill = 0; kill < 20; kill++) JobTests.Health().GenerateEnemy();
		// The twenty kills and this health change land before the next frame, so both end
		// conditions hold together.
		JobTests.Health().AdjustPlayerHealth(100);
		string status = Program.Command("wait 0.03");
		Assert.Contains("Box TLevelCompleted", status);
		Assert.DoesNotContain("TLevelFailed", status);
	}
}
