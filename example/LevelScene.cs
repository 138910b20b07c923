/*
 * Builds a whole level scene from code when one of the level scenes loads. The scene's index in
 * Chapters picks the tutorial, the boss's enrage and the layout variation. Prefabs come first, in
 * dependency order: walls before the characters that use them, bullets before the enemies that
 * fire them, and minions before the boss that spawns them. Then the 15 layouts, the manager object
 * with the camera, walls and pools, the player, the NGUI screens and the decor are built and wired
 * to one another. The small Lv helpers each add one configured component, and every box collider
 * they make is LvH tall.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// The level scenes "Chapter1-Day" ... "Chapter3-Night" and "Endless": one builder. A scene
/// differs by its name only in its 15 layouts, its boss's enrage and the tutorial (first scene).
/// The field: camera at (0, 20, 0) looking down, player at (0, 0.75, -4), walls at x = +-10,
/// z = 9.5 and z = -9 (a ball is lost below z = -6 first).
/// </summary>
public static partial class Scenes
{
	// Boxes are tall in y, so blockers spawned 2 up and enemies respawned 3 up (y frozen) still
	// meet the ball: the field works as a plane. The ground's top is at -LvH / 2, so a unit with y
	// free (a thrown or jumping minion) stands on it at y 0.
	const float LvH = 6f;
	/// <summary>
	/// Freezes y and all rotation, so a body moves only in x and z. The balls, the player shots,
	/// the enemies and the power-ups use it, while the minions replace it so that they can leave
	/// the plane.
	/// </summary>
	const RigidbodyConstraints LvFlat = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;

	/// <summary>
	/// Index i is character i: LvCharacter's switch picks the power and special by the same index,
	/// so this order must follow its cases, with index 5 taking the default case.
	/// </summary>
	static readonly string[] LvElements = { "Petir", "Tanah", "Angin", "Halilintar", "Gempa", "Taufan" };
	/// <summary>
	/// Layout slot names. "Crate" appears twice, so (c + r + k) % 4 yields a crate for two of the
	/// four remainders. BonusBlocker is left out, since LevelManager supplies it.
	/// </summary>
	static readonly string[] LvBlockers = { "Crate", "Stone", "Crate", "Mushroom" };
	/// <summary>
	/// In the same order as the rows of the kinds table below; the layouts index it modulo 7.
	/// </summary>
	static readonly string[] LvEnemies = { "Grunt", "Spinner", "Patroller", "Burster", "Bomber", "Shocker", "Slasher" };
	// the enemy of each scene's first level (Endless, Chapter1-Day ... Chapter3-Night)
	static readonly int[] LvFirst = { 1, 0, 5, 4, 6, 2, 3 };
	/// <summary>
	/// Position sets each prefab's effectNumber (i + 1), so reordering the list changes which
	/// effect each power-up triggers.
	/// </summary>
	static readonly string[] LvPowerUps = { "LifeUp", "PowerUp", "Coin", "TimeUp", "Bomb", "SpeedUp", "Freeze", "Shield", "SpeedDown", "Stun", "TripleBall" };
	/// <summary>
	/// Indexed by (scene + 4) % 4: Endless (scene -1) gets index 3, useWeaponOnce; Chapter1-Day
	/// (scene 0) gets enlarge; scene 4 wraps round to enlarge again.
	/// </summary>
	static readonly BossAI.enrageType[] LvRage = { BossAI.enrageType.enlarge, BossAI.enrageType.moreBullet, BossAI.enrageType.switchWeapon, BossAI.enrageType.useWeaponOnce };

	static void Level()
	{
		Persistent();
		int scene = System.Array.IndexOf(Chapters, Application.loadedLevelName); // -1: "Endless"

		// ---- prefabs ----
		ParticleSystem boom = LvFx("Explosion"), hit = LvFx("HitEffect"), pick = LvFx("PickupEffect");

		// Built before the characters, because LvCharacter hands both walls to the Tanah and Gempa
		// specials and to GempaPower.
		Transform earthWall = Prefab("EarthWall").transform;
		LvBox(earthWall.gameObject, 2.5f, 0.6f, false);
		// A radius of 0 makes LvShot add no sphere, so the box added next is this shot's only
		// collider.
		Transform quakeWall = LvShot("QuakeWall", 0f);
		LvBox(quakeWall.gameObject, 1.2f, 0.6f, false);

		GameObject[] chars = new GameObject[6];
		// The array goes to PlayerManager.playerList, in LvElements order.
		for (int i = 0; i < 6; i++) chars[i] = LvCharacter(i, earthWall, quakeWall);

		Dictionary<string, Transform> bullets = new Dictionary<string, Transform>();
		// Each flag below is true only for its own name: only the plain "Bullet" collides with
		// walls and blockers, and "Slash" also gets EnemySlash. The kinds table looks up its
		// bullet names in this dictionary.
		foreach (string b in new[] { "Bullet", "HomingBullet", "AccelBullet", "BigBullet", "Rocket", "StunBullet", "Slash" })
		{
			GameObject go = Prefab(b, "Bullet");
			if (b == "Slash") go.AddComponent<EnemySlash>().effect = hit;
			EnemyBullet eb = go.AddComponent<EnemyBullet>();
			eb.effect = hit;
			eb.collideWithWall = b == "Bullet";
			eb.collideWithBlocker = b == "Bullet";
			eb.isHoming = b == "HomingBullet";
			eb.isAccelerating = b == "AccelBullet";
			eb.isResizing = b == "BigBullet";
			eb.rocketLogic = b == "Rocket";
			if (eb.rocketLogic) go.AddComponent<FS_ShadowSimple>();
			if (b == "StunBullet") eb.stunPlayer = 1.5f;
			// Unlike the balls, bullets keep y free (constraints None). With gravity off, they are
			// moved only by what drives them.
			LvBody(go, false, RigidbodyConstraints.None).useGravity = false;
			LvSphere(go, 0.4f, true);
			bullets[b] = go.transform;
		}

		List<Transform> blockers = new List<Transform>();
		foreach (string b in new[] { "Crate", "Stone", "Mushroom", "BonusBlocker" })
		{
			GameObject go = Prefab(b, "Blocker");
			go.AddComponent<BlockerScript>().havePowerUp = b == "BonusBlocker";
			// Lives: Stone 2, Mushroom 3, Crate and BonusBlocker 1. Only BonusBlocker has
			// havePowerUp set.
			HealthManager h = LvHealth(go, HealthManager.UnitType.Blocker, b == "Stone" ? 2 : b == "Mushroom" ? 3 : 1, boom);
			LvBox(go, 1.6f, 1f, false);
			// Only the Mushroom gets a Rigidbody, kinematic, together with a 1.5 s invincibility
			// window after each hit.
			if (b == "Mushroom")
			{
				h.invincibleTimer = 1.5f;
				go.AddComponent<Animator>();
				LvBody(go, true, RigidbodyConstraints.None);
				go.AddComponent<MushroomLogic>();
			}
			blockers.Add(go.transform);
		}

		// name, move, shoot, bullet, bullet count, life
		object[,] kinds = {
			{ "Grunt", EnemyMove.moveType.charging, EnemyShoot.shootType.straight, "Bullet", 1, 2 },
			{ "Spinner", EnemyMove.moveType.spinning, EnemyShoot.shootType.spinning, "AccelBullet", 4, 2 },
			{ "Patroller", EnemyMove.moveType.patrolling, EnemyShoot.shootType.homing, "HomingBullet", 2, 2 },
			{ "Burster", EnemyMove.moveType.burstRandom, EnemyShoot.shootType.spread, "BigBullet", 2, 2 },
			{ "Bomber", EnemyMove.moveType.charging, EnemyShoot.shootType.upward, "Rocket", 1, 3 },
			{ "Shocker", EnemyMove.moveType.patrolling, EnemyShoot.shootType.sweep, "StunBullet", 3, 3 },
			{ "Slasher", EnemyMove.moveType.spinning, EnemyShoot.shootType.straight, "Slash", 1, 2 },
		};
		List<Transform> enemies = new List<Transform>();
		for (int i = 0; i < kinds.GetLength(0); i++)
		{
			string name = (string)kinds[i, 0];
			// Every enemy kind except Burster has a kinematic body.
			GameObject e = LvEnemy(name, (EnemyMove.moveType)kinds[i, 1], name != "Burster", (int)kinds[i, 5], boom);
			EnemyShoot s = LvGun(e, (EnemyShoot.shootType)kinds[i, 2], bullets[(string)kinds[i, 3]], (int)kinds[i, 4]);
			EnemyMove m = e.GetComponent<EnemyMove>();
			m.chasePlayer = name == "Bomber" || name == "Slasher";
			// The patrolling kinds, Patroller and Shocker, share these three posts near the top
			// wall.
			if (m.typeOfMove == EnemyMove.moveType.patrolling) m.patrolPost = new[] { new Vector3(-6, 0, 6), new Vector3(6, 0, 6), new Vector3(0, 0, 7.5f) };
			e.GetComponent<EnemyAI>().isShootWhenMove = name == "Patroller";
			if (name == "Bomber") s.bulletDuration = 6f; // up to 25, then down on the player
			if (name == "Shocker")
			{
				EnemyShield sh = e.AddComponent<EnemyShield>();
				sh.shieldEffect = Obj("ShieldEffect", e.transform, null, false);
				sh.shieldTimer = 1f;
				sh.shieldUp = Clip("ShieldUp");
				sh.shieldDown = Clip("ShieldDown");
				e.GetComponent<HealthManager>().shieldSound = Clip("ShieldHit");
			}
			// The Spinner gets an extra "Marker" child carrying IgnoreParent.
			if (name == "Spinner") Obj("Marker", e.transform).AddComponent<IgnoreParent>();
			enemies.Add(e.transform);
		}

		// The boss's minions, thrown by EnemySpawner; they do not count toward the win.
		GameObject minion = LvEnemy("Minion", EnemyMove.moveType.charging, false, 1, boom);
		minion.GetComponent<EnemyMove>().chasePlayer = true;
		minion.GetComponent<HealthManager>().explodingDeath = true;
		GameObject jumper = LvEnemy("JumpMinion", EnemyMove.moveType.jumping, false, 1, boom);
		jumper.GetComponent<EnemyMove>().chasePlayer = true;
		// Both minions get FreezeRotation only, replacing LvFlat so that y is free.
		minion.GetComponent<Rigidbody>().constraints = jumper.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation; // they arc and hop

		// The boss is kinematic with 20 lives. Its Timer of 3 replaces the 2 set by LvEnemy.
		GameObject boss = LvEnemy("Boss", EnemyMove.moveType.patrolling, true, 20, boom);
		{
			EnemyAI ai = boss.GetComponent<EnemyAI>();
			ai.isBoss = true;
			ai.autoAim = true;
			ai.Timer = 3f;
			boss.GetComponent<EnemyMove>().patrolPost = new[] { new Vector3(-5, 0, 7f), new Vector3(5, 0, 7f) };
			boss.GetComponent<EnemyMove>().patrolSpeed = 2f;
			// Widens the 1.4 by 1.4 box from LvEnemy to 3 by 2, keeping the height LvH.
			boss.GetComponent<BoxCollider>().size = new Vector3(3f, LvH, 2f);
			// The default weapon is a shotgun of 3 plain Bullets. The three alternates last 4, 4
			// and 6 seconds.
			EnemyShoot s = LvGun(boss, EnemyShoot.shootType.shotgun, bullets["Bullet"], 3);
			s.shootList = new[] { LvWeapon(EnemyShoot.shootType.homing, bullets["HomingBullet"], 3, 4f),
				LvWeapon(EnemyShoot.shootType.spinning, bullets["AccelBullet"], 6, 4f),
				LvWeapon(EnemyShoot.shootType.upward, bullets["Rocket"], 2, 6f) };
			BossAI b = boss.AddComponent<BossAI>();
			b.typeOfEnrage = LvRage[(scene + 4) % 4];
			b.enlargeMultiplier = 1.25f;
			b.enrageSound = Clip("BossEnrage");
			EnemySpawner sp = boss.AddComponent<EnemySpawner>();
			// Two minions from this list per spawn, at a speed of 5, with no preset spawn
			// locations.
			sp.spawnList = new[] { minion.transform, jumper.transform };
			sp.spawnCount = 2;
			sp.spawnSpeed = 5f;
			sp.spawnLocation = new Vector3[0];
			HealthManager h = boss.GetComponent<HealthManager>();
			h.typeOfUnit = HealthManager.UnitType.Boss;
			h.useHealthBar = true;
			// This following bar is separate from the GUI's BossLifeBar slider, which is assigned
			// to lifebar further down.
			GameObject bar = Prefab("BossHealthBar");
			bar.AddComponent<UISlider>();
			bar.AddComponent<UIFollowTarget>();
			h.healthBar = bar;
			GameObject orbiter = Obj("Orbiter", boss.transform);
			// The child sits 2 units along the boss's local x and carries AutoSpin.
			orbiter.transform.localPosition = new Vector3(2f, 0, 0);
			orbiter.AddComponent<AutoSpin>();
		}

		Transform portals = Prefab("Portals").transform;
		// The two portals sit at local x -8.5 and 8.5 under one "Portals" root, and each names the
		// other as its partner. The same root is a static prefab and a layout slot name.
		PortalScript pa = LvPortal("PortalA", portals, -8.5f), pb = LvPortal("PortalB", portals, 8.5f);
		pa.partnerPortal = pb.gameObject;
		pb.partnerPortal = pa.gameObject;

		Transform[] powerUps = new Transform[LvPowerUps.Length];
		for (int i = 0; i < powerUps.Length; i++)
		{
			GameObject go = Prefab(LvPowerUps[i], "PowerUP");
			PowerUpScript p = go.AddComponent<PowerUpScript>();
			p.effectNumber = i + 1; // index 2 is the bonus coin (Addscore)
			p.dropSpeed = 4f;
			p.explosion = pick;
			p.explodedSound = Clip("PowerUpSound");
			p.explosionDuration = 1f;
			// Power-ups are dynamic bodies on the plane with 0.6 trigger spheres.
			LvBody(go, false, LvFlat);
			LvSphere(go, 0.6f, true);
			powerUps[i] = go.transform;
		}

		// The 15 layouts: children named like their prefabs. Blockers come first, as LevelManager
		// always makes child 0 a bonus blocker; every 15th holds the boss, every 5th from the 3rd
		// the portals.
		Transform[] layouts = new Transform[15];
		for (int k = 1; k <= 15; k++)
		{
			// Two rows of seven blocker slots, at x -7.5 to 7.5 in steps of 2.5 and at z 2.5 and
			// 4. A slot is skipped when (c + r + k + scene) % 3 is 0. For Chapter1-Day (scene 0)
			// and k = 1, c = 0 gives 1, which places LvBlockers[1], a Stone; c = 2 gives 0, which
			// leaves the slot empty.
			Transform lay = Prefab("Layout" + k).transform;
			for (int r = 0; r < 2; r++)
				for (int c = 0; c < 7; c++)
					if ((c + r + k + scene) % 3 != 0)
						LvSlot(LvBlockers[(c + r + k) % 4], lay, c * 2.5f - 7.5f, 2.5f + r * 1.5f).AddComponent<BlockerScript>();
			// This slot gets no component, unlike the blocker and enemy slots.
			if (k == 15) LvSlot("Boss", lay, 0f, 7f); // scenery to LevelManager: no enemy counted, a boss battle
			else
				for (int j = 0, n = 1 + (k - 1) % 4; j < n; j++)
					LvSlot(LvEnemies[(k - 1 + j + LvFirst[scene + 1]) % 7], lay, (j + 0.5f) * 14f / n - 7f, 6.5f + j % 2).AddComponent<EnemyAI>();
			// Portals appear in layouts 3, 8 and 13.
			if (k % 5 == 3) LvSlot("Portals", lay, 0f, 0f);
			layouts[k - 1] = lay;
		}

		// ---- the scene manager object ----
		GameObject sm = Obj("SceneManager");
		// At (0, 20, 0) and rotated 90 degrees about x, the camera looks straight down at the
		// field.
		Camera cam = Obj("MainCamera", sm.transform, "MainCamera").AddComponent<Camera>();
		cam.transform.localPosition = new Vector3(0, 20, 0);
		cam.transform.localEulerAngles = new Vector3(90, 0, 0);
		SceneManager scn = sm.AddComponent<SceneManager>();
		scn.useTutorial = scene == 0;
		scn.mainCamera = cam;
		scn.readySound = Clip("ReadySound");
		ObjectiveManager om = sm.AddComponent<ObjectiveManager>();
		om.winSound = Clip("WinJingle");
		om.star1Sound = Clip("Star1");
		om.star2Sound = Clip("Star2");
		om.star3Sound = Clip("Star3");
		om.countingSound = Clip("Counting");
		CollectableManager cm = sm.AddComponent<CollectableManager>();
		cm.PowerUP = powerUps;
		LevelManager lm = sm.AddComponent<LevelManager>();
		// The block and enemy lists start empty. minimumBonusObject is set to 2.
		lm.minimumBonusObject = 2;
		lm.levelDesignGroup = layouts;
		lm.blockList = new List<Transform>();
		lm.enemyList = new List<Transform>();
		SpawnPrefabList spl = sm.AddComponent<SpawnPrefabList>();
		spl.blockerGroup = blockers.ToArray();
		spl.enemyGroup = enemies.ToArray();
		// The static group holds the portals and the boss, whose names match the "Portals" and
		// "Boss" layout slots.
		spl.staticGroup = new[] { portals, boss.transform };
		sm.AddComponent<AudioSource>();
		scn.camAnim = sm.AddComponent<Animator>();
		WallManager wm = sm.AddComponent<WallManager>();
		GameObject ground = Obj("Ground");
		ground.transform.position = new Vector3(0, -LvH / 2 - 0.5f, 0);
		// LvBox gives the ground a 60 by 60 footprint; its size is then reset so that it is 1
		// thick.
		LvBox(ground, 60f, 60f, false).size = new Vector3(60f, 1f, 60f);
		// Each wall is 10 thick, so its inner face is half that in from its centre: -15 + 5 gives
		// x = -10, and 14.5 - 5 gives z = 9.5. The bottom wall's face lands at z = -9.
		wm.walls = new[] { LvWall("WallLeft", -15f, 0f, 10f, 40f), LvWall("WallRight", 15f, 0f, 10f, 40f),
			LvWall("WallTop", 0f, 14.5f, 40f, 10f), LvWall("WallBottom", 0f, -14f, 40f, 10f) };
		foreach (string pool in new[] { "GameSingleton", "LevelDesign", "UIPool" }) Obj(pool, sm.transform).AddComponent<SpawnPool>();
		scn.objectMan = om;
		scn.collectMan = cm;

		// ---- the player ----
		GameObject pl = Obj("Player", null, "GameController");
		pl.transform.position = new Vector3(0, 0.75f, -4);
		PlayerManager pm = pl.AddComponent<PlayerManager>();
		pm.playerList = chars;
		pm.sceneMan = scn;
		scn.playerMan = pm;
		// The player has 10 lives out of a maximum of 10, a 1 s invincibility window and no death
		// effect.
		HealthManager ph = LvHealth(pl, HealthManager.UnitType.Player, 10, null);
		ph.maxLife = 10;
		ph.invincibleTimer = 1f;
		pl.AddComponent<PowerManager>();
		pl.AddComponent<MovementController>().playerMan = pm;
		// The kicker hears the finger lift before the shooter, so the lift that shoots does not kick.
		KickerController kc = pl.AddComponent<KickerController>();
		kc.playerMan = pm;
		kc.effect = LvFx("KickEffect");
		ShooterController sc = pl.AddComponent<ShooterController>();
		sc.playerMan = pm;
		sc.rotationSpeed = 60f;
		sc.shooter = Obj("Shooter", Obj("ShooterPivot", pl.transform).transform).transform;
		sc.shooter.localPosition = new Vector3(0, 0, 1.5f);
		pl.AddComponent<InputManager>();
		// The player body is kinematic and unconstrained. Its own 1.2 by 1 box, which is not a
		// trigger, serves as the kick trigger.
		LvBody(pl, true, RigidbodyConstraints.None);
		kc.KickTrigger = LvBox(pl, 1.2f, 1f, false);

		// ---- GUI ----
		GameObject gui = Obj("GUI");
		UIRoot root = gui.AddComponent<UIRoot>();
		GuiManager g = gui.AddComponent<GuiManager>();
		g.sceneMan = scn;
		Transform gt = gui.transform;
		UISprite fade = Sprite("BlackFader", gt);
		fade.color = Color.black;
		g.fader = fade.gameObject.AddComponent<BlackFader>();
		g.fader.playerTips = Label("PlayerTips", fade.transform);
		// Tips for the fader, which fades over 0.5 s.
		g.fader.tipsList = new[] { "Kick the ball back before it passes you.", "Double tap at full power for your special.", "Bonus blockers drop power-ups." };
		g.fader.fadeDuration = 0.5f;
		g.powerbar = Obj("PowerBar", gt).AddComponent<UISlider>();
		g.lifebar = Obj("LifeBar", gt).AddComponent<UISlider>();
		g.lifeLabel = Label("LifeLabel", gt, "Life");
		g.lifeCounter = Obj("LifeCounter", gt).AddComponent<LifeCounter>();
		g.lifeCounter.lifeImage = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			UISprite life = Sprite("Life" + (i + 1), g.lifeCounter.transform, "LifeIcon");
			// Each life icon gets a disabled scale tween from zero.
			LvTween<TweenScale>(life).from = Vector3.zero;
			g.lifeCounter.lifeImage[i] = life.gameObject;
		}
		g.scoreLabel = Label("ScoreLabel", gt, "0");
		LvTween<TweenScale>(g.scoreLabel).from = Vector3.one * 1.3f;
		g.scoreLabel2 = Label("ScoreLabel2", gt, "0");
		g.scorePrefab = Prefab("ScorePopup");
		Label("ScorePopupText", g.scorePrefab.transform);
		g.powerupText = Prefab("PowerText");
		Label("PowerTextLabel", g.powerupText.transform);
		FollowTarget ft = Label("PlayerMarker", gt, "P1").gameObject.AddComponent<FollowTarget>();
		ft.root = root;
		ft.targetObj = pl.transform;
		ft.objectCam = cam;
		ft.offsetY = 50f;

		// 0 game over: free continue, cocoa continue, ad continue, leave
		Transform over = Obj("GameOverScreen", gt, null, false).transform;
		CocoaCounter cocoa = Label("GameOverCocoa", over).gameObject.AddComponent<CocoaCounter>();
		// Continue type 0 is free and type 1 costs cocoa, with one CocoaCounter label shared by
		// both.
		ContinueGame free = LvContinue("FreeContinue", over, 0, cocoa);
		ContinueGame paid = LvContinue("CocoaContinue", over, 1, cocoa);
		BBBAds ads = Sprite("AdsContinue", over).gameObject.AddComponent<BBBAds>();
		ads.adsText = Label("AdsContinueText", ads.transform);
		// The ad continue button reaches the free continue object through continueGame.
		ads.continueGame = free.gameObject;
		Sprite("GameOverLeave", over).gameObject.AddComponent<SimpleButton>().typeOfButton = SimpleButton.buttonType.levelSelection;

		// 1 win: tally, card deck, cocoa doubler, navigation
		Transform win = Obj("WinScreen", gt, null, false).transform;
		ScoreCounter sco = win.gameObject.AddComponent<ScoreCounter>();
		sco.star1 = Obj("Star1", win, null, false);
		sco.star2 = Obj("Star2", win, null, false);
		sco.star3 = Obj("Star3", win, null, false);
		sco.timeLabel = LvTween<TweenScale>(Label("TallyTime", win)).GetComponent<UILabel>();
		sco.scoreLabel = LvTween<TweenScale>(Label("TallyScore", win)).GetComponent<UILabel>();
		sco.scoringCounter = LvTween<TweenScale>(Label("TallyTotal", win)).GetComponent<UILabel>();
		g.sCounter = sco;
		RewardManager deck = Obj("RewardDeck", win).AddComponent<RewardManager>();
		deck.rewardHolder = Obj("Cards", deck.transform).transform;
		// Six cards share the index 0 to 5 across numberSet, numberUsed, spriteName and soundName;
		// for example, card 0's sound is the clip "CardComboSound".
		deck.numberSet = new[] { 0, 1, 2, 3, 4, 5 };
		deck.numberUsed = new bool[6];
		deck.spriteName = new[] { "CardCombo", "CardBomb", "CardCocoa10", "CardCocoa50", "CardDouble", "CardGift" };
		deck.soundName = new AudioClip[6];
		for (int i = 0; i < 6; i++)
		{
			deck.soundName[i] = Clip(deck.spriteName[i] + "Sound");
			UISprite card = Sprite("Card" + (i + 1), deck.rewardHolder, "CardBack");
			card.gameObject.AddComponent<BoxCollider>();
			// The scale tween starts at zero x, so each card widens into view when its tween is
			// enabled.
			LvTween<TweenScale>(card).from = new Vector3(0, 1, 1);
			card.gameObject.AddComponent<RewardButton>().rewardMan = deck;
		}
		deck.balanceText = Label("RewardBalance", deck.transform);
		deck.CocoaLabel = Label("RewardCocoa", deck.transform);
		deck.CocoaLabel2 = Label("RewardCocoa2", deck.transform);
		deck.MoveLabel = Label("RewardMoves", deck.transform);
		deck.MoveLabel2 = Label("RewardMoves2", deck.transform);
		deck.finalCount = Clip("FinalCount");
		BBBAds doubler = Sprite("CocoaDoubler", win).gameObject.AddComponent<BBBAds>();
		doubler.isCocoaDoubler = true;
		doubler.rewardMan = deck;
		doubler.adsText = Label("CocoaDoublerText", doubler.transform);
		ads.rewardMan = deck;
		string[] navNames = { "LevelSelectButton", "RetryButton", "NextButton", "SkipButton", "MainMenuButton" };
		SimpleButton.buttonType[] navTypes = { SimpleButton.buttonType.levelSelection, SimpleButton.buttonType.sameLevel,
			SimpleButton.buttonType.nextLevel, SimpleButton.buttonType.skipLevel, SimpleButton.buttonType.mainMenu };
		// Button names and button types are paired by index.
		for (int i = 0; i < 5; i++) Sprite(navNames[i], win).gameObject.AddComponent<SimpleButton>().typeOfButton = navTypes[i];

		// 2 gameplay, 3 pause, 4 shop
		Transform play = Obj("GameplayScreen", gt, null, false).transform;
		Sprite("PauseButton", play).gameObject.AddComponent<PauseButton>();
		TimeCounter tc = Obj("TimeCounter", play).AddComponent<TimeCounter>();
		tc.timeLabel = Label("TimeLabel", tc.transform);
		UISlider bossLife = Obj("BossLifeBar", play, null, false).AddComponent<UISlider>();
		boss.GetComponent<HealthManager>().lifebar = bossLife;
		Transform pause = Obj("PauseScreen", gt, null, false).transform;
		Sprite("ResumeButton", pause).gameObject.AddComponent<PauseButton>();
		Transform shop = Obj("ShopScreen", gt, null, false).transform;
		Sprite("CloseShopButton", shop).gameObject.AddComponent<CloseShop>();
		// Both continue buttons enable the shop screen.
		free.enableThis = paid.enableThis = shop.gameObject;
		// The order of ScreenList follows the numbered screen comments: 0 over, 1 win, 2 gameplay,
		// 3 pause, 4 shop.
		g.ScreenList = new[] { over.gameObject, win.gameObject, play.gameObject, pause.gameObject, shop.gameObject };

		// objective screen: texts, boosters against one shown balance, start
		GameObject obj = Obj("ObjectiveScreen", gt, null, false);
		g.objectiveScreen = obj;
		g.levelName = Label("LevelName", obj.transform);
		g.levelObject = Label("LevelObject", obj.transform);
		g.levelObject2 = Label("LevelObject2", obj.transform);
		g.levelObject3 = Label("LevelObject3", obj.transform);
		UISprite panel = Sprite("CocoaPanel", obj.transform);
		LvTween<TweenPosition>(panel).from = new Vector3(0, 10, 0);
		LvTween<TweenScale>(panel).from = Vector3.one * 1.2f;
		UILabel balance = Label("CocoaBalance", panel.transform);
		LvTween<TweenColor>(balance).from = new Color(1, 0.3f, 0.3f, 1);
		string[] boosterNames = { "BoosterLife", "BoosterPower", "BoosterTime", "BoosterBounce" };
		int[] prices = { 15, 10, 10, 20 }; // as the store's booster goods
		BuyBooster[] boosters = new BuyBooster[4];
		for (int i = 0; i < 4; i++)
		{
			BuyBooster b = boosters[i] = Sprite(boosterNames[i], obj.transform).gameObject.AddComponent<BuyBooster>();
			// The cast ties index i to the enum's i-th value, so the names and prices must follow
			// that order. All four boosters update the one shared balance label.
			b.typeOfBooster = (BuyBooster.boosterType)i;
			b.cocoaPrice = prices[i];
			b.priceLabel = Label(boosterNames[i] + "Price", b.transform);
			b.cocoaLabel = balance;
			b.errorSound = Clip("ErrorSound");
			b.enablePurchaseTick = Obj(boosterNames[i] + "Tick", b.transform, null, false);
		}
		StartGame start = Sprite("StartButton", obj.transform).gameObject.AddComponent<StartGame>();
		// Start closes the objective screen and passes the four boosters. The tutorial's Next
		// button below passes an empty list and opens the objective screen.
		start.disableThis = obj;
		start.boosterList = boosters;

		// tutorial screen: pages, then on to the objective screen
		GameObject tut = Obj("TutorialScreen", gt, null, false);
		g.tutorialScreen = tut;
		TutorialChanger tch = tut.AddComponent<TutorialChanger>();
		tch.TutorialImage = Sprite("TutorialImage", tut.transform);
		tch.TutorialTExt = Label("TutorialText", tut.transform);
		tch.ImageName = new[] { "TutorialMove", "TutorialShoot", "TutorialKick" };
		tch.TutorialDescription = new[] { "Touch left or right to move.", "Touch your hero, then lift to shoot.", "Lift your finger near the ball to kick it." };
		StartGame next = Sprite("TutorialNext", tut.transform).gameObject.AddComponent<StartGame>();
		next.disableThis = tut;
		next.enableThis = obj;
		next.boosterList = new BuyBooster[0];

		g.ButtonMode = Obj("ButtonMode", gt);
		foreach (string b in new[] { "LeftButton", "RightButton", "ShootButton", "SpecialButton" }) Sprite(b, g.ButtonMode.transform);

		// ---- decor: a spline with walkers and lamps, a curve, a shadow ----
		BezierSpline spline = Obj("Spline").AddComponent<BezierSpline>();
		// Centred at z = 12, the spline lies beyond the top wall's inner face at 9.5.
		spline.transform.position = new Vector3(0, 0, 12);
		spline.points = new[] { new Vector3(-12, 0, 0), new Vector3(-8, 0, 2), new Vector3(-4, 0, -2), Vector3.zero,
			new Vector3(4, 0, 2), new Vector3(8, 0, -2), new Vector3(12, 0, 0) };
		SplineDecorator deco = spline.gameObject.AddComponent<SplineDecorator>();
		deco.spline = spline;
		deco.frequency = 4;
		deco.lookForward = true;
		deco.items = new[] { Prefab("Lamp").transform };
		foreach (SplineWalkerMode mode in new[] { SplineWalkerMode.Once, SplineWalkerMode.Loop, SplineWalkerMode.PingPong })
		{
			// One walker per mode, each taking 6 s over the whole spline.
			SplineWalker w = Obj("SplineWalker" + mode).AddComponent<SplineWalker>();
			w.spline = spline;
			w.duration = 6f;
			w.mode = mode;
			w.lookForward = true;
		}
		Obj("Curve").AddComponent<BezierCurve>().Reset();
		FollowObject shadow = Obj("PlayerShadow").AddComponent<FollowObject>();
		shadow.objectToFollow = pl.transform;
		// The shadow follows the player, raised 0.05 above it.
		shadow.offsetPost = new Vector3(0, 0.05f, 0);
	}

	// A character prefab: its settings, its element ball (Ballscript + the element's power) and
	// its special, with the special projectiles.
	static GameObject LvCharacter(int i, Transform earthWall, Transform quakeWall)
	{
		string el = LvElements[i];
		GameObject ch = Prefab("Char" + el);
		Obj("Model", ch.transform).AddComponent<Animator>();
		PlayerSetting ps = ch.AddComponent<PlayerSetting>();
		// The cycle i % 3 gives move speeds of 10, 11, 12, 10, 11, 12 and shoot angles of 45, 40,
		// 35, 45, 40, 35.
		ps.CharMoveSpeed = 10 + i % 3;
		ps.CharClickSpeed = 10;
		ps.MaxShootAngle = 45 - 5 * (i % 3);
		ps.ProjectileSpeed = 8f;
		ps.AimingParticle = Obj("AimingParticle", ch.transform, null, false);
		ps.FullEnergyParticle = Obj("FullEnergyParticle", ch.transform, null, false);
		// Sound clips are named after the element, for example "Petir" with "Aim" gives
		// "PetirAim".
		ps.AimingSound = Clip(el + "Aim");
		ps.ShootSound = Clip(el + "Shoot");
		ps.KickSound = Clip(el + "Kick");
		ps.InjuredSound = Clip(el + "Hurt");
		ps.DeathSound = Clip(el + "Death");
		ps.SpecialSound = Clip(el + "Special");
		ps.LoseSound = Clip("LoseJingle");
		ps.WinSound = Clip("WinJingle");

		GameObject ball = Prefab(el + "Ball", "Ball");
		// The ball's speed comes from ProjectileSpeed, which is 8.
		ball.AddComponent<Ballscript>().ballSpeed = ps.ProjectileSpeed;
		LvBody(ball, false, LvFlat).useGravity = false;
		LvSphere(ball, 0.5f, false);
		GameObject fx = Obj("PowerEffect", ball.transform, null, false);
		AudioClip power = Clip(el + "Power");
		ps.ProjectilePrefab = ball.transform;
		// The case index matches LvElements, so each character gets its own power on the ball and
		// its own special.
		switch (i)
		{
			case 0:
				PetirPower p0 = ball.AddComponent<PetirPower>(); p0.PowerEffect = fx; p0.PowerSound = power;
				PetirSpecial s0 = ch.AddComponent<PetirSpecial>(); s0.specialBullet = LvShot("LightningShot", 0.4f); s0.specialSound = ps.SpecialSound;
				ch.AddComponent<TrailRenderer>().enabled = false;
				break;
			case 1:
				TanahPower p1 = ball.AddComponent<TanahPower>(); p1.PowerEffect = fx; p1.PowerSound = power;
				ch.AddComponent<TanahSpecial>().tembokTanah = earthWall;
				break;
			case 2:
				AnginPower p2 = ball.AddComponent<AnginPower>(); p2.PowerEffect = fx; p2.PowerSound = power;
				ch.AddComponent<AnginSpecial>().specialProjectile = LvShot("WindShot", 0.4f);
				break;
			case 3:
				HalilintarPower p3 = ball.AddComponent<HalilintarPower>(); p3.PowerSound = power; p3.specialBullet = LvShot("ThunderShot", 0.4f);
				HalilintarSpecial s3 = ch.AddComponent<HalilintarSpecial>();
				s3.minX = -8f; s3.maxX = 8f; s3.minY = 0f; s3.maxY = 8f; s3.bulletCount = 8;
				s3.specialBullet = Prefab("ThunderStrike").transform; s3.specialSound = ps.SpecialSound;
				ch.AddComponent<TrailRenderer>().enabled = false;
				break;
			case 4:
				GempaPower p4 = ball.AddComponent<GempaPower>(); p4.PowerEffect = fx; p4.PowerSound = power; p4.tembokTanah = earthWall;
				GempaSpecial s4 = ch.AddComponent<GempaSpecial>(); s4.tembokTanah = quakeWall; s4.tembokSpeed = 10f;
				break;
			default:
				TaufanPower p5 = ball.AddComponent<TaufanPower>(); p5.PowerEffect = fx; p5.PowerSound = power;
				// The extra 3 by 3 box starts disabled.
				LvBox(ball, 3f, 3f, false).enabled = false; // the wind's reach while powered
				ch.AddComponent<TaufanSpecial>().specialProjectile = LvShot("CycloneShot", 0.8f);
				break;
		}
		return ch;
	}

	// A player projectile that is not kicked: it damages what it hits and is cleared as a "Bullet".
	static Transform LvShot(string name, float radius)
	{
		GameObject go = Prefab(name, "Bullet");
		Ballscript b = go.AddComponent<Ballscript>();
		// Special shots move at 10, faster than the element balls at 8.
		b.typeOfBall = Ballscript.BallType.SpecialBall;
		b.ballSpeed = 10f;
		LvBody(go, false, LvFlat).useGravity = false;
		if (radius > 0f) LvSphere(go, radius, false);
		return go.transform;
	}

	static GameObject LvEnemy(string name, EnemyMove.moveType move, bool kinematic, int life, ParticleSystem boom)
	{
		GameObject e = Prefab(name, "Enemy");
		Obj("Model", e.transform).AddComponent<Animator>();
		EnemyAI ai = e.AddComponent<EnemyAI>();
		// The first decision comes after 2 s, and later ones within the range 1.5 to 3.5 s.
		ai.Timer = 2f;
		ai.minTimer = 1.5f;
		ai.maxTimer = 3.5f;
		EnemyMove m = e.AddComponent<EnemyMove>();
		m.typeOfMove = move;
		m.patrolSpeed = 3f;
		m.patrolPost = new Vector3[0];
		m.chargingSound = Clip("EnemyCharge");
		// A 0.2 s invincibility window after each hit.
		LvHealth(e, HealthManager.UnitType.Enemy, life, boom).invincibleTimer = 0.2f;
		LvBody(e, kinematic, LvFlat);
		LvBox(e, 1.4f, 1.4f, false);
		return e;
	}

	static EnemyShoot LvGun(GameObject e, EnemyShoot.shootType type, Transform bullet, int count)
	{
		EnemyShoot s = e.AddComponent<EnemyShoot>();
		shootMechanic w = LvWeapon(type, bullet, count, 4f);
		w.chargingSound = Clip("EnemyAim");
		w.attackSound = Clip("EnemyShoot");
		// The default weapon is installed through changeDefaultAttack, and the list of alternates
		// starts empty.
		s.changeDefaultAttack(w);
		s.shootList = new shootMechanic[0];
		s.tempShootMechanic = new shootMechanic();
		return s;
	}

	static shootMechanic LvWeapon(EnemyShoot.shootType type, Transform bullet, int count, float duration)
	{
		shootMechanic w = new shootMechanic();
		w.typeOfShoot = type;
		w.bullet = bullet;
		w.bulletCount = count;
		// Shared defaults: speed 6 and a 0.3 gap between shots; only the duration varies by
		// caller.
		w.bulletSpeed = 6f;
		w.bulletGap = 0.3f;
		w.bulletDuration = duration;
		w.shootingCannon = new Transform[0];
		return w;
	}

	static HealthManager LvHealth(GameObject go, HealthManager.UnitType type, int life, ParticleSystem boom)
	{
		HealthManager h = go.AddComponent<HealthManager>();
		h.typeOfUnit = type;
		h.lifeLeft = life;
		h.deathEffect = boom;
		// Clip names come from the enum name, as in "EnemyHurt". The boss is made through LvEnemy
		// as an Enemy, so it keeps the Enemy clips even after its type becomes Boss.
		h.injuredSound = Clip(type + "Hurt");
		h.deathSound = Clip(type + "Death");
		return h;
	}

	static ContinueGame LvContinue(string name, Transform parent, int type, CocoaCounter counter)
	{
		ContinueGame c = Sprite(name, parent).gameObject.AddComponent<ContinueGame>();
		c.continueType = type;
		c.adsText = Label(name + "Text", c.transform);
		c.counter = counter;
		return c;
	}

	static PortalScript LvPortal(string name, Transform parent, float x)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, 0.5f, 0.5f); // in a slot facing the player: out toward -z
		LvBox(go, 1f, 1f, true);
		return go.AddComponent<PortalScript>();
	}

	static Transform LvWall(string name, float x, float z, float sx, float sz)
	{
		GameObject go = Obj(name, null, Tags.Wall);
		go.transform.position = new Vector3(x, 0.5f, z);
		// The height is reset to 20 after LvBox.
		LvBox(go, sx, sz, false).size = new Vector3(sx, 20f, sz);
		return go.transform;
	}

	static GameObject LvSlot(string name, Transform layout, float x, float z)
	{
		GameObject go = Obj(name, layout);
		go.transform.localPosition = new Vector3(x, 0, z);
		go.transform.localEulerAngles = new Vector3(0, 180, 0); // facing the player
		return go;
	}

	static ParticleSystem LvFx(string name) { return Prefab(name).AddComponent<ParticleSystem>(); }

	static Rigidbody LvBody(GameObject go, bool kinematic, RigidbodyConstraints c)
	{
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.isKinematic = kinematic;
		rb.constraints = c;
		return rb;
	}

	static BoxCollider LvBox(GameObject go, float x, float z, bool trigger)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		// Every box is LvH tall; callers that need another height, such as the ground, the walls
		// and the boss, overwrite size afterwards.
		b.size = new Vector3(x, LvH, z);
		b.isTrigger = trigger;
		return b;
	}

	static SphereCollider LvSphere(GameObject go, float r, bool trigger)
	{
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.radius = r;
		s.isTrigger = trigger;
		return s;
	}

	static T LvTween<T>(Component c) where T : UITweener
	{
		T t = c.gameObject.AddComponent<T>();
		t.duration = 0.3f;
		// The tween is left disabled, so it does not run until something enables it.
		t.enabled = false;
		return t;
	}
}
