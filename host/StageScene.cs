// The StageScene scene: what the Unity scene holds.
using UnityEngine;
using UnityEngine.UI;

public static class StageScene
{
	public static void Build()
	{
		GameObject canvas = Ui.Rect("Canvas");
		LevelScreenManager manager = Ui.Go("LevelScreenManager").AddComponent<LevelScreenManager>();
		manager.buttonSound = Ui.Audio("ButtonSound", manager.gameObject, Ui.Clip("buttonClick", 0.2f));
		manager.popUpScaleUp = Ui.Anim("popUpScaleUp", scale: Vector3.one);
		manager.transFadeIn = Ui.Anim("transFadeIn", scale: Vector3.one);
		manager.LevelSparkleEffect = Ui.Anim("LevelSparkleEffect", 1);

		// The sparkle prefab that marks the current level.
		GameObject spark = Engine.Prefab("LevelSpark");
		spark.AddComponent<RectTransform>();
		spark.AddComponent<Image>();
		spark.AddComponent<Animator>().runtimeAnimatorController = manager.LevelSparkleEffect;
		manager.levelspark = spark;

		// The stage screens side by side in the paged view. Each: background, title, the 15 level
		// buttons (label, frame, 3 stars) and the lock overlay.
		GameObject stages = Ui.Rect("Stages", canvas);
		// Content holds the pages. DragSnapper moves it, and Commands.OnScreen adds its position
		// into each page's offset.
		RectTransform content = (RectTransform)Ui.Rect("Content", stages).transform;
		DragSnapper snapper = stages.AddComponent<DragSnapper>();
		snapper.content = content;
		// The page width also sets the mask's width and each page's x position.
		snapper.pageWidth = 1024;
		// The scroll view's mask shows one page.
		stages.AddComponent<RectMask2D>();
		((RectTransform)stages.transform).sizeDelta = new Vector2(snapper.pageWidth, 768);
		// There is one stage screen for each entry in Constants.stageName.
		manager.levelScreen = new GameObject[Constants.stageName.Length];
		for (int i = 0; i < manager.levelScreen.Length; i++)
		{
			GameObject screen = Ui.Rect("Stage" + (i + 1), content.gameObject);
			((RectTransform)screen.transform).anchoredPosition = new Vector2(i * snapper.pageWidth, 0);
			Ui.Add<Image>("Background", screen);
			Ui.Add<Image>("Title", screen);
			GameObject levels = Ui.Rect("Levels", screen);
			for (int j = 0; j < 15; j++)
			{
				// Copying j gives each lambda its own value. Level1-3, for example, calls
				// LoadLevel(2). Capturing j itself would pass 15 for every button.
				int level = j;
				// Button names combine the stage and the level, both counting from 1.
				GameObject button = Ui.Button("Level" + (i + 1) + "-" + (j + 1), levels, () => manager.LoadLevel(level)).gameObject;
				button.AddComponent<CheckButtonNAme>();
				Ui.Text("Number", button, (j + 1).ToString());
				Ui.Add<Image>("Frame", button);
				GameObject stars = Ui.Rect("Stars", button);
				for (int k = 0; k < 3; k++)
				{
					Ui.Add<Image>("Star" + (k + 1), stars);
				}
			}
			Ui.Add<Image>("Lock", screen);
			manager.levelScreen[i] = screen;
		}
		// Previous and Next get no listeners here, only references in the snapper.
		snapper.Previous = Ui.Button("Previous", canvas);
		snapper.Next = Ui.Button("Next", canvas);
		Ui.Button("BackClicked", canvas, manager.BackClicked);
		manager.unlockAll = Ui.Button("unlock", canvas, manager.unlock);

		// The popup sits on the transparent backdrop, which OKButtonEvent hides.
		manager.trasparentGO = Ui.Panel("Transparent", canvas);
		manager.trasparentGO.AddComponent<Image>();
		manager.trasparentGO.AddComponent<Backdrop>();
		// As a child of the backdrop, the popup comes after it in draw order and stays reachable.
		manager.popUpGO = Ui.Panel("PopUp", manager.trasparentGO);
		manager.popUpGO.AddComponent<Image>();
		Ui.Text("PopUpText", manager.popUpGO);
		Ui.Button("OKButtonEvent", manager.popUpGO, manager.OKButtonEvent);

		// The loading screen comes after the backdrop, so the backdrop never covers it.
		manager.LoadingScreen = Ui.Rect("LoadingScreen", canvas);
		Ui.Add<Image>("LoadingBackground", manager.LoadingScreen);
		manager.LoadingSlider = Ui.Add<Slider>("LoadingSlider", manager.LoadingScreen);
	}
}
