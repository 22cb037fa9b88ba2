/*
 * The game's SpriteManager: the one instance that EnemyLabel adds its target and lock sprites to,
 * reached through Instance.
 */
public class CSpriteManager : SpriteManager
{
	static CSpriteManager instance;

	public static CSpriteManager Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
	}
}
