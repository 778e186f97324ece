/*
 * Plays the car scene through Scene and checks what the car's script does to the scene list, the
 * static flags and the log that SceneTest captures. Each new Scene resets that shared state, so a
 * test may open several runs in turn.
 */
using UnityEngine;
using Xunit;
using EVP;

public class CarTests : SceneTest
{
	/// <summary>
	/// Instantiate names each clone "bullet(Clone)", so this leaves out the inactive prefab named
	/// "bullet".
	/// </summary>
	static GameObject[] Bullets ()
	{
		return GameObject.scene.FindAll (o => o.name == "bullet(Clone)").ToArray ();
	}

	[Fact]
	public void StartTakesTheSavedVolumeAndClearsAnEarlierBoost ()
	{
		// racePressed is a static flag set before Start, so the assert below shows that Start
		// clears it; volume is a saved pref.
		new Scene ("car", "volume=1", "racePressed=true");
		Assert.Equal (1, AudioListener.volume);
		Assert.False (EngineScript.racePressed);

		new Scene ("car");
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void FireMakesABulletAtTheMuzzleAtMostOncePerFireRate ()
	{
		Scene scene = new Scene ("car");
		scene.Play ("LeftControl", "LeftControl");
		Assert.Equal (new Vector3 (0, 1, 2), Assert.Single (Bullets ()).transform.position);
		Assert.Contains ("plays fireSound", log.ToString ());
		scene.Play ("wait:0.5", "LeftControl");
		Assert.Equal (2, Bullets ().Length);
		scene.Play ("fire");
		Assert.Equal (3, Bullets ().Length);

		scene = new Scene ("car", "isCar=false");
		scene.Play ("fire", "LeftControl");
		Assert.Empty (Bullets ());
	}

	[Fact]
	public void TheFinishCompletesTheLevel ()
	{
		new Scene ("car").Play ("finish");
		Assert.True (myPlayController.isLevelComplete);
	}

	[Fact]
	public void ASpeedUpIsTakenOnceAndKeepsTheBoostOn ()
	{
		Scene scene = new Scene ("car");
		scene.Play ("speedUp");
		Assert.Null (GameObject.Find ("speedUp"));
		// Cleared here so the wait shows that a later Update sets it again.
		EngineScript.racePressed = false;
		scene.Play ("wait:1");
		Assert.True (EngineScript.racePressed);
	}

	[Fact]
	public void AFlyZoneShowsItsInstructions ()
	{
		new Scene ("car").Play ("fly");
		Assert.True (GameObject.Find ("fly").GetComponent<flyInstructions> ().enabled);
	}
}
