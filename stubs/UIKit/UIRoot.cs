// Stand-in for NGUI's UIRoot: marks the top of a UI tree (a widget's `root`).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
