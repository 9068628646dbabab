using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Pages through the stage screens, which are the children of content laid side by side
/// pageWidth apart. CurrentTarget is the page shown and the stage a level button loads.
/// </summary>
public class DragSnapper : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public static DragSnapper instance;
	public RectTransform content;
	public float pageWidth;
	public Button Previous;
	public Button Next;
	public int CurrentTarget;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		Previous.onClick.AddListener (() => SnapTo (CurrentTarget - 1));
		Next.onClick.AddListener (() => SnapTo (CurrentTarget + 1));
		SnapTo (CurrentTarget);
	}

	/// <summary>
	/// Shows that page (kept inside the first and last), hides the button that would leave them
	/// and selects the page's stage.
	/// </summary>
	void SnapTo (int page)
	{
		CurrentTarget = Mathf.Clamp (page, 0, content.childCount - 1);
		content.anchoredPosition = new Vector2 (-CurrentTarget * pageWidth, content.anchoredPosition.y);
		Previous.gameObject.SetActive (CurrentTarget > 0);
		Next.gameObject.SetActive (CurrentTarget < content.childCount - 1);
		LevelScreenManager.instance.stageSelected = CurrentTarget;
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
	}

	public void OnDrag (PointerEventData eventData)
	{
		content.anchoredPosition = new Vector2 (content.anchoredPosition.x + eventData.delta.x, content.anchoredPosition.y);
	}

	/// <summary>
	/// A drag that ends snaps to the nearest page.
	/// </summary>
	public void OnEndDrag (PointerEventData eventData)
	{
		SnapTo (Mathf.RoundToInt (-content.anchoredPosition.x / pageWidth));
	}
}
