/*
 * Distinguishes a single-player game from a two-player game, as serializable values.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public enum MODE_TYPE
{
	SINGLE_PLAYER,
	TWO_PLAYER,
}
