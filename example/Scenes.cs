using UnityEngine;

/// <summary>
/// The scenes, built in code as the engine's scene files would hold them. The registration order
/// is the build order, so "Loader" is scene 0. Each builder lives in its own file.
/// </summary>
public static partial class Scenes
{
	public static readonly string[] Chapters = { "Chapter1-Day", "Chapter1-Night", "Chapter2-Day", "Chapter2-Night", "Chapter3-Day", "Chapter3-Night" };

	public static void RegisterAll()
	{
		EngineHost.RegisterScene("Loader", Loader);
		EngineHost.RegisterScene("SplashScreen", SplashScreen);
		EngineHost.RegisterScene("MainMenu", MainMenu);
		EngineHost.RegisterScene("LevelSelection", LevelSelection);
		foreach (string chapter in Chapters) EngineHost.RegisterScene(chapter, Level);
		EngineHost.RegisterScene("Endless", Level);
		EngineHost.RegisterScene("AdsTest", AdsTest);
		EngineHost.RegisterScene("PoolTest", PoolTest);
	}

	/// <summary>Inactive root that holds the current scene's prefabs, so that they never run.</summary>
	static Transform prefabs;

	public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	public static GameObject Prefab(string name, string tag = null)
	{
		if (prefabs == null) prefabs = Obj("Prefabs", null, null, false).transform;
		return Obj(name, prefabs, tag);
	}

	public static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, Transform parent, string spriteName = null)
	{
		UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName ?? name;
		return sprite;
	}

	/// <summary>Art and sound are named blank placeholders.</summary>
	public static AudioClip Clip(string name) { return new AudioClip(name); }

	public static Texture2D Texture(string name) { return new Texture2D(name); }

	/// <summary>
	/// The persistent singleton object every scene holds; its own Awake keeps the first one and
	/// destroys the copies.
	/// </summary>
	static void Persistent()
	{
		prefabs = null;
		GameObject go = Obj("BBBSingleton");
		go.AddComponent<BBBSingleton>();
		BBBAudioManager audio = go.AddComponent<BBBAudioManager>();
		audio.Alistener = go.AddComponent<AudioListener>();
		audio.Asource = Obj("SoundSource", go.transform).AddComponent<AudioSource>();
		audio.BGMSource = Obj("MusicSource", go.transform).AddComponent<AudioSource>();
		audio.BGMSource.loop = true;
		audio.BGMList = new AudioClip[7];
		for (int i = 0; i < 7; i++) audio.BGMList[i] = Clip("Song" + i);
		audio.buttonSound = Clip("ButtonSound");
		go.AddComponent<GooglePlayIntegration>().UiBeepFx = Clip("UiBeep");
		go.AddComponent<GlobalAdsManager>();
	}
}
