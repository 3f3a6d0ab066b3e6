/// <summary>
/// Declares six enums for cat attributes and states. Four of them put INVALID at 1000, far past
/// COUNT, so it cannot clash with a real index. CAT_ZONE and CAT_STATE place INVALID right after
/// COUNT, at COUNT + 1. In CAT_SHAPE, SQUARE lies below COUNT while LEGENDARY lies above it, which
/// makes INVALID equal to COUNT + 2 (11).
/// </summary>
public enum CAT_COLOR
{
	SNOW_QUEEN = 0,
	SHADOW_STONE,
	GOLDEN_PEACH,
	YELLOW_BANANA,
	COCOA_SPICE,
	GREY_MIST,
	ROXY_ORANGEADE,
	MIDNIGHT_PLUM,
	SPLASH_BLUE,
	SWEET_BLUSH,
	SUNNY_LEMON,
	OCEAN_CYAN,
	TANGY_RED,
	FRESH_LEAF,
	RIPE_BLUE,
	PINK_PULSE,
	LIME_GLOW,
	VIVID_VIOLET,
	SUSPICIOUS_DISH,
	BLACK,
	COUNT,
	INVALID = 1000
}

public enum CAT_SHAPE 
{
	NONE = 0,
	RAYURES,
	DALMATIEN,
	RIZ,
	LEOPARD,
	GIRAFE,
	VACHE,
	ZEBRE,
	// SQUARE only for fusion, not in shop
	SQUARE,
	COUNT,
	LEGENDARY,
	INVALID,
}

public enum CAT_EYES_COLOR
{
	LIGHT_GREEN = 0,
	YELLOW,
	BROWN,
	DARK_BLUE,
	DARK_GREEN,
	LIGHT_BLUE,
	COUNT,
	INVALID = 1000,
}

public enum CAT_ZONE
{
	NONE = 0,
	ZONE01,
	ZONE02,
	ZONE03,
	ZONE04,
	ZONE05,
	ZONE06,
	ZONE07,
	COUNT,
	INVALID	/// not find
}

public enum CAT_STATE
{
	IDLE = 0,
	WALKING,
	SEDUCE,
	FUCK,
	EAT,
	TAKING,
	SLEEP,
	SHIT,
	PUKE,
	SIT,
	FORCE,
	SHOT,
	BUZZ,
	BEAUTY,
	GAME,
	READ,
	ANGE,
	POSE,
	MUTATION,
	DEAD,
	MENU,
	HIDE,
	COUNT,
	INVALID,
}

public enum CAT_LEGENDARY
{
	NONE =0,
	CHAMAN,
	KITSUNE,
	MANEKI,
	PATRICK,
	ARCANA,
	UNICRON,
	FEE,
	TANUKI,
	COUNT,
	INVALID = 1000
}

public enum CAT_TRUFFE_COLOR
{
	PINK = 0,
	DARKPINK,
	ORANGEPINK,
	ORANGE,
	LIGHTBROWN,
	BROWN,
	DARKGREY,
	BLACK,
	COUNT,
	INVALID = 1000
}
