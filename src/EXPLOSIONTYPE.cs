/// <summary>
/// Indices into BulletPooler's playerDamage pools. Grenade and LazyBoy use 4, the explosion;
/// fire comes next, as it does after the blasts in ExplosionPooler's pools.
/// </summary>
public static class EXPLOSIONTYPE {
	public const int FIRE = 5;
}
