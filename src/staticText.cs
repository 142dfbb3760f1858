/*
 * Copies the shared static string into this object's GUIText every frame, so any script can set
 * the label.
 */
using System;
using UnityEngine;

[Serializable]
public class staticText : MonoBehaviour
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
