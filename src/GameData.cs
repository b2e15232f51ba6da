/*
 * Holds the game's shared settings as public static fields: PlayerPrefs key strings, numeric ids
 * for controls, platforms, modes and levels, scene names, link strings, and price and stat tables.
 * Code elsewhere reads them by class name, as BGMManager does with PREFS_MUSIC_STATE, so renaming
 * a key string leaves values saved under the old key unread.
 */
using UnityEngine;

public class GameData : MonoBehaviour 
{
	//PREFS DATA
	public static string PREFS_IS_FIRST_TIME = "PREFS_IS_FIRST_TIME";
	/// <summary>
	/// The music and sound managers read these with default 1 and treat only 1 as on, so any other
	/// stored value mutes playback.
	/// </summary>
	public static string PREFS_MUSIC_STATE = "PREFS_MUSIC_STATE";
	public static string PREFS_SOUND_STATE = "PREFS_SOUND_STATE";
	public static string PREFS_IS_RATED = "PREFS_IS_RATED";

	public static string PREFS_PLAYER_CONTROL_SIMUL	= "PREFS_PLAYER_CONTROL_SIMUL";
	public static string PREFS_PLAYER_CONTROL_INF = "PREFS_PLAYER_CONTROL_INF";
	/// <summary>
	/// Control scheme ids, numbered from 1.
	/// </summary>
	public static int CONTROL_TILT_ID = 1;
	public static int CONTROL_TOUCH_ID = 2;
	public static int CONTROL_STEERWHEEL_ID = 3;

	//APP CONFIG
	public static int PLATFORM_ANDROID = 1;
	public static int PLATFORM_IOS = 2;
	public static int PLATFORM_WP8 = 3;
	
	public static string gamename = "";

	public static string androidRatingURL = "market://details?id=com.examplegames.speedmotorider";
	public static string iOSRatingURL = "";
	public static string wp8RatingURL = "";

	public static string fbURL = "https://www.facebook.com/examplestudio/";
	public static string twitterURL = "https://twitter.com/ExampleStudio/";
	public static string moreGamesUrl = "";

	/// <summary>
	/// Scene loading takes these names as strings, so each must match its scene's name exactly.
	/// </summary>
	public static string SCENE_LOADING_GAMEMODE = "SceneLoadingGameMode";
	public static string SCENE_HOME = "SceneHome";
	public static string SCENE_ENVI = "SceneEnvi";
	
	public static string SCENE_GARAGE = "SceneGarage";
	public static string SCENE_GARAGE_LOADER = "SceneLoadingGarage";
	public static string SCENE_CHALLENGES = "SceneChallenges";
	
	public static string SCENE_LOADING_LEVEL = "SceneLoading";
	public static string SCENE_HIGHWAY1 = "SceneHighway1";
	public static string SCENE_HIGHWAY2 = "SceneHighway2";
	
	public static string PREFS_GAME_MODE = "PREFS_GAME_MODE";
	
	/// <summary>
	/// Game mode ids; NO_OF_GAMEMODES below is a literal 2 and has to be kept equal to the number
	/// of these ids by hand.
	/// </summary>
	public static int MODE_TRAFFIC_RACE = 1;
	public static int MODE_CHALLENGES = 2;

	public static string PREFS_LEVEL_MODE = "PREFS_LEVEL_MODE";

	/// <summary>
	/// Level mode ids 1 to 4.
	/// </summary>
	public static int LEVEL_ONEWAY = 1;
	public static int LEVEL_TWOWAY = 2;
	public static int LEVEL_TIMETRAIL = 3;
	public static int LEVEL_FREERIDE = 4;
	
	public static int NO_OF_GAMEMODES = 2;
	public static int NO_OF_VEH_COLORS = 4;

	/// <summary>
	/// Challenge level ids run from 11 to 20, so they never collide with the level mode ids 1 to 4.
	/// </summary>
	public static int LEVEL_CH1 = 11;
	public static int LEVEL_CH2 = 12;
	public static int LEVEL_CH3 = 13;
	public static int LEVEL_CH4 = 14;
	public static int LEVEL_CH5 = 15;
	public static int LEVEL_CH6 = 16;
	public static int LEVEL_CH7 = 17;
	public static int LEVEL_CH8 = 18;
	public static int LEVEL_CH9 = 19;
	public static int LEVEL_CH10 = 20;
	
	public static string PREFS_IS_GARAGE_DONE = "PREFS_IS_GARAGE_DONE";

	public static string PREFS_VEH_UNLOCKEDSTATUS = "PREFS_VEH_UNLOCKEDSTATUS";
	public static string PREFS_VEH_DECAL_UNLOCKSTATUS = "PREFS_VEH_DECAL_UNLOCKSTATUS";
	public static string PREFS_VEH_HORN_UNLOCKSTATUS = "PREFS_VEH_HORN_UNLOCKSTATUS";

	public static string PREFS_ENVI_UNLOCKEDSTATUS = "PREFS_ENVI_UNLOCKEDSTATUS";
	
	public static string PREFS_CHALLENGES_UNLOCKEDSTATUS = "PREFS_CHALLENGES_UNLOCKEDSTATUS";
	
	public static string PREFS_DIR_UNLOCKEDSTATUS = "PREFS_DIR_UNLOCKEDSTATUS";
	public static string PREFS_WEATHER_UNLOCKEDSTATUS = "PREFS_WEATHER_UNLOCKEDSTATUS";

	//upgrades
	public static string PREFS_VEH_SPEED = "PREFS_VEH_SPEED";
	public static string PREFS_VEH_POWER = "PREFS_VEH_POWER";
	public static string PREFS_VEH_HANDLING = "PREFS_VEH_HANDLING";
	public static string PREFS_VEH_BRAKE = "PREFS_VEH_BRAKE";

	public static string PREFS_LAST_USED_DECAL = "PREFS_LAST_USED_DECAL";
	public static string PREFS_VEH_CURDECAL = "PREFS_VEH_CURDECAL";
	public static string PREFS_VEH_CURHORN = "PREFS_VEH_CURHORN";
	
	public static string PREFS_ENVI_CUR_WEATHER = "PREFS_ENVI_CUR_WEATHER";
	public static string PREFS_CHAL_CUR_DIR = "PREFS_CHAL_CUR_DIR";

	/// <summary>
	/// Every price table here except UPGRADES_PRICE starts with 0 at index 0, so the first item of
	/// each kind costs nothing.
	/// </summary>
	public static int[] ENVI_PRICE = {0, 25000, 50000};
	
	/// <summary>
	/// Twelve entries in three identical groups of 0, 5000, 7500 and 10000; ENVI_PRICE also has
	/// three entries.
	/// </summary>
	public static int[] WEATHER_PRICE = {
		0, 5000, 7500, 10000,
		0, 5000, 7500, 10000,
		0, 5000, 7500, 10000}; 

	/// <summary>
	/// Four entries, the same length as CHALLENGES_NAMES, with only the last at 1000; adding a
	/// challenge name does not extend this table.
	/// </summary>
	public static int[] CHALLENGES_PRICE = {0, 0, 0, 1000};
	/// <summary>
	/// Eight entries alternating 0 and 5000, which is NO_OF_CHALLENGES (4) times the two
	/// DIRECTION_NAMES.
	/// </summary>
	public static int[] DIR_PRICE = {0, 5000, 0, 5000, 0, 5000, 0, 5000}; 

	/// <summary>
	/// Both decal tables have five entries; the bonus rises 5 points per step, so index 3 costs
	/// 7500 and gives 15 percent.
	/// </summary>
	public static int[] DECAL_PRICE = {0, 2500, 5000, 7500, 10000};
	public static float[] DECAL_BONUS_PERCENT = {0f, 5f, 10f, 15f, 20f};

	public static int[] HORN_PRICE = {0, 1500};

	/// <summary>
	/// Six prices, one fewer entry than each MAX_ table below.
	/// </summary>
	public static int[] UPGRADES_PRICE = {500, 1000, 1500, 2000, 2500, 3000};

	/// <summary>
	/// Each MAX_ table below rises by exactly this step of 5 between neighbouring entries.
	/// </summary>
	public static int UPGRADE_VAL = 5;

	/// <summary>
	/// Seven values each: speed and power span 45 to 75, brake 50 to 80 and handling 55 to 85.
	/// </summary>
	public static int[] MAX_SPEED = {45, 50, 55, 60, 65, 70, 75};
	public static int[] MAX_POWER = {45, 50, 55, 60, 65, 70, 75};
	public static int[] MAX_BRAKE = {50, 55, 60, 65, 70, 75, 80};
	public static int[] MAX_HANDLING = {55, 60, 65, 70, 75, 80, 85};

	public static string[] CHALLENGES_NAMES = {"ENDLESS", "TIMER", "FREE RIDE", "ZOMBIE ATTACK"};
	public static string[] DIRECTION_NAMES = {"ONE-WAY", "TWO-WAY"};
	/// <summary>
	/// Taken from the array's length at type initialization, so it must stay after
	/// CHALLENGES_NAMES; static fields initialize in textual order, and placed earlier it would
	/// read a null array.
	/// </summary>
	public static int NO_OF_CHALLENGES = CHALLENGES_NAMES.Length;

	//ACHIEVEMENTS
	public static string PREFS_PLAYED_CNT = "PREFS_PLAYED_CNT";
	
	public static string PREFS_RACINGECU_STATUS = "PREFS_RACINGECU_STATUS";
	public static string PREFS_CUSTOMEXHAUST_STATUS = "PREFS_CUSTOMEXHAUST_STATUS";
	public static string PREFS_FOGLAMP_STATUS = "PREFS_FOGLAMP_STATUS";
	public static string PREFS_ABS_STATUS = "PREFS_ABS_STATUS";
	public static string PREFS_CROSSPLYTYRES_STATUS = "PREFS_CROSSPLYTYRES_STATUS";
	public static string PREFS_ARB_STATUS = "PREFS_ARB_STATUS";
	
	public static string PREFS_STAGES_SPEED = "PREFS_STAGES_SPEED";
	public static string PREFS_STAGES_POWER = "PREFS_STAGES_POWER";
	public static string PREFS_STAGES_BRAKE = "PREFS_STAGES_BRAKE";
	public static string PREFS_STAGES_HANDLING = "PREFS_STAGES_HANDLING";
	
	public static string PREFS_FB_LIKED = "PREFS_FB_LIKED";
	public static string PREFS_TWITTER_FOLLOWED = "PREFS_TWITTER_FOLLOWED";
	
	public static string PREFS_APP1_INSTALLED = "PREFS_APP1_INSTALLED";
	public static string PREFS_APP2_INSTALLED = "PREFS_APP2_INSTALLED";
	public static string PREFS_APP3_INSTALLED = "PREFS_APP3_INSTALLED";

	/// <summary>
	/// Three ids, matching the three PREFS_APP*_INSTALLED keys above by count.
	/// </summary>
	public static string[] appBundleIds = {"com.examplestudio.endlessrun24","com.samplelabs.realracingincar","com.examplestudio.tuktukhillclimbing"};
	
	//claimed cash coins for achievements
	public static string PREFS_ACH_CC1 = "PREFS_ACH_CC1";
	public static string PREFS_ACH_CC2 = "PREFS_ACH_CC2";
	public static string PREFS_ACH_CC3 = "PREFS_ACH_CC3";
	public static string PREFS_ACH_CC4 = "PREFS_ACH_CC4";
	
	//Iap
	public static string PREFS_IAP_REMADS = "PREFS_IAP_REMADS";

	public static string PREFS_IAP_DBLCASH = "PREFS_IAP_DBLCASH";
	public static string PREFS_IAP_500k_CASH = "PREFS_IAP_500k_CASH";
	public static string PREFS_IAP_50_COINS = "PREFS_IAP_50_COINS";
	public static string PREFS_IAP_200_COINS = "PREFS_IAP_200_COINS";
	public static string PREFS_IAP_500_COINS = "PREFS_IAP_500_COINS";
	public static string PREFS_IAP_UNLOCKALLVEHS = "PREFS_IAP_UNLOCKALLVEHS";
	public static string PREFS_IAP_STARTERPACK = "PREFS_IAP_STARTERPACK";
	public static string PREFS_IS_PURCHASEDONEONCE = "PREFS_IS_PURCHASEDONEONCE";

	//garage count
	public static string PREFS_GARAGE_ENTRYCOUNT = "PREFS_GARAGE_ENTRYCOUNT";

	//TOPSCORES
	public static string PREFS_TOPSCORE_SINGLERACE = "PREFS_TOPSCORE_SINGLERACE";
	/// <summary>
	/// Top score and close-call keys each come in a single-race and an overall pair.
	/// </summary>
	public static string PREFS_TOPSCORE_OVERALLRACE = "PREFS_TOPSCORE_OVERALLRACE";

	public static string PREFS_TOPCLOSECALLS_SINGLERACE = "PREFS_TOPCLOSECALLS_SINGLERACE";
	public static string PREFS_TOPCLOSECALLS_OVERALLRACE = "PREFS_TOPCLOSECALLS_OVERALLRACE";
}
