/*
 * Names the three axes X, Y and Z as a serializable enum.
 */
using System;
using UnityEngine;

[Serializable]
public enum ConstraintAxis
{
	X,
	Y,
	Z
}
