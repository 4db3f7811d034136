using UnityEngine;

/// <summary>
/// The game's scenes, built in code as the editor would hold them; art, sounds and skins are blank
/// placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Ship hands this prefab to every ship it builds, so it has to be set before the first Ship
	/// call.
	/// </summary>
	static GameObject explosion;

	/// <summary>
	/// Scene 0 "start" opens the game through LoadLevel; scene 1 "ingame" talks to the highscore
	/// server at weburl.
	/// </summary>
	public static void Register(string weburl)
	{
		// Scene indices follow this list, so clearing it keeps "start" at 0 and "ingame" at 1 when
		// Register runs again.
		Engine.scenes.Clear();
		// levelID 1 is the index of "ingame", the next entry.
		Engine.scenes.Add(("start", () => new GameObject("start").AddComponent<LoadLevel>().levelID = 1));
		Engine.scenes.Add(("ingame", () => BuildIngame(weburl)));
	}

	static void BuildIngame(string weburl)
	{
		GameObject manager = new GameObject("manager");
		HSController highscores = manager.AddComponent<HSController>();
		highscores.weburl = weburl;
		manager.AddComponent<GamestatsManager>().highscoreDBManager = highscores;
		manager.AddComponent<PlayerStatsManager>();
		manager.AddComponent<OnGameInitialize>();

		explosion = Engine.Prefab(new GameObject("explosion"));
		// Player bullets look for the "Enemy" tag; damage 50 takes a 100-health small enemy to 50,
		// so two hits kill it.
		GameObject playerBullet = Bullet("Enemy", 10, 50);
		GameObject enemyBullet = Bullet("Player", 5, 10);

		ShipPlayer player = Ship<ShipPlayer>("player", "Player", 0.5f, 100, 50, 0);
		player.transform.position = new Vector3(0, -3, 0);
		player.frontgun = Gun<BulletShooter>(player, 0, 0.4f, 0, playerBullet, 0.3f);
		player.TurretLeft = Gun<TurretBulletShooter>(player, -0.3f, 0, 0, playerBullet, 0.5f);
		player.TurretRight = Gun<TurretBulletShooter>(player, 0.3f, 0, 0, playerBullet, 0.5f);
		player.impactSnd = player.gameObject.AddComponent<AudioSource>();
		player.skin = new GUISkin();

		IngameGUI gui = new GameObject("gui").AddComponent<IngameGUI>();
		gui.player = gui.playership = player;
		gui.skin = new GUISkin();
		gui.healthTex = new Texture2D { name = "health" };
		gui.shieldTex = new Texture2D { name = "shield" };
		gui.bgTex = new Texture2D { name = "background" };
		gui.mainRect = new Rect(20, 80, 200, 12);

		// Prefab is called last, once the gun and TurnMessageSender are on the ship.
		ShipEnemySmall enemy = Ship<ShipEnemySmall>("enemy", "Enemy", 0.4f, 100, 0, 10);
		enemy.frontgun = Gun<BulletShooter>(enemy, 0, -0.3f, 180, enemyBullet, 3);
		enemy.gameObject.AddComponent<TurnMessageSender>();
		Engine.Prefab(enemy.gameObject);

		GameObject spawnpoint = new GameObject("spawnpoint");
		spawnpoint.transform.position = new Vector3(0, 3, 0);
		GameObject wave = new GameObject("wave");
		WavePrefabSpawner spawner = wave.AddComponent<WavePrefabSpawner>();
		spawner.enemyPrefab = enemy.gameObject;
		spawner.x_count = 4;
		spawner.y_count = 1;
		spawner.Spawnpoint = spawnpoint;
		WaveMover mover = wave.AddComponent<WaveMover>();
		mover.moveSideSpeed = 0.02f;
		mover.Spawnpoint = spawnpoint;
		// The walls stand at x = ±2.6 and are 0.2 wide and 20 tall.
		Wall(-2.6f);
		Wall(2.6f);

		ShipMotherSmall mother = Ship<ShipMotherSmall>("mothership", "Enemy", 0.8f, 200, 100, 50);
		// An angle of 180 points the gun straight down; 160 and 200 spread the side guns 20
		// degrees either way.
		mother.Gunfrontleft = Gun<BulletShooter>(mother, -0.3f, -0.4f, 160, enemyBullet, 1);
		mother.Gunfrontmid = Gun<BulletShooter>(mother, 0, -0.4f, 180, enemyBullet, 1);
		mother.Gunfrontright = Gun<BulletShooter>(mother, 0.3f, -0.4f, 200, enemyBullet, 1);
		mother.gameObject.AddComponent<ShipSinusMovement>();
		Engine.Prefab(mother.gameObject);
		ShipSpawner mothers = new GameObject("mothership spawner").AddComponent<ShipSpawner>();
		mothers.transform.position = new Vector3(-3, 4.2f, 0);
		mothers.Prefab = mother.gameObject;
		mothers.maxSpawn = 2;
		mothers.delayByOneByOneSpawn = 1.5f;
		mothers.firstSpawnAfterTime = 8;
		mothers.respawnAfterZero = true;
		mothers.spawnAfterTime = 20;

		new GameObject("share").AddComponent<Share>();
	}

	static T Ship<T>(string name, string tag, float size, float health, float shield, float score) where T : ShipBase
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.AddComponent<Collider2D>().size = new Vector2(size, size);
		T ship = go.AddComponent<T>();
		ship.maxHealth = ship.health = health;
		ship.maxShield = ship.shield = shield;
		ship.scoreOnDeath = score;
		ship.explosionOnDiePrefab = explosion;
		ship.explosionSoundScript = go.AddComponent<OnDestroySound>();
		ship.explosionSoundScript.explosionSounds = new AudioClip[] { new AudioClip() };
		// Only shielded ships get the shield child, so shieldeffect stays unset on the small
		// enemy.
		if(shield > 0)
		{
			GameObject bubble = new GameObject("shield");
			bubble.transform.parent = go.transform;
			bubble.AddComponent<AudioSource>();
			bubble.AddComponent<Renderer>();
			ship.shieldeffect = bubble.AddComponent<Shipshield>();
			ship.shieldeffect.iSpeed = 1;
		}
		return ship;
	}

	static T Gun<T>(ShipBase ship, float x, float y, float angle, GameObject bullet, float nextfire) where T : BulletShooter
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = ship.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		// The ship is still at angle 0 here, so this world angle is also the gun's local angle.
		go.transform.rotation = Quaternion.Euler(0, 0, angle);
		T gun = go.AddComponent<T>();
		gun.bulletPrefab = bullet;
		gun.nextfire = nextfire;
		return gun;
	}

	static GameObject Bullet(string targetTag, float speed, float damage)
	{
		GameObject go = new GameObject("bullet");
		go.AddComponent<Collider2D>().size = new Vector2(0.1f, 0.2f);
		Bullet bullet = go.AddComponent<Bullet>();
		bullet.targetTag = targetTag;
		bullet.speed = speed;
		bullet.damage = damage;
		return Engine.Prefab(go);
	}

	static void Wall(float x)
	{
		GameObject wall = new GameObject("wall");
		wall.tag = "Wall";
		wall.transform.position = new Vector3(x, 0, 0);
		wall.AddComponent<Collider2D>().size = new Vector2(0.2f, 20);
	}
}
