/*
 * Sends incoming damage to one damage-handling component picked by myModule. Start caches only the
 * component that matches that choice. Hit switches on the same value and calls the component's
 * GotShot for projectiles and GotHit otherwise. Damage of zero or less is dropped, and if the
 * matching component is missing, Hit does nothing.
 */
using UnityEngine;

public class Osuma : MonoBehaviour
{
	public enum DamageModule
	{
		Hitpoints,
		Breakable,
		Walker,
		WalkerCop,
		Helicopter
	}

	private Hitpoints hitpointsScript;
	private Breakable breakableScript;
	private Walker walkerScript;
	private WalkerCop walkerCopScript;
	private Helicopter helicopterScript;
	public DamageModule myModule;

	private void Start()
	{
		// Only the field for the chosen module is filled. If myModule changes after Start, the
		// matching field stays null and Hit skips it.
		switch (myModule)
		{
		case DamageModule.Hitpoints:
			hitpointsScript = GetComponent<Hitpoints>();
			break;
		case DamageModule.Breakable:
			breakableScript = GetComponent<Breakable>();
			break;
		case DamageModule.Walker:
			walkerScript = GetComponent<Walker>();
			break;
		case DamageModule.WalkerCop:
			walkerCopScript = GetComponent<WalkerCop>();
			break;
		case DamageModule.Helicopter:
			helicopterScript = GetComponent<Helicopter>();
			break;
		}
	}

	public void Hit(int damage, bool projectile, bool flammable)
	{
		if (damage <= 0)
		{
			return;
		}
		switch (myModule)
		{
		case DamageModule.Hitpoints:
			if ((bool)hitpointsScript)
			{
				if (projectile)
				{
					// The shot sound plays only for non-flammable projectiles, and only while
					// curVisibility is true.
					if (!flammable && hitpointsScript.curVisibility)
					{
						SoundManager.Instance.SomethingGotShot();
					}
					hitpointsScript.GotShot(damage);
				}
				else
				{
					hitpointsScript.GotHit(damage);
				}
			}
			break;
		case DamageModule.Breakable:
			// Breakable reacts only to projectiles, and non-projectile hits are dropped. Unlike
			// the Hitpoints case, it has no visibility check before the sound.
			if ((bool)breakableScript && projectile)
			{
				if (!flammable)
				{
					SoundManager.Instance.SomethingGotShot();
				}
				breakableScript.GotShot(damage);
			}
			break;
		case DamageModule.Walker:
			if ((bool)walkerScript)
			{
				if (projectile)
				{
					walkerScript.GotShot(damage);
				}
				else
				{
					walkerScript.GotHit(damage);
				}
			}
			break;
		case DamageModule.WalkerCop:
			if ((bool)walkerCopScript)
			{
				if (projectile)
				{
					walkerCopScript.GotShot(damage);
				}
				else
				{
					walkerCopScript.GotHit(damage);
				}
			}
			break;
		case DamageModule.Helicopter:
			if ((bool)helicopterScript)
			{
				if (projectile)
				{
					helicopterScript.GotShot(damage);
				}
				else
				{
					helicopterScript.GotHit(damage);
				}
			}
			break;
		}
	}
}
