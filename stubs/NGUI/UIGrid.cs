// Stand-in for NGUI's UIGrid: the parent that lays out the carousel's items (no layout here).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
