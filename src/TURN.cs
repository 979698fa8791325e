using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

/// <summary>
/// Whose turn it is. PLAYER_1 = 0 and PLAYER_2 = 1.
/// </summary>
[Serializable]
public enum TURN
{
	PLAYER_1,
	PLAYER_2,
}
