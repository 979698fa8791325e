/*
 * Names four click areas: top, right, bottom and left.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public enum MOUSE_CLICK_AREA
{
	TOP,
	RIGHT,
	BOTTOM,
	LEFT,
}
