/*
 * Writes values into Text components picked by index into TextItems. Numbers use their default
 * string conversion, and TimeSpans become clock text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UITextInputter : MonoBehaviour
{
	public Text[] TextItems = new Text[3];

	public void PutText(int _id, string _c)
	{
		TextItems[_id].text = _c;
	}

	public void PutText(int _id, int _c)
	{
		TextItems[_id].text = _c + string.Empty;
	}

	public void PutText(int _id, float _c)
	{
		TextItems[_id].text = _c + string.Empty;
	}

	public void PutText(int _id, long _c)
	{
		TextItems[_id].text = _c + string.Empty;
	}

	public void PutText(int _id, double _c)
	{
		TextItems[_id].text = _c + string.Empty;
	}

	public void PutText(int _id, TimeSpan _c, int format = 0)
	{
		string time = string.Empty;
		// Format 0 gives zero-padded hh:mm:ss from the Hours, Minutes and Seconds parts, which
		// drop whole days: 1 day 2:05:09 shows 02:05:09.
		if (format == 0)
		{
			if (_c.Hours >= 10)
			{
				time += _c.Hours;
			}
			else
			{
				time = time + "0" + _c.Hours;
			}
			if (_c.Minutes >= 10)
			{
				time = time + ":" + _c.Minutes;
			}
			else
			{
				time = time + ":0" + _c.Minutes;
			}
			if (_c.Seconds >= 10)
			{
				time = time + ":" + _c.Seconds;
			}
			else
			{
				time = time + ":0" + _c.Seconds;
			}
		}
		else if (format == 1)
		{
			// Format 1 gives hours and "h", plus a padded minute part only when minutes are
			// nonzero: 3:07 shows 3h:07m and 3:00 shows 3h. Other format values leave the text
			// empty.
			time += _c.Hours;
			time += "h";
			if (_c.Minutes > 0)
			{
				if (_c.Minutes >= 10)
				{
					time = time + ":" + _c.Minutes;
				}
				else
				{
					time = time + ":0" + _c.Minutes;
				}
				time += "m";
			}
		}
		TextItems[_id].text = time;
	}

	/// <summary>
	/// Same hh:mm:ss form as format 0, placed after the _ss prefix.
	/// </summary>
	public void PutText(int _id, string _ss, TimeSpan _c)
	{
		string time = string.Empty;
		if (_c.Hours >= 10)
		{
			time += _c.Hours;
		}
		else
		{
			time = time + "0" + _c.Hours;
		}
		if (_c.Minutes >= 10)
		{
			time = time + ":" + _c.Minutes;
		}
		else
		{
			time = time + ":0" + _c.Minutes;
		}
		if (_c.Seconds >= 10)
		{
			time = time + ":" + _c.Seconds;
		}
		else
		{
			time = time + ":0" + _c.Seconds;
		}
		TextItems[_id].text = _ss + time;
	}

	public void TextColor(int _id, Color _c)
	{
		TextItems[_id].color = _c;
	}

	public int GetLength()
	{
		return TextItems.Length;
	}

	public void SetEnable(int _id, bool _b)
	{
		TextItems[_id].gameObject.SetActive(_b);
	}
}
