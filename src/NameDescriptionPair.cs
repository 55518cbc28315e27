/*
 * Serializable name with a multi-line description text.
 */
using System;
using UnityEngine;

[Serializable]
public class NameDescriptionPair
{
	public string name;
	[TextArea]
	public string description;

	public NameDescriptionPair()
	{ }
}
