/*
 * Lists the playable game modes, with eight-ball, UK eight-ball, nine-ball and challenge.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public enum GAME_MODE
{
	EIGHT_BALL,
	UK_EIGHT_BALL,
	NINE_BALL,
	CHALLENGE,
}
