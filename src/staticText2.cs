/*
 * Same per-frame copy as staticText, but from its own static string, so the two labels stay
 * independent.
 */
using System;
using UnityEngine;

[Serializable]
public class staticText2 : MonoBehaviour
{
	[NonSerialized]
	public static string text;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.guiText.text = text;
	}

	public virtual void Main()
	{
	}
}
