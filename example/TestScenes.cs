/*
 * Builds the two test scenes on top of the persistent singleton. One holds ad components and two
 * buttons that start non-interactable. The other holds pools named "Particles" and "Audio", with
 * spawners whose particle and sound prefabs are made through Prefab, so they sit under the
 * inactive prefab root.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

/// <summary>The test scenes: "AdsTest" and "PoolTest".</summary>
public static partial class Scenes
{
	static void AdsTest()
	{
		Persistent();
		// AdManager finds these by name in its Awake; ActivateAdButtons makes the buttons usable.
		MenuAdd<AdManager>("AdManager");
		MenuAdd<Text>("TestText");
		MenuAdd<Button>("Button1").interactable = false;
		MenuAdd<Button>("Button2").interactable = false;
		MenuAdd<AdIntermediate>("AdIntermediate");
		MenuAdd<TESTAds>("TESTAds");
	}

	static void PoolTest()
	{
		Persistent();
		// The pool, the wait test and the spawner all use "Particles" as the pool name, so these
		// strings must stay equal.
		MenuAdd<SpawnPool>("Particles").poolName = "Particles";
		ParticleWaitTest wait = MenuAdd<ParticleWaitTest>("ParticleWaitTest");
		wait.particlesPoolName = "Particles";
		// Prefab parents the object under the scene's inactive root, so this particle system never
		// runs on its own.
		wait.particleSystemPrefab = Prefab("WaitParticle").AddComponent<ParticleSystem>();
		ReallySimpleParticleSpawner particles = MenuAdd<ReallySimpleParticleSpawner>("ParticleSpawner");
		particles.poolName = "Particles";
		particles.prefab = Prefab("SpawnParticle").AddComponent<ParticleSystem>();
		GameObject audio = Obj("AudioSpawner");
		audio.AddComponent<SpawnPool>().poolName = "Audio";
		ReallySimpleAudioSpawner sounds = audio.AddComponent<ReallySimpleAudioSpawner>();
		sounds.prefab = Prefab("SpawnSound").AddComponent<AudioSource>();
		sounds.prefab.clip = Clip("PoolSound");
	}
}
