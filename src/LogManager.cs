/*
 * Shows a single message in the UI Text of the scene object named "Log".
 */
using UnityEngine;
using UnityEngine.UI;

public static class LogManager
{
	private static Text _logObject;
	private static Text logObject
	{
		get
		{
			if (null == _logObject)
			{	
				// Found once and cached; in a scene without that object this line throws.
				_logObject = GameObject.Find("Log").GetComponent<Text>();
			}
			return _logObject;
		}
	}

	private static string log
	{
		get
		{
			return logObject.text;
		}
		set
		{
			logObject.text = value;
		}
	}

	public static void Log(string data)
	{
		// Replaces the text instead of appending to it.
		log = data;
	}

	public static void Clear()
	{
		log = string.Empty;
	}
}
