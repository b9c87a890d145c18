using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds pre-made, inactive effect objects and hands out an idle one on request, so play never has
/// to instantiate effects. Each pool is a plain list of count objects. An object counts as free
/// exactly while it is inactive in the hierarchy, so whoever takes one must activate it and
/// deactivate it again when finished, or that slot stays taken.
/// </summary>
public class ExplosionPooler : MonoBehaviour
{
    //This script sets up the initial instance of the explosion pooling function.
    public static ExplosionPooler current;
    //Vehicle smoke
    public GameObject vehicleSmoke;
    //Vehicle fire
    public GameObject vehicleFire;
	//Fiery
	public GameObject[] fiery;
	//Dusty
	public GameObject[] dusty;
	//Sparkle
	public GameObject[] sparkle;
	//Electroshock
	public GameObject[] electroShock;
	//Flash
	public GameObject[] flash;
	//Fire
	public GameObject[] fire;
	//Flame
	public GameObject[] flame;
	//Concrete Debris
	public GameObject[] concreteDebris;
	//Stone Debris
	public GameObject[] stoneDebris;
	//Wood Debris
	public GameObject[] woodDebris;
	//Glass Debris
	public GameObject[] glassDebris;
	//Vehicle Debris
	public GameObject[] vehicleDebris;
	//Police Debris
	public GameObject[] policeDebris;
	//Walker Debris
	public GameObject[] walkerDebris;
	//Circular
	public GameObject[] circular;

	//Small Circular Explosions
	List<GameObject> pooledCircularSmall;
	//Medium Circular Explosions
	List<GameObject> pooledCircularMedium;
	//Large Circular Explosions
	List<GameObject> pooledCircularLarge;
    //----------------------------------------//

    //Fire
	List<GameObject> pooledFire;
	//Flame
	List<GameObject> pooledFlame;
	//Small Fiery Explosions
	List<GameObject> pooledFierySmall;
	//Medium Fiery Explosions
	List<GameObject> pooledFieryMedium;
	//Large Fiery Explosions
	List<GameObject> pooledFieryLarge;
	//----------------------------------------//

	//Small Dusty Explosions
	List<GameObject> pooledDustySmall;
	//Medium Dusty Explosions
	List<GameObject> pooledDustyMedium;
	//Large Dusty Explosions
	List<GameObject> pooledDustyLarge;
    //----------------------------------------//

	//Small Sparkle Explosions
	List<GameObject> pooledSparkleSmall;
    //----------------------------------------//

	//Small Flash Explosions
	List<GameObject> pooledFlashSmall;

	//----------------------------------------//
	List<GameObject> pooledElectroShock;

	//---------------------------------------------//
	List<GameObject> pooledConcreteDebrisSmall;
	List<GameObject> pooledConcreteDebrisMedium;
	List<GameObject> pooledConcreteDebrisLarge;
	List<GameObject> pooledStoneDebrisSmall;
	List<GameObject> pooledStoneDebrisMedium;
	List<GameObject> pooledStoneDebrisLarge;
	List<GameObject> pooledWoodDebrisSmall;
	List<GameObject> pooledWoodDebrisMedium;
	List<GameObject> pooledWoodDebrisLarge;
	List<GameObject> pooledGlassDebrisSmall;
	List<GameObject> pooledGlassDebrisMedium;
	List<GameObject> pooledGlassDebrisLarge;
	List<GameObject> pooledVehicleDebrisSmall;
	List<GameObject> pooledVehicleDebrisMedium;
	List<GameObject> pooledVehicleDebrisLarge;
	List<GameObject> pooledPoliceDebrisSmall;
	List<GameObject> pooledWalkerDebris;


	/// <summary>
	/// Number of copies made per pool. With 20, a pool can serve 20 overlapping uses of the same
	/// effect, and the 21st request gets null. Changing it after Start has no effect, because the
	/// lists are filled only once.
	/// </summary>
	public int count = 20;

    /// <summary>
    /// The static instance is set in Awake, which runs before any Start. That lets other scripts
    /// look it up from their own Start, but the pools stay null until this object's Start has run.
    /// </summary>
    void Awake()
	{
		// A second instance in the scene overwrites this reference, and the last one to wake wins.
		current = this;
	}

	/// <summary>
	/// Builds every pool once. Each prefab array must already be filled in the inspector: a missing
	/// or short array throws an exception, and the builders that come after it never run, so the
	/// getters that use those pools hit null lists.
	/// </summary>
	void Start()
	{
		CreateCircularPool();
	    CreateFieryPool();
	    CreateDustyPool();
	    CreateSparklePool();
        CreateFlashPool();
        // Debris is built last. A failure in any earlier builder leaves every debris pool unbuilt.
        CreateDebrisPool();
	}
    //----------------------------------------//

	//This is where the pooling is created. We set them inactive and add them to the list.
	void CreateCircularPool()
	{
		// Index 2 is the large prefab, 1 the medium and 0 the small, matching the size values that
		// getCircularExplosion accepts. The circular array therefore needs at least three entries.
		pooledCircularLarge = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			// Instantiate returns a copy, so every pool entry is its own object; they never share
			// one instance.
			GameObject circularExplosionProp = Instantiate(circular[2]);
			// Deactivated at once, so the copy stays hidden and marks itself as free for the
			// getters.
			circularExplosionProp.SetActive(false);
			pooledCircularLarge.Add(circularExplosionProp);
		}

		pooledCircularMedium = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject circularExplosionProp = Instantiate(circular[1]);
			circularExplosionProp.SetActive(false);
			pooledCircularMedium.Add(circularExplosionProp);
		}

		pooledCircularSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject circularExplosionProp = Instantiate(circular[0]);
			circularExplosionProp.SetActive(false);
			pooledCircularSmall.Add(circularExplosionProp);
		}
	}



	//This is where explosion debris pooling is created. We set them inactive and add them to the list.
	void CreateDebrisPool()
	{
		// Concrete, stone, wood, glass and vehicle debris each need three prefabs, ordered small,
		// medium, large. Police and walker debris use only element 0.
		pooledConcreteDebrisSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject concreteExplosionProp = Instantiate(concreteDebris[0]);
			concreteExplosionProp.SetActive(false);
			pooledConcreteDebrisSmall.Add(concreteExplosionProp);
		}

		pooledConcreteDebrisMedium = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject concreteExplosionProp = Instantiate(concreteDebris[1]);
			concreteExplosionProp.SetActive(false);
			pooledConcreteDebrisMedium.Add(concreteExplosionProp);
		}

		pooledConcreteDebrisLarge = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject concreteExplosionProp = Instantiate(concreteDebris[2]);
			concreteExplosionProp.SetActive(false);
			pooledConcreteDebrisLarge.Add(concreteExplosionProp);
		}

		pooledStoneDebrisSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject stoneExplosionProp = Instantiate(stoneDebris[0]);
			stoneExplosionProp.SetActive(false);
			pooledStoneDebrisSmall.Add(stoneExplosionProp);
		}

		pooledStoneDebrisMedium = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject stoneExplosionProp = Instantiate(stoneDebris[1]);
			stoneExplosionProp.SetActive(false);
			pooledStoneDebrisMedium.Add(stoneExplosionProp);
		}

		pooledStoneDebrisLarge = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject stoneExplosionProp = Instantiate(stoneDebris[2]);
			stoneExplosionProp.SetActive(false);
			pooledStoneDebrisLarge.Add(stoneExplosionProp);
		}

		pooledWoodDebrisSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject woodExplosionProp = Instantiate(woodDebris[0]);
			woodExplosionProp.SetActive(false);
			pooledWoodDebrisSmall.Add(woodExplosionProp);
		}

		pooledWoodDebrisMedium = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject woodExplosionProp = Instantiate(woodDebris[1]);
			woodExplosionProp.SetActive(false);
			pooledWoodDebrisMedium.Add(woodExplosionProp);
		}

		pooledWoodDebrisLarge = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject woodExplosionProp = Instantiate(woodDebris[2]);
			woodExplosionProp.SetActive(false);
			pooledWoodDebrisLarge.Add(woodExplosionProp);
		}

		pooledGlassDebrisSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject glassExplosionProp = Instantiate(glassDebris[0]);
			glassExplosionProp.SetActive(false);
			pooledGlassDebrisSmall.Add(glassExplosionProp);
		}

		pooledGlassDebrisMedium = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject glassExplosionProp = Instantiate(glassDebris[1]);
			glassExplosionProp.SetActive(false);
			pooledGlassDebrisMedium.Add(glassExplosionProp);
		}

		pooledGlassDebrisLarge = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject glassExplosionProp = Instantiate(glassDebris[2]);
			glassExplosionProp.SetActive(false);
			pooledGlassDebrisLarge.Add(glassExplosionProp);
		}

		pooledVehicleDebrisSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject vehicleExplosionProp = Instantiate(vehicleDebris[0]);
			vehicleExplosionProp.SetActive(false);
			pooledVehicleDebrisSmall.Add(vehicleExplosionProp);
		}

		pooledVehicleDebrisMedium = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject vehicleExplosionProp = Instantiate(vehicleDebris[1]);
			vehicleExplosionProp.SetActive(false);
			pooledVehicleDebrisMedium.Add(vehicleExplosionProp);
		}

		pooledVehicleDebrisLarge = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject vehicleExplosionProp = Instantiate(vehicleDebris[2]);
			vehicleExplosionProp.SetActive(false);
			pooledVehicleDebrisLarge.Add(vehicleExplosionProp);
		}

		// Only a small pool exists for police debris, so getPoliceDebris serves size 0 alone.
		pooledPoliceDebrisSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject policeExplosionProp = Instantiate(policeDebris[0]);
            policeExplosionProp.SetActive(false);
            pooledPoliceDebrisSmall.Add(policeExplosionProp);
        }

        pooledWalkerDebris = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject walkerExplosionProp = Instantiate(walkerDebris[0]);
            walkerExplosionProp.SetActive(false);
            pooledWalkerDebris.Add(walkerExplosionProp);
        }
    }
    //----------------------------------------//

	//This is where the pooling is created. We set them inactive and add them to the list.
	void CreateFieryPool()
	{
		// Fire and flame take only element 0 of their arrays, whatever size is asked for later.
		pooledFire = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject fieryExplosionProp = Instantiate(fire[0]);
			fieryExplosionProp.SetActive(false);
			pooledFire.Add(fieryExplosionProp);
		}
		
		pooledFlame = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject fieryExplosionProp = Instantiate(flame[0]);
			fieryExplosionProp.SetActive(false);
			pooledFlame.Add(fieryExplosionProp);
		}
		
		// The fiery array needs three entries, for small, medium and large.
		pooledFierySmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject fieryExplosionProp = Instantiate(fiery[0]);
			fieryExplosionProp.SetActive(false);
			pooledFierySmall.Add(fieryExplosionProp);
		}

		pooledFieryMedium = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject fieryExplosionProp = Instantiate(fiery[1]);
			fieryExplosionProp.SetActive(false);
			pooledFieryMedium.Add(fieryExplosionProp);
		}

		pooledFieryLarge = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject fieryExplosionProp = Instantiate(fiery[2]);
			fieryExplosionProp.SetActive(false);
			pooledFieryLarge.Add(fieryExplosionProp);
		}
	}
    //----------------------------------------//

	//This is where the pooling is created. We set them inactive and add them to the list.
	void CreateDustyPool()
	{
		pooledDustySmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject dustyExplosionProp = Instantiate(dusty[0]);
			dustyExplosionProp.SetActive(false);
			pooledDustySmall.Add(dustyExplosionProp);
		}

		pooledDustyMedium = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject dustyExplosionProp = Instantiate(dusty[1]);
			dustyExplosionProp.SetActive(false);
			pooledDustyMedium.Add(dustyExplosionProp);
		}

		pooledDustyLarge = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject dustyExplosionProp = Instantiate(dusty[2]);
			dustyExplosionProp.SetActive(false);
			pooledDustyLarge.Add(dustyExplosionProp);
		}
	}
    //----------------------------------------//

	//This is where the pooling is created. We set them inactive and add them to the list.
	void CreateSparklePool()
	{
		pooledSparkleSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject sparkleExplosionProp = Instantiate(sparkle[0]);
			sparkleExplosionProp.SetActive(false);
			pooledSparkleSmall.Add(sparkleExplosionProp);
		}
	
		// The electroshock pool is built here, not in a method of its own. It depends on
		// CreateSparklePool running, and it fails if the sparkle array is empty.
		pooledElectroShock = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject electroShockExplosionProp = Instantiate(electroShock[0]);
			electroShockExplosionProp.SetActive(false);
			pooledElectroShock.Add(electroShockExplosionProp);
		}
	}
    //----------------------------------------//

	//This is where the pooling is created. We set them inactive and add them to the list.
	void CreateFlashPool()
	{
		pooledFlashSmall = new List<GameObject>();
		for(int i = 0; i < count; i++)
		{
			GameObject flashExplosionProp = Instantiate(flash[0]);
			flashExplosionProp.SetActive(false);
			pooledFlashSmall.Add(flashExplosionProp);
		}
    }
    //----------------------------------------//
	
	//This function pools sparkle prefabs. It first checks if the list exists, then it loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getSparkle(int size)
	{
		// Only this getter tolerates being called before Start, returning null instead of
		// throwing.
		if(pooledSparkleSmall == null)
		{
			return null;
		}
		
		// Linear scan from the front, so low-index objects are reused first. Cost grows with count
		// on every call.
		for(int i = 0; i < pooledSparkleSmall.Count; i++)
		{
			if (!pooledSparkleSmall[i].activeInHierarchy)
			{
				return pooledSparkleSmall[i];
			}
		}
		
		// Null means every pooled object is active right now. Callers must check for it, because
		// no new object is created.
		return null;
	}

	//This function pools electroshock prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getElectroShock(int size)
	{
		// No null-list check: calling this before Start throws.
		for(int i = 0; i < pooledElectroShock.Count; i++)
		{
			if (!pooledElectroShock[i].activeInHierarchy)
			{
				return pooledElectroShock[i];
			}
		}
		
		return null;
	}

	//This function pools flash prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getFlash(int size)
	{
		for(int i = 0; i < pooledFlashSmall.Count; i++)
		{
			if (!pooledFlashSmall[i].activeInHierarchy)
			{
				return pooledFlashSmall[i];
			}
		}
		
		return null;
	}
	


	//This function pools circular explosion prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getCircularExplosion(int size)
	{
		// Any size other than 0, 1 or 2 falls through every branch and returns null, as it does in
		// the other sized getters.
		if (size == 2)
		{
			for(int i = 0; i < pooledCircularLarge.Count; i++)
			{
				if (!pooledCircularLarge[i].activeInHierarchy)
				{
					return pooledCircularLarge[i];
				}
			}
		}
		else if (size == 1)
		{
			for(int i = 0; i < pooledCircularMedium.Count; i++)
			{
				if (!pooledCircularMedium[i].activeInHierarchy)
				{
					return pooledCircularMedium[i];
				}
			}
		}
		else if (size == 0)
		{
			for(int i = 0; i < pooledCircularSmall.Count; i++)
			{
				if (!pooledCircularSmall[i].activeInHierarchy)
				{
					return pooledCircularSmall[i];
				}
			}
		}
		
		return null;
	}
    //----------------------------------------//

    public GameObject getVehicleSmoke()
    {
        // Returns the prefab field itself, not a pooled copy. Activating or moving it changes the
        // shared asset reference.
        return vehicleSmoke;
    }

    public GameObject getVehicleFire()
    {
        return vehicleFire;
    }

    //This function pools fire prefabs. It loops through the explosion list,
    //it first checks if the explosion object is active. If the object is not active, then it returns the object.
    public GameObject getFire(int size)
	{
		// The size argument is ignored; fire has a single pool.
		for(int i = 0; i < pooledFire.Count; i++)
		{
			if (!pooledFire[i].activeInHierarchy)
			{
				return pooledFire[i];
			}
		}
		
		return null;
	}

	//This function pools flame prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getFlame(int size)
	{
		for(int i = 0; i < pooledFlame.Count; i++)
		{
			if (!pooledFlame[i].activeInHierarchy)
			{
				return pooledFlame[i];
			}
		}
		
		return null;
	}

	//This function pools fiery explosion prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getFiery(int size)
	{
		// Sizes map 0 to small, 1 to medium and 2 to large, the same order as the fiery array
		// indexes.
		if (size == 0)
		{
			for(int i = 0; i < pooledFierySmall.Count; i++)
			{
				if (!pooledFierySmall[i].activeInHierarchy)
				{
					return pooledFierySmall[i];
				}
			}
		}
		else if (size == 1)
		{
			for(int i = 0; i < pooledFieryMedium.Count; i++)
			{
				if (!pooledFieryMedium[i].activeInHierarchy)
				{
					return pooledFieryMedium[i];
				}
			}
		}
		else if (size == 2)
		{
			for(int i = 0; i < pooledFieryLarge.Count; i++)
			{
				if (!pooledFieryLarge[i].activeInHierarchy)
				{
					return pooledFieryLarge[i];
				}
			}
		}
		
		return null;
	}
    //----------------------------------------//

	//This function pools dusty explosion prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getDusty(int size)
	{
		if (size == 0)
		{
			for(int i = 0; i < pooledDustySmall.Count; i++)
			{
				if (!pooledDustySmall[i].activeInHierarchy)
				{
					return pooledDustySmall[i];
				}
			}
		}
		else if (size == 1)
		{
			for(int i = 0; i < pooledDustyMedium.Count; i++)
			{
				if (!pooledDustyMedium[i].activeInHierarchy)
				{
					return pooledDustyMedium[i];
				}
			}
		}
		else if (size == 2)
		{
			for(int i = 0; i < pooledDustyLarge.Count; i++)
			{
				if (!pooledDustyLarge[i].activeInHierarchy)
				{
					return pooledDustyLarge[i];
				}
			}
		}
		
		return null;
    }
    //----------------------------------------//

	//These functions pool Debris prefabs. Each loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getConcreteDebris(int size)
	{
		if (size == 0)
		{
			for(int i = 0; i < pooledConcreteDebrisSmall.Count; i++)
			{
				if (!pooledConcreteDebrisSmall[i].activeInHierarchy)
				{
					return pooledConcreteDebrisSmall[i];
				}
			}
		}
		else if (size == 1)
		{
			for(int i = 0; i < pooledConcreteDebrisMedium.Count; i++)
			{
				if (!pooledConcreteDebrisMedium[i].activeInHierarchy)
				{
					return pooledConcreteDebrisMedium[i];
				}
			}
		}
		else if (size == 2)
		{
			for(int i = 0; i < pooledConcreteDebrisLarge.Count; i++)
			{
				if (!pooledConcreteDebrisLarge[i].activeInHierarchy)
				{
					return pooledConcreteDebrisLarge[i];
				}
			}
		}
		
		return null;
	}
	//This function pools stone debris prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getStoneDebris(int size)
	{
		if (size == 0)
		{
			for(int i = 0; i < pooledStoneDebrisSmall.Count; i++)
			{
				if (!pooledStoneDebrisSmall[i].activeInHierarchy)
				{
					return pooledStoneDebrisSmall[i];
				}
			}
		}
		else if (size == 1)
		{
			for(int i = 0; i < pooledStoneDebrisMedium.Count; i++)
			{
				if (!pooledStoneDebrisMedium[i].activeInHierarchy)
				{
					return pooledStoneDebrisMedium[i];
				}
			}
		}
		else if (size == 2)
		{
			for(int i = 0; i < pooledStoneDebrisLarge.Count; i++)
			{
				if (!pooledStoneDebrisLarge[i].activeInHierarchy)
				{
					return pooledStoneDebrisLarge[i];
				}
			}
		}
		
		return null;
	}
	//This function pools wood debris prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getWoodDebris(int size)
	{
		if (size == 0)
		{
			for(int i = 0; i < pooledWoodDebrisSmall.Count; i++)
			{
				if (!pooledWoodDebrisSmall[i].activeInHierarchy)
				{
					return pooledWoodDebrisSmall[i];
				}
			}
		}
		else if (size == 1)
		{
			for(int i = 0; i < pooledWoodDebrisMedium.Count; i++)
			{
				if (!pooledWoodDebrisMedium[i].activeInHierarchy)
				{
					return pooledWoodDebrisMedium[i];
				}
			}
		}
		else if (size == 2)
		{
			for(int i = 0; i < pooledWoodDebrisLarge.Count; i++)
			{
				if (!pooledWoodDebrisLarge[i].activeInHierarchy)
				{
					return pooledWoodDebrisLarge[i];
				}
			}
		}
		
		return null;
	}
	//This function pools glass debris prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getGlassDebris(int size)
	{
		if (size == 0)
		{
			for(int i = 0; i < pooledGlassDebrisSmall.Count; i++)
			{
				if (!pooledGlassDebrisSmall[i].activeInHierarchy)
				{
					return pooledGlassDebrisSmall[i];
				}
			}
		}
		else if (size == 1)
		{
			for(int i = 0; i < pooledGlassDebrisMedium.Count; i++)
			{
				if (!pooledGlassDebrisMedium[i].activeInHierarchy)
				{
					return pooledGlassDebrisMedium[i];
				}
			}
		}
		else if (size == 2)
		{
			for(int i = 0; i < pooledGlassDebrisLarge.Count; i++)
			{
				if (!pooledGlassDebrisLarge[i].activeInHierarchy)
				{
					return pooledGlassDebrisLarge[i];
				}
			}
		}
		
		return null;
	}
	//This function pools vehicle debris prefabs. It loops through the explosion list,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getVehicleDebris(int size)
	{
		if (size == 0)
		{
			for(int i = 0; i < pooledVehicleDebrisSmall.Count; i++)
			{
				if (!pooledVehicleDebrisSmall[i].activeInHierarchy)
				{
					return pooledVehicleDebrisSmall[i];
				}
			}
		}
		else if (size == 1)
		{
			for(int i = 0; i < pooledVehicleDebrisMedium.Count; i++)
			{
				if (!pooledVehicleDebrisMedium[i].activeInHierarchy)
				{
					return pooledVehicleDebrisMedium[i];
				}
			}
		}
		else if (size == 2)
		{
			for(int i = 0; i < pooledVehicleDebrisLarge.Count; i++)
			{
				if (!pooledVehicleDebrisLarge[i].activeInHierarchy)
				{
					return pooledVehicleDebrisLarge[i];
				}
			}
		}
		
		return null;
	}
	//This function pools police debris prefabs. It loops through the explosion list, skipping destroyed objects,
	//it first checks if the explosion object is active. If the object is not active, then it returns the object.
	public GameObject getPoliceDebris(int size)
	{
		// Only size 0 has a pool. Every other value returns null.
		if (size == 0)
		{
			for(int i = 0; i < pooledPoliceDebrisSmall.Count; i++)
			{
				// Entries can be null once a pooled object has been destroyed. Destroyed objects
				// compare equal to null in Unity, so they are skipped here instead of throwing on
				// activeInHierarchy. A destroyed slot is never refilled, so the pool shrinks for
				// good.
				if (pooledPoliceDebrisSmall[i] !=null)
				{
					if (!pooledPoliceDebrisSmall[i].activeInHierarchy)
					{
						return pooledPoliceDebrisSmall[i];
					}
				}
			}
		}
		
		return null;
	}

    //This function pools walker debris prefabs. It loops through the explosion list, skipping destroyed objects,
    //it first checks if the explosion object is active. If the object is not active, then it returns the object.
    public GameObject getWalkerDebris(int size)
    {
        if (size == 0)
        {
            for (int i = 0; i < pooledWalkerDebris.Count; i++)
            {
                // Same destroyed-entry skip as police debris. Each destroyed object permanently
                // lowers how many walker debris effects can run at once.
                if (pooledWalkerDebris[i] != null)
                {
                    if (!pooledWalkerDebris[i].activeInHierarchy)
                    {
                        return pooledWalkerDebris[i];
                    }
                }
            }
        }

        return null;
    }
}
