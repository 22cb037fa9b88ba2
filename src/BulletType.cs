/*
 * Who fired a pooled bullet: BulletController hands it back to AmmoPool's player or enemy pool by
 * this value.
 */
public enum BulletType
{
	Player,
	Enemy
}
