/*
 * Lists the two hand settings, right and left, as serializable values.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public enum HAND_MODE
{
	Right,
	Left,
}
