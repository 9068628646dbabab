// The AchivmentScene scene: what the Unity scene holds.
using UnityEngine;
using UnityEngine.UI;

public static class AchivmentScene
{
	/// <summary>
	/// Build gives an AchimentScreenHandler every object it uses: three animator controllers, an
	/// unlock sound, a grid of achievement slots, a back button and the two credits objects.
	/// </summary>
	public static void Build()
	{
		GameObject canvas = Ui.Rect("Canvas");
		AchimentScreenHandler handler = Ui.Go("AchimentScreenHandler").AddComponent<AchimentScreenHandler>();
		handler.sparkelAnim = Ui.Anim("sparkelAnim", 1);
		handler.scaleUp = Ui.Anim("scaleUp", scale: Vector3.one);
		handler.scaleDown = Ui.Anim("scaleDown", scale: Vector3.zero);
		handler.achivAnimSound = Ui.Audio("AchivAnimSound", handler.gameObject, Ui.Clip("achivUnlock", 1.5f));

		// One achievement per stage.
		GameObject grid = Ui.Rect("Achievements", canvas);
		// The array's length sets how many slots the loop makes. Each slot is an Image named
		// Achievement1 to Achievement12 under the grid, with an Animator added to it.
		handler.achivementContainer = new GameObject[12];
		for (int i = 0; i < handler.achivementContainer.Length; i++)
		{
			handler.achivementContainer[i] = Ui.Add<Image>("Achievement" + (i + 1), grid).gameObject;
			handler.achivementContainer[i].AddComponent<Animator>();
		}
		handler.backButton = Ui.Button("BackClick", canvas, handler.BackClick).gameObject;

		// The credits, hidden until the last stage's achievement: a scrolling text and the way out.
		handler.creditsTrans = Ui.Rect("CreditsTrans", canvas);
		handler.creditsTrans.AddComponent<Image>();
		// Inactive objects fail Commands.OnScreen, so show does not list the credits and click
		// cannot reach them until the handler activates them.
		handler.creditsTrans.SetActive(false);
		handler.credits = Ui.Panel("Credits", canvas);
		handler.credits.AddComponent<Image>();
		Text scroll = Ui.Text("CreditsText", handler.credits, "Credits");
		((RectTransform)scroll.transform).sizeDelta = new Vector2(600, 1200);
		scroll.gameObject.AddComponent<AutoScroll>().speed = 2;
		Ui.Button("closeAndGomain", handler.credits, handler.closeAndGomain);
		// Both credits objects are built first and then deactivated, so Build ends with neither of
		// them showing.
		handler.credits.SetActive(false);
	}
}
