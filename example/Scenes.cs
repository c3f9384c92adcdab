/*
 * Builds the Menu and Game scenes by hand: each builder creates the objects, adds their components
 * and fills the fields the scripts read, and Register stores both builders in Engine.Scenes for
 * LoadScene to call. The names given to art, sound and fonts are what Player.Show prints. The Game
 * scene holds only fixed objects; tiles come later as copies of the tile prefab, made by MakeGrid.
 * Small helpers make the camera, shown objects, figures, sound holders and arrays of textures or
 * materials.
 */
using UnityEngine;

/// <summary>
/// The Menu and Game scenes: the objects and inspector values that Unity's scene files hold, with
/// blank placeholder art named after its role.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Scenes["Menu"] = BuildMenu;
		Engine.Scenes["Game"] = BuildGame;
	}

	static void BuildMenu()
	{
		Camera();
		GameObject background = new GameObject("Background");
		background.AddComponent<GUITexture>().texture = new Texture("Background");
		background.AddComponent<Background>();
		GameObject book = Shown("book", "Book Cover", new Vector3(0, 0, 0));
		book.AddComponent<BoxCollider>().size = new Vector3(8, 1, 6);
		Animation animation = book.AddComponent<Animation>();
		animation.AddClip("Opening", 1.5f, false);
		animation.AddClip("Page Flip", 0.5f, false);
		book.AddComponent<BookAnimations>();
		book.AddComponent<Book>();
		// No "Sound" object exists in this scene yet, so Sound makes one holding the menu music
		// and effects.
		Sound("Sound", "Menu Music");
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		menu.skin = new GUISkin();
		menu.fnt = new Font { name = "Menu Font" };
		menu.SWTOR = new Font { name = "Star Count Font" };
		menu.SplashScreenTexture = new Texture("Splash Screen");
		// Array order is the index scripts read, so level_stars[0] is "1 Star".
		menu.level_stars = Textures("1 Star", "2 Stars", "3 Stars");
		menu.menu_options = Textures("Sound Effects On", "Music On");
		// Open chapters take indices 0 to 3 and their locked forms 4 to 7, in the same order.
		menu.chapters_mats = Materials("Chapter 1", "Chapter 2", "Chapter 3", "Chapter 4",
			"Chapter 1 Locked", "Chapter 2 Locked", "Chapter 3 Locked", "Chapter 4 Locked");
		menu.menu_mats = Materials("Main Menu", "About", "Loading");
		menu.level_mats = Materials("Levels Chapter 1", "Levels Chapter 2", "Levels Chapter 3", "Levels Chapter 4");
		// The pages sit at x -2 and 2, 0.1 above the book at the origin.
		menu.Page1 = Shown("Page1", "Main Menu", new Vector3(-2, 0.1f, 0));
		menu.Page2 = Shown("Page2", "Main Menu", new Vector3(2, 0.1f, 0));
		menu.Page1.AddComponent<Page>();
		menu.Page2.AddComponent<Page>();
	}

	static void BuildGame()
	{
		GameObject page1 = Shown("Page 1", "Level Complete", Vector3.zero);
		GameObject page2 = Shown("Page 2", "Loading Screen 1", Vector3.zero);
		page1.AddComponent<Page>();
		page2.AddComponent<Page>();
		new GameObject("Border");

		GameObject grid = new GameObject("Grid");
		grid.AddComponent<Loader>();
		MakeGrid makeGrid = grid.AddComponent<MakeGrid>();
		makeGrid.tilePrefab = TilePrefab();

		// The hero comes before Sound("Character", ...), which then puts the music and SoundEvents
		// on it rather than on a new object, and before the camera that follows it.
		GameObject hero = Figure("Character", "Hero", 17);
		Character character = hero.AddComponent<Character>();
		character.Grid = grid;
		character.page2 = page2;
		hero.AddComponent<CharacterAnimation>();
		Sound("Character", "Game Music");

		GameObject clone = Figure("Clone", "Clone", 22);
		clone.AddComponent<CloneCharacter>().Grid = grid;
		clone.AddComponent<CloneAnimation>();
		// Built inactive, so LoadScene gives it no Awake; SetPlayer turns it on through
		// makeGrid.clone when a level has a CloneStart tile.
		clone.SetActive(false);
		makeGrid.clone = clone;

		GameObject camera = Camera();
		camera.AddComponent<CameraToCharacter>().target = hero;
		GameGUI gui = camera.AddComponent<GameGUI>();
		gui.test = new Texture("Test");
		// LevelComplete[n] is the texture for n stars, 0 to 3.
		gui.LevelComplete = Textures("Level Complete 0 Stars", "Level Complete 1 Star", "Level Complete 2 Stars", "Level Complete 3 Stars");
		gui.loadingScreens = Materials("Loading Screen 1", "Loading Screen 2", "Loading Screen 3", "Loading Screen 4", "Loading Screen 5", "Loading Screen 6");
		gui.page1 = page1;
		gui.page2 = page2;
		Tutorials tutorials = camera.AddComponent<Tutorials>();
		tutorials.skin = new GUISkin();
		tutorials.tex1 = new Texture("Tutorial Backdrop");
	}

	static GameObject TilePrefab()
	{
		// Prefab takes the object out of the scene list, so it gets no Awake or Update and only
		// its copies take part; the collectable comes first because each tile points to it.
		GameObject collectable = Engine.Prefab(Shown("Collectable", "Collectable", Vector3.zero));
		// MakeGrid.DestroyAll finds collectables by this tag when a level is cleared.
		collectable.tag = "Collectable";
		Animation spin = collectable.AddComponent<Animation>();
		spin.AddClip("Collectable_Idle", 1f, true);
		spin.AddClip("Collectable_Break", 0.5f, false);
		collectable.AddComponent<Collectables>();

		GameObject tile = Engine.Prefab(new GameObject("Tile"));
		tile.tag = "Tile";
		tile.layer = 10;
		// A 1 by 1 footprint matches the one-unit spacing MakeGrid lays tiles at.
		tile.AddComponent<BoxCollider>().size = new Vector3(1, 0.2f, 1);
		tile.AddComponent<SkinnedMeshRenderer>().material = new Material("Tile");
		Animation animation = tile.AddComponent<Animation>();
		animation.AddClip("Crack", 0.3f, false);
		animation.AddClip("Collapse", 0.5f, false);
		tile.AddComponent<TileAnimationEvents>();
		Tiles tiles = tile.AddComponent<Tiles>();
		tiles.material1 = new Material("Tile");
		tiles.cracked1 = new Material("Cracked 1");
		tiles.cracked2 = new Material("Cracked 2");
		tiles.uncracked = new Material("Two-Hit");
		tiles.button = new Material("Button");
		tiles.infinite = new Material("Infinite");
		tiles.startmat = new Material("Start");
		tiles.finish = new Material("Finish");
		tiles.teleport = new Material("Teleport");
		tiles.CollectablePrefab = collectable;
		return tile;
	}

	static GameObject Figure(string name, string art, int layer)
	{
		GameObject figure = Shown(name, art, Vector3.zero);
		figure.layer = layer;
		figure.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1, 0.6f);
		Animation animation = figure.AddComponent<Animation>();
		animation.AddClip("Start_new", 1f, false);
		animation.AddClip("Lose", 1f, false);
		animation.AddClip("Win", 1f, false);
		animation.AddClip("Idle", 1f, true);
		animation.AddClip("Run", 0.5f, true);
		animation.AddClip("Swap", 0.5f, false);
		return figure;
	}

	static void Sound(string objectName, string music)
	{
		// An existing object of that name is reused, so the game's sound can sit on the hero.
		GameObject holder = GameObject.Find(objectName) ?? new GameObject(objectName);
		holder.AddComponent<AudioSource>().clip = new AudioClip(music);
		SoundEvents sounds = holder.AddComponent<SoundEvents>();
		sounds.open = new AudioClip("Open");
		sounds.start = new AudioClip("Start");
		sounds.win = new AudioClip("Win");
		sounds.lose = new AudioClip("Lose");
		sounds.teleport = new AudioClip("Teleport");
		sounds.collectable = new AudioClip("Collectable");
	}

	static GameObject Camera()
	{
		GameObject camera = new GameObject("Main Camera");
		// Tagged MainCamera so Camera.main finds it; SetPlayer reads Tutorials and GameGUI from
		// it.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Shown(string name, string art, Vector3 position)
	{
		GameObject shown = new GameObject(name);
		shown.transform.position = position;
		// The material's name is what Player.Show prints for this object.
		shown.AddComponent<Renderer>().material = new Material(art);
		return shown;
	}

	static Texture[] Textures(params string[] names)
	{
		Texture[] textures = new Texture[names.Length];
		for (int i = 0; i < names.Length; i++)
			textures[i] = new Texture(names[i]);
		return textures;
	}

	static Material[] Materials(params string[] names)
	{
		Material[] materials = new Material[names.Length];
		for (int i = 0; i < names.Length; i++)
			materials[i] = new Material(names[i]);
		return materials;
	}
}
