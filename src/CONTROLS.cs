/*
 * Lists three control actions: setting power, swinging and dragging.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public enum CONTROLS
{
	SET_POWER,
	SWING,
	DRAG,
}
