/*
 * Lists the menu screens, from the main menu through settings, stats and about.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public enum CUR_SCREEN
{
	MAIN_MENU,
	MODE_TYPE_SELECT,
	ENTER_NAME,
	INDIVISUAL_CONTROL,
	SELECT_AVATAR,
	SETTINGS,
	GAME_CENTER,
	STATS,
	ABOUT,
}
