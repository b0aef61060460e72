/*
 * Empty component, listed under NGUI/Examples in Unity's Add Component menu.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Drag & Drop Container")]
public class DragDropContainer : MonoBehaviour
{

}
