/*
 * Serializable named list of points, named "line" by default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;

[Serializable]
public class Line
{
	public List<Vector3> points;
	public string name = "line";
}
