/*
 * Plays levels to check enemy behaviour, the boss's enrage rules and power-ups. Most tests begin a
 * level and force an enemy into a state with a typed send command. They then step the engine with
 * Until until a condition holds, before asserting on positions, rigidbody velocities, animator
 * triggers, health and UI. Crossings samples each new bullet of a name once and projects its
 * flight onto the hero's line, so spread and sweep patterns can be checked as x positions.
 * Power-ups are spawned from the pool directly on the hero, so each effect is checked on its own.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>Jobs 22-24: enemies, boss, power-ups.</summary>
public class EnemyTests : LevelTest
{
	// Job 22
	[Fact]
	public void EnemyShootsAtTheHeroWhenItsTimerRunsOutThenChargesAndComesBack()
	{
		Begin("Level 1");
		Shoot();
		ParkBall();
		Transform grunt = Find<Transform>("Grunt(Clone)");
		// The grunt's own timer fires the first bullet. The Charging trigger and the hit on the
		// hero follow, then the grunt moves past z 0 and back beyond z 6.
		Until(() => Shown("Bullet(Clone)"), 3);
		Assert.Contains("Charging", grunt.GetComponentInChildren<Animator>().triggers);
		Until(() => GameManager.ZplayMan.healthMan.lifeLeft == 9, 3);
		// With lifeLeft at 9 the life bar must read 0.9, compared to three decimal places.
		Assert.Equal(0.9f, Find<UISlider>("LifeBar").value, 3);
		Until(() => grunt.position.z < 0, 4);
		Until(() => grunt.position.z > 6, 3);
	}

	[Fact]
	public void RedirectedBulletFliesBackTheWayItCame()
	{
		Begin("Level 1");
		Run("send Grunt(Clone) aiming");
		Until(() => Shown("Bullet(Clone)"), 2);
		Transform shot = Find<Transform>("Bullet(Clone)");
		// A fresh bullet heads toward the hero with z velocity below -5. holdAndRedirect toward
		// the hero's position must turn it to above +4 on z.
		Assert.True(Body(shot).velocity.z < -5);
		shot.GetComponent<EnemyBullet>().holdAndRedirect(Player.position);
		Assert.True(Body(shot).velocity.z > 4);
	}

	[Fact]
	public void RaisedShieldDeflectsTheBall()
	{
		Begin("Level 16");
		Transform ball = Shoot();
		Transform shocker = Find<Transform>("Shocker(Clone)");
		HealthManager health = shocker.GetComponent<HealthManager>();
		// Waits for the shield, then sends the ball at 8 on z from 1.5 units in front of the
		// shocker. A shielded hit leaves lifeLeft at 3 and plays ShieldHit; the same shot with the
		// shield lowered takes it to 2.
		Until(() => Active("ShieldEffect"), 5);
		Place(ball, shocker.position + new Vector3(0, 0.5f, -1.5f), new Vector3(0, 0, 8));
		Run("wait 0.2");
		Assert.Equal(3, health.lifeLeft);
		Assert.Contains("ShieldHit", Find<AudioSource>("SoundSource").played);
		Run("send Shocker(Clone) toggleShield false");
		Place(ball, shocker.position + new Vector3(0, 0.5f, -1.5f), new Vector3(0, 0, 8));
		Run("wait 0.2");
		Assert.Equal(2, health.lifeLeft);
	}

	[Theory]
	[InlineData("Level 2", "Spinner(Clone)", "AccelBullet(Clone)")]
	[InlineData("Level 4", "Burster(Clone)", "BigBullet(Clone)")]
	[InlineData("Level 4", "Bomber(Clone)", "Rocket(Clone)")]
	[InlineData("Level 4", "Shocker(Clone)", "StunBullet(Clone)")]
	public void EnemyBulletsFlyTheirOwnWay(string level, string enemy, string bullet)
	{
		Begin(level); // while aiming, enemies only shoot when told to
		Run("send " + enemy + " aiming");
		Until(() => Shown(bullet), 2);
		Transform shot = Find<Transform>(bullet);
		// Each bullet kind is checked by its own trait: top speed for the accelerating one, size
		// for the big one, landing point for the rocket, and a stun for the rest.
		switch (bullet)
		{
			case "AccelBullet(Clone)":
				float top = 0;
				// Samples the speed over 40 frames and keeps the highest value seen.
				for (int i = 0; i < 40; i++, EngineHost.Step(1)) top = Mathf.Max(top, Body(shot).velocity.magnitude);
				Assert.InRange(top, 10f, 11f); // up to 1.8 times its speed of 6
				break;
			case "BigBullet(Clone)":
				Run("wait 1");
				Assert.True(shot.localScale.x > 2f); // from 1, growing a tenth at a time
				break;
			case "Rocket(Clone)":
				Until(() => Body(shot).velocity.y < 0, 6);
				// Once the rocket starts falling, it must sit directly above the hero on the x–z
				// plane.
				Assert.Equal(new Vector2(Player.position.x, Player.position.z), new Vector2(shot.position.x, shot.position.z));
				break;
			default:
				// Putting the bullet on the hero costs one life and takes movement input away, and
				// input is back within 1.6 seconds.
				Place(shot, Player.position, Vector3.zero);
				EngineHost.Step(2);
				Assert.Equal(9, GameManager.ZplayMan.healthMan.lifeLeft);
				Assert.False(GameManager.ZplayMan.moveCont.isPlayerMove);
				Run("wait 1.6");
				Assert.True(GameManager.ZplayMan.moveCont.isPlayerMove);
				break;
		}
	}

	[Fact]
	public void StunOnAStunStillGivesTheHeroItsInputBack()
	{
		Begin("Level 1");
		// A second stun one frame later must not stretch the first: input is still off 0.9 seconds
		// after the second call and back 0.2 seconds after that.
		GameManager.ZplayMan.stunPlayer(1f);
		EngineHost.Step(1);
		GameManager.ZplayMan.stunPlayer(1f);
		Run("wait 0.9");
		Assert.False(GameManager.ZplayMan.moveCont.isPlayerMove);
		Run("wait 0.2");
		Assert.True(GameManager.ZplayMan.moveCont.isPlayerMove);
	}

	[Fact]
	public void MushroomFlattensWhenHitAndGrowsBack()
	{
		Begin("Level 1");
		Transform mushroom = Find<Transform>("Mushroom(Clone)");
		// Damage disables the mushroom's collider and fires Flatten. 1.6 seconds later the
		// collider is on again and Grow has fired.
		Run("send Mushroom(Clone) takeDamage");
		EngineHost.Step(1);
		Assert.False(mushroom.GetComponent<BoxCollider>().enabled);
		Assert.Contains("Flatten", mushroom.GetComponent<Animator>().triggers);
		Run("wait 1.6");
		Assert.True(mushroom.GetComponent<BoxCollider>().enabled);
		Assert.Contains("Grow", mushroom.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void PortalSendsTheBallBackOutOfItsPartner()
	{
		Begin("Level 3");
		Transform ball = Shoot(), a = Find<Transform>("PortalA"), b = Find<Transform>("PortalB");
		// The ball enters PortalA at 6 on z from 1.2 units in front. Once its x has the opposite
		// sign of PortalA's, it must move at -6 on z and sit within 0.3 of one unit along
		// PortalB's forward.
		Place(ball, a.position + new Vector3(0, 0, -1.2f), new Vector3(0, 0, 6));
		Until(() => ball.position.x * a.position.x < 0, 0.3f);
		Assert.Equal(new Vector3(0, 0, -6), Body(ball).velocity);
		Near(b.position + b.forward, ball.position, 0.3f);
	}

	[Fact]
	public void PatrollerWalksToEachOfItsPostsInTurnFacingItsWay()
	{
		Begin("Level 16");
		EnemyAI shocker = Find<EnemyAI>("Shocker(Clone)");
		// The posts are visited in this order. Before each leg the shocker must face its post with
		// a dot product above 0.98, and it must stop within 1.2 units of the post on the ground
		// plane.
		foreach (Vector3 post in new[] { new Vector3(6, 0, 6), new Vector3(0, 0, 7.5f), new Vector3(-6, 0, 6) })
		{
			Run("send Shocker(Clone) startMoving", "wait 0.5");
			Assert.True(Vector3.Dot(Vector3.Normalize(post - shocker.transform.position), shocker.transform.forward) > 0.98f);
			Until(() => !shocker.isMoving, 3);
			Near(post, new Vector3(shocker.transform.position.x, 0, shocker.transform.position.z), 1.2f);
		}
		// Patrolling fires Walking on the shocker's animator.
		Assert.Contains("Walking", shocker.controller.triggers);
		shocker.controller = null; // a patroller without an animator walks its posts too
		Run("send Shocker(Clone) startMoving");
		Until(() => !shocker.isMoving, 5);
	}

	[Fact]
	public void SpinnerSpinsDownItsLaneBehindTheHeroThenIsBackAtItsSpawnPoint()
	{
		Begin("Level 2");
		EnemyAI spinner = Find<EnemyAI>("Spinner(Clone)");
		Transform t = spinner.transform;
		float x = t.position.x;
		Quaternion facing = t.rotation;
		Run("send Spinner(Clone) startMoving");
		// Three frames in, the spinner has turned. It keeps its x while passing z -4.5, then
		// within 0.2 seconds it stops at height 3 and z 6.5 on the same x, facing as it started.
		EngineHost.Step(3);
		Assert.NotEqual(facing, t.rotation);
		Assert.Contains("Walking", spinner.controller.triggers);
		Until(() => t.position.z < -4.5f, 2);
		Assert.Equal(x, t.position.x);
		Until(() => !spinner.isMoving, 0.2f);
		Assert.Equal(new Vector3(x, 3, 6.5f), t.position);
		Assert.Equal(facing, t.rotation);
	}

	[Fact]
	public void BursterTurnsAboutForThreeSecondsThenRunsOff()
	{
		Begin("Level 76");
		Transform burster = Find<Transform>("Burster(Clone)");
		Vector3 ahead = burster.forward;
		// For 2.8 seconds the burster only turns in place with zero velocity. Within the next 0.4
		// seconds it runs along its facing at speed 3, and its animator's Speed parameter is 3.
		Run("send Burster(Clone) startMoving", "wait 2.8");
		Assert.Equal(Vector3.zero, Body(burster).velocity);
		Assert.NotEqual(ahead, burster.forward);
		Until(() => Body(burster).velocity != Vector3.zero, 0.4f);
		Near(burster.forward * 3, Body(burster).velocity);
		Assert.Equal(3f, burster.GetComponentInChildren<Animator>().parameters["Speed"]);
	}

	[Fact]
	public void ThrownMinionsLandAndTheJumperHopsAtTheHeroThenGoesBack()
	{
		Begin("Level 15");
		EnemySpawner boss = Find<EnemySpawner>("Boss(Clone)");
		// throwSpawner with 1 throws a JumpMinion onto the field. Half a second into its move it
		// must be above height 3, more than 4 units nearer the hero on z, and closer to x 0 than
		// where it landed.
		boss.throwSpawner(1, Vector3.zero);
		Run("wait 1");
		Transform jumper = Find<Transform>("JumpMinion(Clone)");
		Vector3 from = jumper.position;
		Assert.Equal(0f, from.y, 2); // dropped onto the field
		Run("send JumpMinion(Clone) startMoving", "wait 0.5");
		Assert.True(jumper.position.y > 3 && jumper.position.z < from.z - 4 && Mathf.Abs(jumper.position.x) < Mathf.Abs(from.x));
		Assert.DoesNotContain("Walking", jumper.GetComponentInChildren<Animator>().triggers); // it chases
		// The jump must peak within a second and end within three, with the jumper back beyond z
		// 6.
		Until(() => Body(jumper).velocity.y < 0, 1);
		Until(() => !jumper.GetComponent<EnemyAI>().isMoving, 3); // the jump ends, then it is back at its start
		Assert.True(jumper.position.z > 6);
		jumper.GetComponent<EnemyAI>().controller = null; // nor does a jumper without an animator that keeps its lane
		jumper.GetComponent<EnemyMove>().chasePlayer = false;
		Run("send JumpMinion(Clone) startMoving");
		Until(() => !jumper.GetComponent<EnemyAI>().isMoving, 4);

		// throwSpawner with 0 throws a Minion from one unit up. It must rise above 2, stop at y 0
		// once its vertical speed is zero, and a single ball shot must bring its life to 0.
		boss.throwSpawner(0, Vector3.up);
		EngineHost.Step(1);
		Transform minion = Find<Transform>("Minion(Clone)");
		Until(() => minion.position.y > 2, 1);
		Until(() => Body(minion).velocity.y == 0f, 2);
		Assert.Equal(0f, minion.position.y, 2);
		Place(Shoot(), minion.position + new Vector3(0, 0.5f, -1.5f), new Vector3(0, 0, 8));
		Until(() => Health("Minion(Clone)").lifeLeft == 0, 0.5f);
	}

	/// <summary>Where each new bullet of that name crosses the hero's line (z = -4), in the order fired.</summary>
	static List<float> Crossings(string bullet, float seconds)
	{
		// The seen set counts each bullet once, on the first frame it moves, and the crossing x
		// follows from its position and velocity. For example, a bullet at (6, y, 6) moving (-1,
		// 0, -2) reaches z -4 after 10 units of z, which is 5 of its steps, so it crosses at x 6 -
		// 5 = 1.
		HashSet<Transform> seen = new HashSet<Transform>();
		List<float> xs = new List<float>();
		// Each pass advances one frame and adds EngineHost.FrameTime to t, so seconds is measured
		// in game time.
		for (float t = 0; t < seconds; t += EngineHost.FrameTime, EngineHost.Step(1))
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Bullet"))
				if (go.name == bullet && Body(go.transform).velocity != Vector3.zero && seen.Add(go.transform))
				{
					Vector3 p = go.transform.position, v = Body(go.transform).velocity;
					xs.Add(p.x + v.x * (-4 - p.z) / v.z);
				}
		return xs;
	}

	[Fact]
	public void SweepAndSpreadAimAtTheHeroWhereverTheShooterStands()
	{
		Begin("Level 16");
		Transform shocker = Find<Transform>("Shocker(Clone)");
		// Moving the shocker to x 6 means the volley must aim at the hero rather than straight
		// ahead.
		shocker.position = new Vector3(6, shocker.position.y, 6);
		Run("send Shocker(Clone) aiming");
		float[] sweep = Crossings("StunBullet(Clone)", 1.5f).ToArray();
		// The sweep must fire exactly three stun bullets within 1.5 seconds.
		Assert.Equal(3, sweep.Length);
		for (int i = 0; i < 3; i++) Assert.InRange(sweep[i], 4.5f - 5 * i, 5.5f - 5 * i); // from 5 right of the hero to 5 left
		Objective.ClearScreen();
		Find<EnemyShoot>("Shocker(Clone)").bulletCount = 1;
		Run("send Shocker(Clone) aiming");
		Assert.InRange(Crossings("StunBullet(Clone)", 1f)[0], -0.5f, 0.5f); // a single one goes straight at the hero

		Begin("Level 76");
		// Hero and burster both stand at x 8, four units apart on z, so every big bullet must
		// cross between 6.5 and 9.5.
		Player.position = new Vector3(8, Player.position.y, -4);
		Transform burster = Find<Transform>("Burster(Clone)");
		burster.position = new Vector3(8, burster.position.y, 0);
		Run("send Burster(Clone) aiming");
		foreach (float x in Crossings("BigBullet(Clone)", 1.5f)) Assert.InRange(x, 6.5f, 9.5f); // within 15 degrees
	}

	[Fact]
	public void EnemyWithoutABulletStillSetsItsWeaponUp()
	{
		Begin("Level 1");
		GameObject grunt = Find<Transform>("Grunt(Clone)").gameObject;
		// The grunt is deactivated, stripped of its bullet prefab, and then cloned and activated,
		// so the clone sets itself up without a bullet. The log must hold no
		// NullReferenceException.
		grunt.SetActive(false);
		grunt.GetComponent<EnemyShoot>().bullet = null;
		Object.Instantiate(grunt).SetActive(true);
		EngineHost.Step(1);
		Assert.False(Logged("NullReferenceException"));
	}

	[Fact]
	public void SlashSlidesStraightDownAndIsDestroyedOnHurtingTheHero()
	{
		Begin("Level 46");
		Run("send Slasher(Clone) aiming");
		Until(() => Shown("Slash(Clone)"), 2);
		Transform slash = Find<Transform>("Slash(Clone)");
		EngineHost.Step(1);
		// One frame after it appears, the slash moves at exactly -5 on z. It must be gone the
		// frame after it hurts the hero.
		Assert.Equal(new Vector3(0, 0, -5), Body(slash).velocity);
		Until(() => GameManager.ZplayMan.healthMan.lifeLeft == 9, 3);
		EngineHost.Step(1);
		Assert.True(slash == null);
	}

	[Fact]
	public void HomingBulletTurnsAtMostFifteenDegreesTowardTheHero()
	{
		Begin("Level 61");
		Run("send Patroller(Clone) aiming");
		Until(() => Shown("HomingBullet(Clone)"), 2);
		Transform shot = Find<Transform>("HomingBullet(Clone)");
		Quaternion aim = shot.rotation;
		// Moving the hero six units right after the shot forces a turn. 1.3 seconds later the
		// bullet has turned 15 degrees (within 1) and points to the right.
		Player.position += new Vector3(6, 0, 0);
		Run("wait 1.3");
		Assert.Equal(15f, Quaternion.Angle(aim, shot.rotation), 1);
		Assert.True(shot.forward.x > 0.2f);
	}

	[Theory]
	[InlineData("Level 1", "Grunt(Clone)", 1)] // straight
	[InlineData("Level 2", "Spinner(Clone)", 4)] // spinning
	[InlineData("Level 2", "Patroller(Clone)", 2)] // homing
	[InlineData("Level 4", "Burster(Clone)", 2)] // spread
	[InlineData("Level 4", "Bomber(Clone)", 1)] // upward
	[InlineData("Level 4", "Shocker(Clone)", 3)] // sweep
	[InlineData("Level 15", "Boss(Clone)", 3)] // shotgun
	public void EachShootPatternFiresItsBulletCount(string level, string enemy, int count)
	{
		Begin(level);
		Run("send " + enemy + " aiming", "wait 2");
		// Shots are counted as EnemyShoot clips played in the two seconds after one aiming
		// command.
		Assert.Equal(count, Find<AudioSource>("SoundSource").played.FindAll(c => c == "EnemyShoot").Count);
	}

	// Job 23
	[Fact]
	public void BossEnragesThrowsMinionsAndItsDeathWinsTheLevel()
	{
		Begin("Level 15");
		// A boss level names its goal and shows both the BossLifeBar and a BossHealthBar clone.
		Assert.Equal("Defeat the boss.", Text("LevelObject"));
		Assert.True(Active("BossLifeBar") && Shown("BossHealthBar(Clone)"));
		// 5 damage leaves both bars at 0.75 and plays BossEnrage, and minions appear within two
		// seconds. Only one BossHealthBar clone may exist.
		Run("send Boss(Clone) takeDamage 5");
		Assert.Equal(0.75f, Find<UISlider>("BossLifeBar").value);
		Assert.Single(Object.FindObjectsOfType<UISlider>(), s => s.name == "BossHealthBar(Clone)");
		Assert.Equal(0.75f, Find<UISlider>("BossHealthBar(Clone)").value);
		Assert.Equal(1.25f, Find<Transform>("Boss(Clone)").localScale.x, 3); // this chapter's boss grows
		Assert.Contains("BossEnrage", Find<AudioSource>("SoundSource").played);
		Until(() => Shown("Minion(Clone)") || Shown("JumpMinion(Clone)"), 2);
		// The remaining 15 damage kills the boss. The top bar hides at once, the floating bar one
		// frame later, and the win screen's tally names the boss.
		Run("send Boss(Clone) takeDamage 15");
		Assert.False(Active("BossLifeBar"));
		EngineHost.Step(1);
		Assert.False(Shown("BossHealthBar(Clone)"));
		Until(() => Active("WinScreen"), 10);
		Assert.Equal("Enemy destroyed : Boss", Text("TallyScore"));
	}

	[Fact]
	public void BossEnragesOnEveryFifthHealthPointButNotAtZero()
	{
		Begin("Level 15");
		Transform boss = Find<Transform>("Boss(Clone)");
		// Enrage is read from the boss's scale: 8 damage leaves it at 1, and 2 more reach a
		// multiple of five and grow it. The last 10 reach zero without growing it again or
		// replaying BossEnrage.
		Run("send Boss(Clone) takeDamage 8", "wait 0.3");
		Assert.Equal(1f, boss.localScale.x); // 12
		Run("send Boss(Clone) takeDamage 2", "wait 0.3");
		Assert.Equal(1.25f, boss.localScale.x, 3); // 10
		Run("send Boss(Clone) takeDamage 10"); // 0
		Assert.Equal(1.25f, boss.localScale.x, 3);
		Assert.Single(Find<AudioSource>("SoundSource").played.FindAll(c => c == "BossEnrage"));
	}

	[Theory]
	[InlineData("Level 30", 7.2f, EnemyShoot.shootType.shotgun, false)] // more bullets
	[InlineData("Level 45", 6f, EnemyShoot.shootType.homing, false)] // switch weapon
	[InlineData("Level 60", 6f, EnemyShoot.shootType.homing, true)] // one-shot weapon
	public void OtherChaptersBossesEnrageTheirOwnWay(string level, float speed, EnemyShoot.shootType weapon, bool once)
	{
		// In these chapters the enrage keeps scale 1 and instead sets the bullet speed, weapon
		// type and one-shot flag listed in each case.
		Begin(level);
		Run("send Boss(Clone) takeDamage 5");
		EnemyShoot gun = Find<EnemyShoot>("Boss(Clone)");
		Assert.Equal(1f, gun.transform.localScale.x);
		Assert.Equal(speed, gun.bulletSpeed, 3);
		Assert.Equal(weapon, gun.typeOfShoot);
		Assert.Equal(once, gun.usingOneShot);
	}

	// Job 24
	[Fact]
	public void BonusBlockerDropsAPowerUpThatFallsTowardTheHero()
	{
		Begin("Level 1");
		Transform ball = Shoot(), bonus = Find<Transform>("BonusBlocker(Clone)");
		// The ball is fired from z 1.2 on the blocker's x. The blocker then hides, and a
		// PowerUP-tagged drop that is not a coin appears on its x, moving toward the hero below -1
		// on z half a second later.
		Place(ball, new Vector3(bonus.position.x, 0.5f, 1.2f), new Vector3(0, 0, 8));
		Run("wait 0.2");
		ParkBall();
		Assert.False(bonus.gameObject.activeSelf);
		GameObject drop = GameObject.FindGameObjectWithTag("PowerUP");
		Assert.NotEqual("Coin(Clone)", drop.name);
		Assert.Equal(bonus.position.x, drop.transform.position.x);
		Run("wait 0.5");
		Assert.True(Body(drop.transform).velocity.z < -1);
	}

	[Theory]
	[InlineData(1, "Health restored!")]
	[InlineData(2, "FULL POWER!!")]
	[InlineData(3, null)]
	[InlineData(4, "+20 seconds")]
	[InlineData(5, "KABOOM!!")]
	[InlineData(6, "Speed UP!!")]
	[InlineData(7, "Enemy Frozen!")]
	[InlineData(8, "Shield")]
	[InlineData(9, "Speed Down..")]
	[InlineData(10, "STUNNED!")]
	[InlineData(11, "Triple shot!")]
	[InlineData(11, "Triple shot!", true)] // caught right after the ball is lost: no balls added
	public void EachPowerUpTakesEffectWhenTheHeroPicksItUp(int effect, string text, bool ballLost = false)
	{
		Begin("Level 1");
		Shoot();
		// ballLost picks LoseBall instead of ParkBall, which checks the triple shot with no ball
		// in play.
		if (ballLost) LoseBall(); else ParkBall();
		PlayerManager hero = GameManager.ZplayMan;
		EnemyAI grunt = Find<EnemyAI>("Grunt(Clone)");
		// The grunt's timer is read before the pickup so the freeze can be measured as a rise of
		// more than 9.
		float timer = grunt.Timer;
		// Effect n's prefab is at index n - 1 in PowerUP and is spawned on the hero. Two frames
		// later it must be inactive, with PowerUpSound played and its label shown where a text is
		// given.
		Transform pickup = PoolManager.Pools["GameSingleton"].Spawn(GameManager.ZsceneMan.collectMan.PowerUP[effect - 1], Player.position, Quaternion.identity);
		EngineHost.Step(2);
		Assert.False(pickup.gameObject.activeSelf);
		Assert.Contains("PowerUpSound", Find<AudioSource>("SoundSource").played);
		if (text != null) Assert.Equal(text, Text("PowerTextLabel"));
		switch (effect)
		{
			case 1: Assert.Equal(4, Objective.lifeLeft); break;
			case 2: Assert.Equal(1f, Find<UISlider>("PowerBar").value); break;
			case 3: Run("wait 2.2"); Assert.Equal("600", Text("ScoreLabel")); break;
			// The time gain is checked as targetTime 140 and a label equal to the truncated
			// seconds left, which must still be above 138.
			case 4: Assert.Equal(140f, Objective.targetTime); Assert.Equal(((int)TimeCounter.secondLeft).ToString(), Text("TimeLabel")); Assert.True(TimeCounter.secondLeft > 138); break;
			case 5: Assert.Equal(9, hero.healthMan.lifeLeft); Assert.Equal(true, hero.playerAnim.parameters["Stunned"]); break;
			case 6: Assert.Equal(16f, Ball().GetComponent<Ballscript>().ballSpeed); break;
			case 7: Assert.True(grunt.Timer > timer + 9); break;
			case 8: Assert.True(hero.healthMan.currentInvincible > 9); break;
			case 9: Assert.Equal(4f, Ball().GetComponent<Ballscript>().ballSpeed); break;
			// The stun sets the animator's Stunned flag and an AnimationSpeed of 3.5 / 3, compared
			// to three places.
			case 10: Assert.Equal(true, hero.playerAnim.parameters["Stunned"]); Assert.Equal(3.5f / 3, (float)hero.playerAnim.parameters["AnimationSpeed"], 3); break;
			// Triple shot gives three balls, or none when the ball was lost, and logs no error.
			case 11: Assert.Equal(ballLost ? 0 : 3, GameObject.FindGameObjectsWithTag("Ball").Length); Assert.False(Logged("Error")); break;
		}
	}
}
