// Stand-in for the UIToolkit plug-in's IPositionable and ITouchable, written from the game's calls:
// what the positioning helpers and the touch handling work on.
using UnityEngine;

public interface IPositionable
{
	float width { get; }
	float height { get; }
	Vector3 position { get; set; }
}

public interface ITouchable
{
	bool hidden { get; set; }
}
