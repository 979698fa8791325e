/*
 * Names the two ball groups, solid and striped, as serializable values.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public enum BALLS
{
	SOLID,
	STRIPES,
}
