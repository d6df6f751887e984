/*
 * Drives the in-game HUD. It shows one contextual icon for whatever object the mouse ray selects
 * and hides it on deselect or collection. Each frame it slides the player and cart markers along a
 * progress bar according to distances that LandslideComponent reports through the setters.
 * Subscriptions are made in Start and removed in OnDestroy because the events are static.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudComponent : MonoBehaviour
{
    [Header("Constants")]
    public Image pickaxe;
    public Image getIn;
    public Image getOut;
    public Image speed;
    public Image pointer;
    public GameObject coalMissing;
    public RectTransform landslideIcon;
    public RectTransform playerIcon;
    public RectTransform cartIcon;
    public RectTransform progressBar;

    [Header("Settings")]
    private float maxDistance = 600;

    /// <summary>
    /// A large start value keeps the markers at the clamped right end until the first report.
    /// </summary>
    private float targetPlayerDistance = 1000f;
    private float targetCartDistance = 1000f;

    void Start()
    {
        HideContextualIcon();

        MouseRaycast.OnSelectObject += OnSelectObject;
        MouseRaycast.OnDeSelectObject += OnDeSelect;
        Resource.OnCollectResource += OnCollectResource;
    }

    void Update() {
        RefreshProgressIconPosition(playerIcon, targetPlayerDistance);
        RefreshProgressIconPosition(cartIcon, targetCartDistance);
    }

    private void RefreshProgressIconPosition(RectTransform icon, float distance) {
        // Maps distance to an x position centred on the bar. For a 400-wide bar and a distance of
        // 302: 400*300/600 = 200, which is within [0, 380], minus 200 gives 0, the centre. A
        // distance of 1000 clamps to 380 and gives 180.
        var targetPosition = Mathf.Clamp(progressBar.rect.width * (distance - 2f) / maxDistance, 0f, progressBar.rect.width * 0.95f) - progressBar.rect.width / 2;
        // Each frame the marker covers one tenth of the remaining gap, so it eases in rather than
        // jumping.
        icon.localPosition = new Vector3(
            icon.localPosition.x + (1f / 10f) * (targetPosition - icon.localPosition.x)
            , icon.localPosition.y
            , icon.localPosition.z
        );
    }

    void OnDestroy() {
        MouseRaycast.OnSelectObject -= OnSelectObject;
        MouseRaycast.OnDeSelectObject -= OnDeSelect;
        Resource.OnCollectResource -= OnCollectResource;
    }

    /// <summary>
    /// Turns on exactly one image; NONE shows the plain pointer.
    /// </summary>
    public void ShowContextualIcon(HudContextualIcon icon) {
        pickaxe.gameObject.SetActive(icon == HudContextualIcon.PICKAXE);
        getIn.gameObject.SetActive(icon == HudContextualIcon.GET_IN);
        getOut.gameObject.SetActive(icon == HudContextualIcon.GET_OUT);
        speed.gameObject.SetActive(icon == HudContextualIcon.SPEED);
        coalMissing.gameObject.SetActive(icon == HudContextualIcon.COAL_MISSING);
        pointer.gameObject.SetActive(icon == HudContextualIcon.NONE);
    }

    public void HideContextualIcon() {
        ShowContextualIcon(HudContextualIcon.NONE);
    }

    public void SetPlayerDistance(float distance) {
        targetPlayerDistance = distance;
    }

    internal void SetCartDistance(float distance) {
        targetCartDistance = distance;
    }

    // Event Actions

    private void OnSelectObject(Selectionnable selectionnable, float distance) {
        // Checked in this order, so only the first matching component picks the icon; an object
        // with none of them leaves the current icon as it is.
        if (selectionnable.GetComponent<Resource>() != null) {
            ShowContextualIcon(HudContextualIcon.PICKAXE);
        }
        else if (selectionnable.GetComponent<EnterCartComponent>() != null) {
            ShowContextualIcon(HudContextualIcon.GET_IN);
        }
        else if (selectionnable.GetComponent<LeaveCartComponent>() != null) {
            ShowContextualIcon(HudContextualIcon.GET_OUT);
        }
        else if (selectionnable.GetComponent<SpeedControler>() != null) {
            ShowContextualIcon(HudContextualIcon.SPEED);
        }
    }

    private void OnDeSelect() {
        HideContextualIcon();
    }

    private void OnCollectResource(ResourceData resource) {
        OnDeSelect();
    }
}
