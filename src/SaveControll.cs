/*
 * Persists game progress in PlayerPrefs through static properties. Each getter reads its key fresh
 * and copies the value into a static field, and each setter writes both. Keys for the level and
 * star entries are built from the currworld and currlvl fields, and keys for the car entries from
 * the currcar field. Those fields change only when Currworld, Currlvl or Currcar is read or set,
 * so one of those must be touched before such keys are right. Awake keeps the first instance alive
 * across scene loads, sets first-run defaults and caps music volume.
 */
using UnityEngine;

public class SaveControll : MonoBehaviour {

	#region Declerations

	//LEVELS
	static int currworld = 0;
    /// <summary>
    /// currlvl is read only into the Star1 to Star3 keys, together with currworld.
    /// </summary>
    static int currlvl;
    static int lvl_last;
    static int lvl_unlocked;
	static int world_unlocked;

	//CARS
	static int currcar;
	static int carunlocked;
	static int currskin;

	//OWNED_CARSKINS
	static int skinunlocked;

	//STATS
	static int carlevel;
	static int stars;
    static int caps;

	//LEVELSTATS
    static int star1;
    static int star2;
    static int star3;
    static int maxbottles;
    static int maxmaxbottles;

	//UPGRADES
	static int upgrade_speed;
	static int upgrade_rot;
	static int upgrade_brake;
    static int upgrade_stab;

    static int cratesize;

	//POWERUPS
	static int powerup_freeze;
	static int powerup_boost;
	static int powerup_fill;

	//QUEST
	public static int quest;

	//OPTIONS
	public static float musicvol;
	public static float soundvol;

	//INFINITEMODE
	public static float infinite_dist;

	//WORLD
	public static int worldstars;
	public static int worldlevels;
		
	/// <summary>
	/// Static, so it outlives a scene and marks whether an instance has already been kept alive.
	/// </summary>
	private static bool created = false;

    public static int Currworld
    {
        get
        {
            currworld = PlayerPrefs.GetInt("CURRWORLD");
            return currworld;
        }
        set
        {
            currworld = value;
            PlayerPrefs.SetInt("CURRWORLD", value);
        }
    }

    public static int Currlvl{
        get{
            currlvl = PlayerPrefs.GetInt("CURRLEVEL");
            return currlvl;
        }
        set {
            currlvl = value;
            PlayerPrefs.SetInt("CURRLEVEL", value);
        }
    }//Lvl am Spielen

    /// <summary>
    /// Per-world value keyed on the currworld field: with world 2 the key is LVL_LAST2.
    /// </summary>
    public static int Lvllast{
        get {
            lvl_last = PlayerPrefs.GetInt("LVL_LAST"+currworld);
            return lvl_last;
        }
        set {
            lvl_last = value;
            PlayerPrefs.SetInt("LVL_LAST"+currworld, value);
        }
    }//Letzter Lvl wo man war

    public static int Lvlunlocked {
        get {
            lvl_unlocked = PlayerPrefs.GetInt("LVL_UNLOCKED"+currworld);
            return lvl_unlocked;
        }
        set {
            lvl_unlocked = value;
            PlayerPrefs.SetInt("LVL_UNLOCKED"+currworld, value);
        }
    }//Bis zu welchem Level man hochgeschalten hat

	public static int Worldunlocked{
		get{
			world_unlocked = PlayerPrefs.GetInt ("WORLD_UNLOCKED");
			return world_unlocked;
		}
		set{
			world_unlocked = value;
			PlayerPrefs.SetInt ("WORLD_UNLOCKED", value);
		}
	}

	public static int Currcar{
		get{
			currcar = PlayerPrefs.GetInt ("CURRCAR");
			return currcar;
		}
		set{
			currcar = value;
			PlayerPrefs.SetInt ("CURRCAR", value);
		}
	}

	public static int Carunlocked{
		get{
			carunlocked = PlayerPrefs.GetInt ("CAR_UNLOCKED");
			return carunlocked;
		}
		set{
			carunlocked = value;
			PlayerPrefs.SetInt ("CAR_UNLOCKED", value);
		}
	}

	/// <summary>
	/// Current skin and unlocked skin count are stored per car; RewardChest writes the
	/// CAR_SKINUNLOCKED keys directly with its own car number.
	/// </summary>
	public static int Currskin
    {
			get{
				currskin = PlayerPrefs.GetInt ("CAR_SKIN"+currcar);
				return currskin;
			}
			set{
				currskin = value;
				PlayerPrefs.SetInt ("CAR_SKIN"+currcar, value);
			}
    }

	public static int Skinunlocked
    {
			get{
				skinunlocked = PlayerPrefs.GetInt ("CAR_SKINUNLOCKED"+currcar);
				return skinunlocked;
			}
			set{
				skinunlocked = value;
				PlayerPrefs.SetInt ("CAR_SKINUNLOCKED"+currcar, value);
			}
    }

	public static int Carlevel{
		get{
			carlevel = PlayerPrefs.GetInt ("CAR_LVL"+currcar);
			return carlevel;
		}
		set{
			carlevel = value;
			PlayerPrefs.SetInt ("CAR_LVL"+currcar, value);
		}
	}

	public static int Stars{
		get{
			stars = PlayerPrefs.GetInt ("STARS");
			return stars;
		}
		set{
			stars = value;
			PlayerPrefs.SetInt ("STARS", value);
		}
	}

    public static int Caps
    {
        get
        {
            caps = PlayerPrefs.GetInt("CAPS");
            return caps;
        }
        set
        {
            caps = value;
            PlayerPrefs.SetInt("CAPS", value);
        }
    }

    /// <summary>
    /// Key example: world 2, level 5 gives STAR12_5.
    /// </summary>
    public static int Star1{
        get {
            star1 = PlayerPrefs.GetInt("STAR1"+currworld+"_"+currlvl);
            return star1;
        }
        set {
            star1 = value;
            PlayerPrefs.SetInt("STAR1"+currworld+"_"+currlvl, value);
        }
    }
    public static int Star2
    {
        get {
            star2 = PlayerPrefs.GetInt("STAR2"+currworld+"_"+currlvl);
            return star2;
        }
        set {
            star2 = value;
            PlayerPrefs.SetInt("STAR2"+currworld+"_"+currlvl, value);
        }
    }
    public static int Star3
    {
        get {
            star3 = PlayerPrefs.GetInt("STAR3"+currworld+"_"+currlvl);
            return star3;
        }
        set {
            star3 = value;
            PlayerPrefs.SetInt("STAR3"+currworld+"_"+currlvl, value);
        }
    }

    /// <summary>
    /// With a stored best of 7, setting 9 makes the best 9; setting 4 leaves it at 7.
    /// </summary>
    public static int Maxbottles
    {
        get {
            maxbottles = PlayerPrefs.GetInt("MAXBOTTLES");
            return maxbottles;
        }
        set {
            maxbottles = value;
            // This compares against the stored best value, so it only raises the best value, never
            // lowers it.
            if (maxbottles > Maxmaxbottles)
            {
               Maxmaxbottles = maxbottles;
            }

            PlayerPrefs.SetInt("MAXBOTTLES", value);

        }
    }

    public static int Maxmaxbottles
    {
        get
        {
            maxmaxbottles = PlayerPrefs.GetInt("MAXMAXBOTTLES");
            return maxmaxbottles;
        }
        set
        {
            maxmaxbottles = value;
            PlayerPrefs.SetInt("MAXMAXBOTTLES", value);
        }
    }

	public static int Upgrade_speed{
		get {
			upgrade_speed = PlayerPrefs.GetInt("UPGRADE_SPEED"+currcar);
				return upgrade_speed;
		}
		set {
			upgrade_speed = value;
			PlayerPrefs.SetInt("UPGRADE_SPEED"+currcar, value);
		}
	}

	public static int Upgrade_rot{
		get {
			upgrade_rot = PlayerPrefs.GetInt("UPGRADE_ROT"+currcar);
			return upgrade_rot;
		}
		set {
			upgrade_rot = value;
			PlayerPrefs.SetInt("UPGRADE_ROT"+currcar, value);
		}
	}

	public static int Upgrade_brake{
		get {
			upgrade_brake = PlayerPrefs.GetInt("UPGRADE_BRAKE"+currcar);
			return upgrade_brake;
		}
		set {
			upgrade_brake = value;
			PlayerPrefs.SetInt("UPGRADE_BRAKE"+currcar, value);
		}
	}

    public static int Upgrade_stab
    {
        get
        {
            upgrade_stab = PlayerPrefs.GetInt("UPGRADE_STAB" + currcar);
            return upgrade_stab;
        }
        set
        {
            upgrade_stab = value;
            PlayerPrefs.SetInt("UPGRADE_STAB" + currcar, value);
        }
    }

    /// <summary>
    /// Per-car index of the crate child that Powerups reads and replaces.
    /// </summary>
    public static int Cratesize {
        get
        {
            cratesize = PlayerPrefs.GetInt("CAR_CRATE" + currcar);
            return cratesize;
        }
        set
        {
            cratesize = value;
            PlayerPrefs.SetInt("CAR_CRATE" + currcar, value);
        }
    }

	/// <summary>
	/// Power-up counts use fixed keys, so they are shared across all cars and worlds.
	/// </summary>
	public static int Powerup_freeze{
		get {
			powerup_freeze = PlayerPrefs.GetInt("POWERUP_FREEZE");
			return powerup_freeze;
		}
		set {
			powerup_freeze = value;
			PlayerPrefs.SetInt("POWERUP_FREEZE", value);
		}
	}

	public static int Powerup_boost{
		get {
			powerup_boost = PlayerPrefs.GetInt("POWERUP_BOOST");
			return powerup_boost;
		}
		set {
			powerup_boost = value;
			PlayerPrefs.SetInt("POWERUP_BOOST", value);
		}
	}

	public static int Powerup_fill{
		get {
			powerup_fill = PlayerPrefs.GetInt("POWERUP_FILL");
			return powerup_fill;
		}
		set {
			powerup_fill = value;
			PlayerPrefs.SetInt("POWERUP_FILL", value);
		}
	}

	public static int Quest{
		get {
			powerup_fill = PlayerPrefs.GetInt("QUEST");
			return powerup_fill;
		}
		set {
			powerup_fill = value;
			PlayerPrefs.SetInt("QUEST", value);
		}
	}

	public static float Musicvol{
		get {
			musicvol = PlayerPrefs.GetFloat("MUSICVOL");
			return musicvol;
		}
		set {
			musicvol = value;
			PlayerPrefs.SetFloat("MUSICVOL", value);
		}
	}
	public static float Soundvol{
		get {
			soundvol = PlayerPrefs.GetFloat("SOUNDVOL");
			return soundvol;
		}
		set {
			soundvol = value;
			PlayerPrefs.SetFloat("SOUNDVOL", value);
		}
	}

	/// <summary>
	/// These three keys read the Currworld property itself, so they make a fresh PlayerPrefs read
	/// and need no prior refresh.
	/// </summary>
	public static float InfiniteDist{
		get {
			infinite_dist = PlayerPrefs.GetFloat("INFINITE_DIST"+Currworld);
			return infinite_dist;
		}
		set {
			infinite_dist = value;
			PlayerPrefs.SetFloat("INFINITE_DIST"+Currworld, value);
		}
	}

	public static int Worldstars{
		get {
			worldstars = PlayerPrefs.GetInt("WORLDSTARS"+Currworld);
			return worldstars;
		}
		set {
			worldstars = value;
			PlayerPrefs.SetInt("WORLDSTARS"+Currworld, value);
		}
	}

	public static int Worldlevels{
		get {
			worldlevels = PlayerPrefs.GetInt("WORLDLEVELS"+Currworld);
			return worldlevels;
		}
		set {
			worldlevels = value;
			PlayerPrefs.SetInt("WORLDLEVELS"+Currworld, value);
		}
	}

	#endregion

	#region Constructor

	// Use this for initialization
	void Awake(){
        if (!created)
        {
            // Only the first instance is kept alive; the defaults below still run in every Awake.
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }

        // Lvlunlocked builds its key with the cached currworld field, so the saved world is read
        // first.
        currworld = Currworld;
        // Ensures at least level 1 is unlocked in the current world.
        if (Lvlunlocked <= 0) {
            Lvlunlocked = 1;
        }

		// A missing key reads as 0, so a car number of 0 or less marks a first run.
		if (Currcar <= 0) {
			// Currworld is set first so the currworld field, and with it the LVL_LAST and
			// LVL_UNLOCKED keys below, refer to world 1.
			Currworld = 1;
			Lvllast = 1;
			Lvlunlocked = 1;

            Maxbottles = 1;
            Maxmaxbottles = 1;

			// Currcar is set before Cratesize and Skinunlocked so their keys use car 1.
			Currcar = 1;
			Carunlocked = 1;
            Cratesize = 0;
            Skinunlocked = 0;

			Musicvol = 0.2f;
			Soundvol = 1f;

			// Writes the first-run defaults to disk at once.
			PlayerPrefs.Save();
		}

		// Music volume is capped at 0.2 every time Awake runs.
		if (Musicvol > 0.2f) {
			Musicvol = 0.2f;
		}
    }

    // Update is called once per frame
    void Update () {
        
	}

	// Use this for initialization
	void Start () {
		
	}

	#endregion

	#region Functionality

	#endregion

}
