/*
 * Casts a ray forward from this transform every frame and broadcasts static select and deselect
 * events when the hit object changes. It also toggles the Selectionnable outline. The HUD and
 * PlayerAction listen to these events.
 */
using UnityEngine;

public class MouseRaycast : MonoBehaviour
{

    public delegate void SelectObject(Selectionnable selectionnable, float distance);
    public delegate void DeSelectObject();

    public static event SelectObject OnSelectObject;
    public static event DeSelectObject OnDeSelectObject;

    public float raycastDistance = 4f;
    public LayerMask raycastLayer;

    private GameObject previous = null;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, raycastDistance, raycastLayer))
        {
            GameObject go = hit.collider.gameObject;
            // Events fire only on a change. Moving straight from one object to another sends a
            // deselect for the old one and then a select for the new one.
            if (previous != go)
            {
                if (previous != null)
                {
                    DeSelect(previous.GetComponent<Selectionnable>());
                }
                previous = go;
                Select(go.GetComponent<Selectionnable>(), hit.distance);
            }
        }
        else
        {
            // ReferenceEquals catches a previous object that has been destroyed, which Unity's ==
            // reports as null. In that case null is passed instead of calling GetComponent on the
            // destroyed object.
            if (!ReferenceEquals(previous, null))
            {
                DeSelect(previous != null ? previous.GetComponent<Selectionnable>() : null);
                previous = null;
            }
        }
    }

    private void Select(Selectionnable selectionnable, float distance)
    {
        selectionnable.SetSelected(true);

        // Broadcast Event
        if (OnSelectObject != null) {
            OnSelectObject(selectionnable, distance);
        }
    }

    private void DeSelect(Selectionnable selectionnable)
    {
        if (selectionnable != null) {
            selectionnable.SetSelected(false);
        }

        // Broadcast Event
        if (OnDeSelectObject != null) {
            OnDeSelectObject();
        }
    }
}
