// Stand-in for the BlurEffect image effect, written from the game's calls: a component added to and
// removed from a camera's object; nothing is blurred.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
