/*
 * Declares three enums; the first two are serializable so their values can be stored in Unity
 * fields and assets.
 */
using UnityEngine;
using System;

[Serializable]
public enum SETS_TYPE
{
	NONE = 0,
	BED,
	GROUND,
	OBJECT,
	FRAME1,
	FRAME2,
	WALL,
	DRESSER,
	CARPET,
	LAMP,
	/// <summary>
	/// COUNT is 10 here because NONE takes value 0 and is counted with the nine slots after it.
	/// </summary>
	COUNT,
}

[Serializable]
public enum SETS_GROUP
{
	NONE = 0,
	DEFAULT,
	FARM,
	PIRATE,
	SPACE,
	SEA,
	MONTH12_DECEMBER,
	MONTH01_JANUARY,
	MONTH02_FEBRUARY,
	MONTH03_MARCH,
	MONTH04_APRIL,
	MONTH05_MAY,
	MONTH06_JUNE,
	MONTH07_JULY,
	MONTH08_AUGUST,
	MONTH09_SEPTEMBER,
	MONTH10_OCTOBER,
	MONTH11_NOVEMBER,
	EGYPT,
	NOEL,
	COUNT,
}

public enum SPRITE_BULLE
{
	BULLE_0_HUNGRY = 0,
	BULLE_1_TIRED,
	BULLE_2_LEWD,
	BULLE_3_LIFE,
	BULLE_4_NOSPACE,
	BULLE_5_CANDY,
	BULLE_6_HEART,
	BULLE_7_SICK,
	BULLE_8_INVERSO,
	BULLE_9_SOAP,
	BULLE_10_WHITE,

	/// <summary>
	/// The indexed bubbles run 0 to 10, so BULLE_NONE is 11 and OK is 12.
	/// </summary>
	BULLE_NONE,  // SPRITE, not associated to bullIndex
	OK,
}
