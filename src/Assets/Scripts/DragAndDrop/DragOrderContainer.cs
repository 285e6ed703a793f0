using UnityEngine;

public class DragOrderContainer : MonoBehaviour
{
    /* Stores the object currently being dragged by the player so other DragOrderObjects can react to it being hovered over
     * This is a container for the list being reordered by the player
     */
    public GameObject objectBeingDragged { get; set; }

    void Awake()
    {
        objectBeingDragged = null;
    }
}
