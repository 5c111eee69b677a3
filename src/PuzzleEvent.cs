/*
 * Shared first-in, first-out queue of puzzle events, each stored as a Hash. Push adds an event to
 * the end and logs it unless its name is BrokePiece. Shift removes and returns the oldest event,
 * and Clear empties the queue. ShotLightning stores a mode in a static field and sets the player's
 * pause flag to false.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using Utils;

[Serializable]
public class PuzzleEvent
{

	[NonSerialized]
	public new static string shot_lightning = null;


	[NonSerialized]
	protected static List _queue = new List();

	public new static List queue
	{
		get	{ return _queue;		}
	}

	public new static void Clear()
	{
		_queue.Clear();
	}

	public new static void Push(Hash param)
	{
		if (!RuntimeServices.EqualityOperator(((Hashtable)param)["name"], "BrokePiece"))
		{
			UtilsModule.puts(new System.Text.StringBuilder("PuzzleEvent.Push(").Append(UtilsModule.Serialize(param)).Append(")").ToString());
		};
		_queue.Add(param);
	}

	public new static Hash Shift()
	{
		// Taking from index 0 keeps events in push order. On an empty queue this returns null
		// instead of throwing.
		if (_queue.Count > 0)
		{
			object head = _queue[0];
			if (!(head is Hash))
			{
				head = RuntimeServices.Coerce(head, typeof(Hash));
			};
			Hash result = (Hash)head;
			_queue.RemoveAt(0);
			return result;
		};
		return null;
	}

	public new static void ShotLightning(string mode)
	{
		shot_lightning = mode;
		Player.isPausing = false;
	}
}
