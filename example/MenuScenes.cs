using UnityEngine;

public static partial class Scenes
{
	static void Loader() { Persistent(); }
	static void SplashScreen() { Persistent(); }
	static void MainMenu() { Persistent(); }
	static void LevelSelection() { Persistent(); }
	static void AdsTest() { Persistent(); }
	static void PoolTest() { Persistent(); }
}
